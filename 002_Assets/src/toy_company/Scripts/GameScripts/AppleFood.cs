/*
 * Drives an apple prop made of two Spine layers, a front and a back copy of one apple animation,
 * through a small state machine. The slice hook and the public actions all call _setStateApple,
 * which stores the state, sets each layer's visibility and clips, plays a slice sound where needed
 * and then redraws. A separate tween pair shrinks the apple to nothing and pops it back into idle
 * with a short squash and stretch.
 */
using System.Collections.Generic;
using Spine;

public class AppleFood : Food
{
    /// <summary>
    /// NONE is only the starting value before the constructor switches to IDLE.
    /// </summary>
    private enum STATE_APPLE
    {
        NONE = 0,
        IDLE,
        SLICE,
        SEEDS,
        SLICE_PIE,
        SLICE_PIE_IDLE
    }

    private STATE_APPLE _stateApple;

    /**
	 * @constructor
	 */
    public AppleFood(
	WMTweener tweener,
	string id="Apple",
	float x=0, float y=0, float z=0,
	float rotX=0, float rotY=0, float rotZ=0,
	float scale=1, float scaleX=1, float scaleY=1, float scaleZ=1)
	: base(
	tweener,
	TOY_ITEM.APPLE, SPRITE.NONE,
	id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _shadowOffsetY = 35;

        // Both layers load the same animation and differ only in z offset (-0.01 versus 0.01),
        // which keeps them apart in depth while both are shown.
        _frontAnimation = new AppleAnimation(this, "AppleAnimation", 0, 0, -0.01f);
        _backAnimation = new AppleAnimation(this, "AppleAnimation", 0, 0, 0.01f);
        _food.addElement(_frontAnimation);
        _food.addElement(_backAnimation);

        _stateApple = STATE_APPLE.NONE;
        _setStateApple(STATE_APPLE.IDLE);
    }

    //_______________________________________________________________________________________
    // VARIABLE METHODS
    //_______________________________________________________________________________________

    protected float _pieLandPosY
    {
        get { return -400; }
    }

    /// <summary>
    /// Nothing stops a repeat of the current state, so calling it again restarts the chosen clips
    /// and, for the slice states, plays the sound again.
    /// </summary>
    private void _setStateApple(STATE_APPLE state)
    {
        _stateApple = state;
        switch (_stateApple) {
		case STATE_APPLE.IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Apple_Idle);
			// In idle only the front layer shows; the back layer is reset to its setup pose and
			// frozen with timeScale 0.
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_APPLE.SLICE:
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Apple_Slice_Front, 1, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Apple_Slice_Back, 1, false);
                ConstantsLocalization.playSound(SOUND.A_slice_hard);
			break;
		case STATE_APPLE.SEEDS:
			// SEEDS changes only the back layer, so the front clip and both visibilities stay as
			// the previous state left them; after SLICE both layers are already visible.
			_backAnimation.setAnimation(0, SPINE_ANIM.Apple_Idle_Back_Seeds, 1, false, false);
			break;
		case STATE_APPLE.SLICE_PIE:
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Apple_Slice_PieAnimation_front, 1, false, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Apple_Slice_PieAnimation_back, 1, false, false);
                ConstantsLocalization.playSound(SOUND.A_slice_hard);
                break;
		case STATE_APPLE.SLICE_PIE_IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Apple_Slice_PieAnimation_front, 0, false, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Apple_Slice_PieAnimation_back, 0, false, false);
			break;
        }

        render();
    }

    public void scaleDownThenUpToIdle()
    {
        // Shrinks both axes to 0 over 0.3 s, then chains into scaleUpToIdle when the tween
        // completes.
        _tweener.tween(this, 0.3f, new Dictionary<string, float> {
		{"scaleX", 0},
		{"scaleY", 0}
	}, true, EASE.EASE_QUAD_IN).onComplete(scaleUpToIdle);
    }

    public void scaleUpToIdle()
    {
        // Enters IDLE first so the apple regrows already showing its idle clip.
        _setStateApple(STATE_APPLE.IDLE);

        // Tweens of 0.125 s, 0.125 s and 0.25 s push the shape wide (1.05 by 0.95), then tall
        // (0.975 by 1.025), then set scaleY back to 1.
        _tweener.tween(this, 0.125f, new Dictionary<string, float> {
		{"scaleX", 1.05f},
		{"scaleY", 0.95f}
	}, false, EASE.EASE_QUAD);
        _tweener.tween(this, 0.125f, new Dictionary<string, float> {
		{"scaleX", 0.975f},
		{"scaleY", 1.025f}
	}, false, EASE.EASE_QUAD);
        _tweener.tween(this, 0.25f, new Dictionary<string, float> {
		{"scaleY", 1}
	}, false, EASE.EASE_QUAD);
    }

    //_______________________________________________________________________________________
    // OVERRIDE METHODS
    //_______________________________________________________________________________________

    protected override void _slice()
    {
        _setStateApple(STATE_APPLE.SLICE);
    }

    public void performShowSeeds()
    {
        _setStateApple(STATE_APPLE.SEEDS);
    }

    public void performSlicePie()
    {
        _setStateApple(STATE_APPLE.SLICE_PIE);
    }

    public void slicePieIdle()
    {
        _setStateApple(STATE_APPLE.SLICE_PIE_IDLE);
    }
}
