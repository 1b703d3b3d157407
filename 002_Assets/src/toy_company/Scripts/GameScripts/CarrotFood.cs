/*
 * Steps a carrot prop through idle, slice, outline and gray-to-color states using front and back
 * copies of one Spine animation. The slice hook, the idle override and the public perform methods
 * all call _setStateCarrot, which applies the layer setup for the state and redraws. scaleOut and
 * scaleIn tween the object's scale to 0 and back to 1 over 0.3 s without touching the state.
 */
using System.Collections.Generic;
using Spine;

public class CarrotFood : Food
{
    /// <summary>
    /// NONE is only the value before the constructor enters IDLE.
    /// </summary>
    private enum STATE_CARROT
    {
        NONE = 0,
        IDLE,
        SLICE,
        OUTLINE_START,
        OUTLINE_END,
        GRAY_IDLE,
        GRAY_TO_COLOR
    }

    private STATE_CARROT _stateCarrot;

    /**
	 * @constructor
	 */
    public CarrotFood(
	WMTweener tweener,
	string id="Carrot",
	float x=0, float y=0, float z=0,
	float rotX=0, float rotY=0, float rotZ=0,
	float scale=1, float scaleX=1, float scaleY=1, float scaleZ=1)
	: base(tweener,
	TOY_ITEM.CARROT, SPRITE.NONE,
	id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        // The layers match except for their z offsets of -0.01 and 0.01.
        _frontAnimation = new CarrotAnimation(this, "CarrotAnimation", 0, 0, -0.01f);
        _backAnimation = new CarrotAnimation(this, "CarrotAnimation", 0, 0, 0.01f);
        _food.addElement(_frontAnimation);
        _food.addElement(_backAnimation);

        _stateCarrot = STATE_CARROT.NONE;
        _setStateCarrot(STATE_CARROT.IDLE);
    }

    //_______________________________________________________________________________________
    // VARIABLE METHODS
    //_______________________________________________________________________________________

    private void _setStateCarrot(STATE_CARROT state)
    {
        _stateCarrot = state;
        switch (_stateCarrot) {
		// Idle shows only the front layer; the back layer is posed at setup and frozen with
		// timeScale 0.
		case STATE_CARROT.IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Carrot_Idle);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CARROT.SLICE:
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Carrot_Slice_Front, 1, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Carrot_Slice_Back, 1, false);
                ConstantsLocalization.playSound(SOUND.A_slice_hard);
			break;
		case STATE_CARROT.OUTLINE_START:
			// The outline and gray states set visible on the object itself, so entering them shows
			// again a carrot that was hidden elsewhere.
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Carrot_Outline_Start, 1, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CARROT.OUTLINE_END:
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			// OUTLINE_END resets the back layer the same way as OUTLINE_START; only the front clip
			// changes.
			_frontAnimation.setAnimation(0, SPINE_ANIM.Carrot_Outline_End, 1, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CARROT.GRAY_IDLE:
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			// GRAY_IDLE holds the gray clip with 0 as the third argument, and GRAY_TO_COLOR then
			// plays the transition clip with 1.
			_frontAnimation.setAnimation(0, SPINE_ANIM.Carrot_Gray_Idle, 0, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_CARROT.GRAY_TO_COLOR:
			visible = true;
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Carrot_Gray_to_Color, 1, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Carrot_Idle, 1, false);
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
        _setStateCarrot(STATE_CARROT.SLICE);
    }

    public void performOutlineStart()
    {
        _setStateCarrot(STATE_CARROT.OUTLINE_START);
    }

    public void performOutlineEnd()
    {
        _setStateCarrot(STATE_CARROT.OUTLINE_END);
    }

    public void performGrayIdle()
    {
        _setStateCarrot(STATE_CARROT.GRAY_IDLE);
    }

    public void performGrayToColor()
    {
        _setStateCarrot(STATE_CARROT.GRAY_TO_COLOR);
    }

    public override void idle()
    {
        // Returns the carrot to IDLE from any state, for example after an outline or gray
        // sequence.
        _setStateCarrot(STATE_CARROT.IDLE);
    }

    public void scaleOut()
    {
        // Tweens both axes to 0 in 0.3 s with a quad ease-out; scaleIn does the same back to 1.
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
