/*
 * Runs a broccoli prop through slice, outline, gray and color states using a front and a back copy
 * of one Spine animation. Every public perform method and the slice hook go through
 * _setStateBroccoli, which sets the layers, starts the clips and redraws. scaleOut and scaleIn
 * tween the whole object's scale between 0 and 1 without changing the state.
 */
using System.Collections.Generic;
using Spine;

public class BroccoliFood : Food
{
    /// <summary>
    /// NONE is only the value before the constructor enters IDLE.
    /// </summary>
    private enum STATE_BROCCOLI
    {
        NONE = 0,
        IDLE,
        SLICE,
        OUTLINE,
        COLOR,
        COLOR_GRAY_IDLE,
        COLOR_GRAY
    }

    private STATE_BROCCOLI _stateBroccoli;

    /**
	 * @constructor
	 */
    public BroccoliFood(
	WMTweener tweener,
	string id="Broccoli",
	float x=0, float y=0, float z=0,
	float rotX=0, float rotY=0, float rotZ=0,
	float scale=1, float scaleX=1, float scaleY=1, float scaleZ=1)
	: base(
	tweener,
	TOY_ITEM.BROCCOLI, SPRITE.NONE,
	id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        // The layers are identical apart from their z offsets of -0.01 and 0.01.
        _frontAnimation = new BroccoliAnimation(this, "BroccoliAnimation", 0, 0, -0.01f);
        _backAnimation = new BroccoliAnimation(this, "BroccoliAnimation", 0, 0, 0.01f);
        _food.addElement(_frontAnimation);
        _food.addElement(_backAnimation);

        _stateBroccoli = STATE_BROCCOLI.NONE;
        _setStateBroccoli(STATE_BROCCOLI.IDLE);
    }

    //_______________________________________________________________________________________
    // VARIABLE METHODS
    //_______________________________________________________________________________________

    private void _setStateBroccoli(STATE_BROCCOLI state)
    {
        _stateBroccoli = state;
        switch (_stateBroccoli) {
		// Idle hides and freezes the back layer at its setup pose, then renders that layer
		// directly before the whole object is rendered below.
		case STATE_BROCCOLI.IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Idle);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			_backAnimation.render();
			break;
		case STATE_BROCCOLI.SLICE:
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Slice_Front, 1, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Slice_Back, 1, false);
                ConstantsLocalization.playSound(SOUND.A_slice_hard);
			break;
		case STATE_BROCCOLI.OUTLINE:
			// The outline, color and gray states set visible on the object itself, so entering
			// them also brings back a broccoli that was hidden elsewhere.
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Outline, 0.5f, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		// COLOR is the only state besides SLICE that shows both layers.
		case STATE_BROCCOLI.COLOR:
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Broccoli_Color_front, 0, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Broccoli_Color_back, 0, false);
			break;
		// COLOR_GRAY_IDLE and COLOR_GRAY play the same black-and-white front clip and differ only
		// in the third argument, 0 here and 1 in COLOR_GRAY.
		case STATE_BROCCOLI.COLOR_GRAY_IDLE:
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Broccoli_BW_front, 0, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BROCCOLI.COLOR_GRAY:
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Broccoli_Broccoli_BW_front, 1, false);
			_backAnimation.setToSetupPose();
			break;
        }

        render();
    }

    //_______________________________________________________________________________________
    // OVERRIDE METHODS
    //_______________________________________________________________________________________

    protected override void _slice()
    {
        _setStateBroccoli(STATE_BROCCOLI.SLICE);
    }

    public void performOutline()
    {
        _setStateBroccoli(STATE_BROCCOLI.OUTLINE);
    }

    public void performColor()
    {
        _setStateBroccoli(STATE_BROCCOLI.COLOR);
    }

    public void performGrayIdle()
    {
        _setStateBroccoli(STATE_BROCCOLI.COLOR_GRAY_IDLE);
    }

    public void performGrayToColor()
    {
        _setStateBroccoli(STATE_BROCCOLI.COLOR_GRAY);
    }

    public void scaleOut()
    {
        // Tweens both scale axes to 0 over 0.3 s with a quad ease-out; scaleIn uses the same
        // timing to bring them back to 1.
        _tweener.tween(this, 0.3f, new Dictionary<string, float> {
		{"scaleX", 0},
		{"scaleY", 0}
	}, true, EASE.EASE_QUAD_OUT);
    }

    public void scaleIn()
    {
        _tweener.tween(this, 0.3f, new Dictionary<string, float> {
		{"scaleX", 1},
		{"scaleY", 1}
	}, true, EASE.EASE_QUAD_OUT);
    }
}
