/*
 * Drives a knife prop through a small state machine built around one Spine animation. While IDLE,
 * update bobs the knife up and down and rocks it. slice first glides the knife to a cut position
 * and then plays the cut, while sliceNoSetup plays the cut straight away. When the "Standard Cut"
 * animation completes, the knife goes back to the position saved before the cut, reports the knife
 * action as complete and returns to IDLE. The two-argument enter grows the knife in by scale, and
 * leaveScale shrinks it out before the leave handler hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class KnifeUtensil : Utensil
{
	/// <summary>
	/// Only IDLE has per-frame work, and only IDLE and TOGGLE start an animation when entered.
	/// </summary>
	private enum STATE
	{
		NONE,
		IDLE,
		SLICE,
		TOGGLE,
	}

	private const float _TWEEN_TIME = 0.375f;
	private const float _SLICE_TIME = 0.300f;
	private const float _SLICE_MOMENT_OFFSET = 0.200f;
	private const float _SLICE_DELAY = 0.200f;

	private STATE _state;

	/// <summary>
	/// Position captured when a cut starts and restored when the cut animation completes.
	/// </summary>
	private float _postSliceX;
	private float _postSliceY;
	private float _postSliceZ;

	public KnifeUtensil(WMTweener tweener, string id = "Knife", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1, float scaleY = 1, float scaleZ = 1) : base(tweener, TOY_ITEM.KNIFE, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_utensilAnimation = new SpineAnimatedElement(ASSET.Knife, "KnifeAnimation", 0, 0, 0, 0, 0, 0, _SLICE_TIME);
		addElement(_utensilAnimation);
		// Completion events from this animation are what end a cut; dispose removes this handler
		// before the base disposes.
		_utensilAnimation.skeletonAnimation.state.Complete += _handleAnimationComplete;

		_state = STATE.NONE;
		_setState(STATE.IDLE);
	}

	override public void dispose()
	{
		_utensilAnimation.skeletonAnimation.state.Complete -= _handleAnimationComplete;
		base.dispose();
	}

	private void _setState(STATE state)
	{
		_state = state;
		switch (_state)
		{
			case KnifeUtensil.STATE.IDLE:
				_utensilAnimation.setAnimation(0, SPINE_ANIM.Knife_Standard_Cut, 0, false, true);
				break;
			case KnifeUtensil.STATE.TOGGLE:
				_utensilAnimation.setAnimation(0, SPINE_ANIM.Knife_toggle, 1, true, true);
				break;
			// SLICE starts nothing here; slice starts the cut once its glide tween has finished.
			case KnifeUtensil.STATE.SLICE:
				break;
		}
	}

	override public void update(float dt)
	{
		switch (_state)
		{
			case KnifeUtensil.STATE.IDLE:
				_updateStateIdle(dt);
				break;
		}
		base.update(dt);
	}

	private void _updateStateIdle(float dt)
	{
		_alternateTime += dt;
		// The y offset is sin(t)*50, so it swings between -50 and 50, and the z rotation is
		// cos(t)*5, between -5 and 5; at t = 0 the offset is 0 and the tilt is 5.
		_alternatePos.y = Mathf.Sin(_alternateTime) * 50;
		_alternateRotation.z = Mathf.Cos(_alternateTime) * 5;
	}

	public void enter(float pScale, float pY)
	{
		// Scale is zeroed first so that the 0.2 s tween grows the knife from nothing to pScale.
		scaleY = scaleX = 0;
		y = pY;
		visible = true;
		_tweener.tween(this, 0.2f, new Dictionary<string, float>{{"scaleX", pScale}, {"scaleY", pScale}}, true, EASE.EASE_QUAD);
	}

	public void leaveScale()
	{
		_tweener.tween(this, 0.2f, new Dictionary<string, float>{{"scaleX", 0}, {"scaleY", 0}}, true, EASE.EASE_QUAD).onComplete(_handleLeaveComplete);
	}

	public void enter(float pX, float pY, float pZ, float pRotation)
	{
		enter(pX, pY, pRotation);
		z = pZ;
	}

	override protected void _handleEnterComplete(params object[] parameters)
	{
		switch (_enterType)
		{
			case ENTER_TYPE.DEFAULT:
				break;
		}
		base._handleEnterComplete(parameters);
	}

	override protected void _handleLeaveComplete(params object[] parameters)
	{
		// The rest pose is restored so the next entry starts from it, and then the knife is
		// hidden.
		_utensilAnimation.setToSetupPose();
		visible = false;
		base._handleLeaveComplete(parameters);
	}

	public void slice(float pX = -80, float pY = 0, float pZ = -0.121f)
	{
		_setState(STATE.SLICE);
		_postSliceX = _pos.x;
		_postSliceY = _pos.y;
		_postSliceZ = _pos.z;
		// z jumps to pZ at once rather than being tweened; the old x, y and z are kept above for
		// the restore.
		_pos.z = pZ;
		// Glides to (pX, pY) over 0.2 s while easing both bob offsets to 0, so the cut starts from
		// a still pose; _completeStartSlice then plays the cut.
		_tweener.tween(this, _SLICE_DELAY, new Dictionary<string, float>{{"x", pX}, {"y", pY}, {"alternatePosY", 0}, {"alternateRotationZ", 0}}, true, EASE.EASE_LINEAR, 0, "slice").onComplete(_completeStartSlice);
		// Restarting the bob clock makes the IDLE bob resume from phase 0 after the cut.
		_alternateTime = 0;
	}

	public void sliceNoSetup(float pZ = -0.121f)
	{
		_postSliceX = _pos.x;
		_postSliceY = _pos.y;
		_postSliceZ = _pos.z;
		_pos.z = pZ;
		_utensilAnimation.setAnimation(0, SPINE_ANIM.Knife_Standard_Cut, 1, false, true);
	}

	private void _completeStartSlice(params object[] parameters)
	{
		_utensilAnimation.setAnimation(0, SPINE_ANIM.Knife_Standard_Cut, 1, false, true);
	}

	public void performToggle()
	{
		_setState(STATE.TOGGLE);		
	}
	

	private void _handleAnimationComplete(Spine.AnimationState pState, int pTrackIndex, int pLoop)
	{
		// Only the cut animation is matched by name, so completions of any other animation, such
		// as the toggle, leave the state as it is.
		switch (pState.GetCurrent(pTrackIndex).Animation.Name)
		{
			case "Standard Cut":
				_resetPos(_postSliceX, _postSliceY, _postSliceZ);
				ConstantsEvent.itemActionComplete(TOY_ITEM.KNIFE);
				_setState(STATE.IDLE);
				break;
		}
	}
}
