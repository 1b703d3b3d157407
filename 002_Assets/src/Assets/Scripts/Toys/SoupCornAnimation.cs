/*
 * Sequences the corn's Spine clips. drop() restores y to its constructed value and starts the drop
 * clip. Once Spine reports that clip complete while the state is DROP, _handleAnimationComplete
 * switches to LAND, which plays the landing clip and the splash and metal thump sounds. lift()
 * tweens y by -1000 over 0.375 s without touching the clips.
 */
using System.Collections.Generic;

using Spine;

public class SoupCornAnimation : SpineAnimatedElement
{
	#region Private enums
	private enum _STATE_SPINE_ANIMATION
	{
		NONE,
		DROP,
		LAND,
		LIFT
	}
	#endregion Private enums

	#region Private vars
	private _STATE_SPINE_ANIMATION _stateSpineAnimation;
	private WMTweener _tweener;
	private float _originY;
	#endregion Private vars

	#region Life cycle
	public SoupCornAnimation(WMTweener tweener, string id = "SoupCornAnimation", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(ASSET.Soups, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_tweener = tweener;

		_stateSpineAnimation = _STATE_SPINE_ANIMATION.NONE;

		// Stored so drops always begin at one height: from 15, a lift reaches 15 - 1000 = -985,
		// and the next drop sets y back to 15.
		_originY = y;
	}

	public override void dispose()
	{
		// Ends any lift tween still acting on this element before disposal.
		_tweener.stop(this);

		base.dispose();

		_tweener = null;
	}
	#endregion Life cycle

	#region StateSpineAnimation Management
	private void _setStateSpineAnimation(_STATE_SPINE_ANIMATION state)
	{
		_stateSpineAnimation = state;

		switch (_stateSpineAnimation)
		{
		case _STATE_SPINE_ANIMATION.DROP:
			y = _originY;
			visible = true;
			setAnimation(0, SPINE_ANIM.Soups_drop_corn, 1.0f, false, true);
			break;

		case _STATE_SPINE_ANIMATION.LAND:
			visible = true;
			setAnimation(0, SPINE_ANIM.Soups_land_corn, 1.0f, false, true);
            ConstantsLocalization.playSound(SOUND.A_splash, 0.25f, 1.0f);
            ConstantsLocalization.playSound(SOUND.A_thump_metal, 0.25f, 1.0f);
            break;

		case _STATE_SPINE_ANIMATION.LIFT:
			_tweener.tween(this, 0.375f, new Dictionary<string, float> { { "y", _originY - 1000.0f } }, false, EASE.EASE_QUAD_IN, 0);
			break;

		default:
			break;
		}
	}
	#endregion StateSpineAnimation Management

	#region Spine override
	protected override void _handleAnimationComplete(AnimationState state, int trackIndex, int loop)
	{
		base._handleAnimationComplete(state, trackIndex, loop);

		// Only completion in DROP moves on to LAND; the landing clip ending, or a completion after
		// LIFT, does nothing.
		switch (_stateSpineAnimation)
		{
		case _STATE_SPINE_ANIMATION.DROP:
			_setStateSpineAnimation(_STATE_SPINE_ANIMATION.LAND);
			break;

		default:
			break;
		}
	}
	#endregion Spine override
	
	#region Public API
	public void drop()
	{
		_setStateSpineAnimation(_STATE_SPINE_ANIMATION.DROP);
	}

	public void lift()
	{
		_setStateSpineAnimation(_STATE_SPINE_ANIMATION.LIFT);
	}
	#endregion Public API
}
