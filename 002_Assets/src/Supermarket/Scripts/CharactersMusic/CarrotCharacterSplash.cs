/*
 * Runs the splash carrot through a queue of activities: hopping in, waving, idling, pointing, and
 * reacting to clicks. Activities are placed on _activityQueue, whose start event calls
 * _startActivity to play the matching Spine animation. _handleAnimationComplete finishes each
 * activity when its animation ends. Idle plays twice before a random point or wave is queued,
 * followed by another idle, so after the intro the carrot keeps cycling. A click during idle
 * interrupts it with a poke, after which idle is queued again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarrotCharacterSplash : Character
{
	public CarrotCharacterSplash(WMTweener tweener, string id = "CarrotCharacterSplash", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
		base(tweener, ASSET.CarrotGameplayCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
	{
		_layerMask = 5;

		// The start handler is attached here and detached in dispose, before the queue itself is
		// disposed.
		_activityQueue = new ActivityQueue<CARROT_SPLASH_ACTIVITY>();
		_activityQueue.eventActivityStart += new ActivityQueue<CARROT_SPLASH_ACTIVITY>.ActivityEvent(_startActivity);

		_idleLoopCount = 0;

		_stateCarrot = STATE_CARROT.NONE;

		// The shadow exists because the base constructor is passed flagShadow true; this fades it
		// in to 0.25 alpha.
		_showShadow();
	}


	#region OVERRIDEEND
	protected override float _customHitWidth { get { return 200; } }
	protected override float _customHitHeight { get { return 400; } }
	protected override float _customHitOffsetX { get { return 0; } }
	protected override float _customHitOffsetY { get { return -175; } }
	#endregion
	protected override VO_QUEUE_ID _queueId	{ get { return VO_QUEUE_ID.DEFAULT; } }




	public override void dispose()
	{
		_tweener.stop(this);
		_tweener.stop(pos);

		// Detach the handler first, dispose the queue, run base.dispose, and clear the field only
		// at the end.
		_activityQueue.eventActivityStart -= new ActivityQueue<CARROT_SPLASH_ACTIVITY>.ActivityEvent(_startActivity);
		_activityQueue.dispose();

		base.dispose();

		_activityQueue = null;
	}

	#region STATE
	private STATE_CARROT _stateCarrot;
	private ActivityQueue<CARROT_SPLASH_ACTIVITY> _activityQueue;
	/// <summary>
	/// Counts completed idle plays within the current IDLE activity. It is reset to 0 after the
	/// second play.
	/// </summary>
	private int _idleLoopCount;


	public enum CARROT_SPLASH_ACTIVITY
	{
		NONE = 0,
		HOP,
		IDLE,
		WAVE,
		POINT,
		POKE
	};
	/// <summary>
	/// Mirrors CARROT_SPLASH_ACTIVITY member for member, but records which animation is playing
	/// rather than what work is queued.
	/// </summary>
	private enum STATE_CARROT
	{
		NONE = 0,
		HOP,
		IDLE,
		WAVE,
		POINT,
		POKE
	};

	/// <summary>
	/// Every animation here is non-looping on track 0, so each one ends in
	/// _handleAnimationComplete. NONE plays nothing.
	/// </summary>
	private void _setStateCarrot(STATE_CARROT state)
	{
		_stateCarrot = state;

		switch (_stateCarrot)
		{
			case STATE_CARROT.HOP:
				setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_hop, 1.0f, false);
				break;
			case STATE_CARROT.IDLE:
				setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_idle, 1.0f, false);
				break;
			case STATE_CARROT.POINT:
				setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_point, 1.0f, false);
				break;
			case STATE_CARROT.WAVE:
				setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_wave, 1.0f, false);
				break;
			case STATE_CARROT.POKE:
				setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_poke, 1.0f, false);
				break;
		}
	}


	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		string name = state.GetCurrent(trackIndex).animation.Name;

		ConstantsEvent.animationComplete(CHARACTER.CARROT, name);

		switch (name)
		{
			case "hop":
				_activityQueue.finishActivity(CARROT_SPLASH_ACTIVITY.HOP);
				break;
			case "idle":
				// Example: the first idle completion sets the count to 1 and replays idle. The
				// second reaches 2, resets the count to 0, finishes IDLE and queues a random point
				// or wave plus a new idle.
				_idleLoopCount++;

				if (_idleLoopCount >= 2)
				{
					_idleLoopCount = 0;

					_activityQueue.finishActivity(CARROT_SPLASH_ACTIVITY.IDLE);
					_queueRandomAnimation();
				}
				else
				{
					_setStateCarrot(STATE_CARROT.IDLE);
				}
				break;
			case "point":
				_activityQueue.finishActivity(CARROT_SPLASH_ACTIVITY.POINT);
				break;
			case "wave":
				_activityQueue.finishActivity(CARROT_SPLASH_ACTIVITY.WAVE);
				break;

			case "poke":
				// The poke is started directly by _click rather than as a queued activity, so
				// there is nothing to finish here; a fresh IDLE is queued instead.
				_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.IDLE);
				break;
		}
	}


	private void _startActivity(ActivityQueue<CARROT_SPLASH_ACTIVITY>.Activity activity)
	{
		switch (activity.id)
		{
			case CARROT_SPLASH_ACTIVITY.HOP:
				// HOP activities are queued with x, y and z in queueIntro, and this cast reads
				// those target coordinates back.
				ActivityQueue<CARROT_SPLASH_ACTIVITY>.ActivityFloat3 activityFloat3 = activity as ActivityQueue<CARROT_SPLASH_ACTIVITY>.ActivityFloat3;

				_performJump(activityFloat3.x, activityFloat3.y, activityFloat3.z);
				break;
			case CARROT_SPLASH_ACTIVITY.IDLE:
				_setStateCarrot(STATE_CARROT.IDLE);
				break;
			case CARROT_SPLASH_ACTIVITY.POINT:
				_setStateCarrot(STATE_CARROT.POINT);
				break;
			case CARROT_SPLASH_ACTIVITY.WAVE:
				_setStateCarrot(STATE_CARROT.WAVE);
				break;
		}
	}


	private void _performJump(float x, float y, float z)
	{
		_setStateCarrot(STATE_CARROT.HOP);

		_doJumpTween(x, y, z);
	}


	private void _doJumpTween(float x, float y, float z)
	{
		// Example with timeScale 1: the move waits 0.3s, then runs for 0.367s, ending at 0.667s.
		// With timeScale 2 the delay is 0.15s and the move lasts 0.1835s.
		float beginDelay = 0.3f / timeScale;

		_tweener.tween(pos, 0.667f / timeScale - beginDelay, new Dictionary<string, float> { { "x", x }, { "y", y }, { "z", z } }, true, EASE.LINEAR, beginDelay, "pos");
	}
	#endregion


	#region CONTROLL
	/// <summary>
	/// Queues seven hops, each 85 units toward lower x from the current position, then a wave and
	/// an idle. Example: from x = 1000 the hops land at 915, 830, 745, 660, 575, 490 and 405, with
	/// y and z unchanged.
	/// </summary>
	public void queueIntro()
	{
		float xx = pos.x;
		float yy = pos.y;
		float zz = pos.z;

		xx -= 85;
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.HOP, xx, yy, zz);

		xx -= 85;
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.HOP, xx, yy, zz);

		xx -= 85;
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.HOP, xx, yy, zz);

		xx -= 85;
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.HOP, xx, yy, zz);

		xx -= 85;
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.HOP, xx, yy, zz);

		xx -= 85;
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.HOP, xx, yy, zz);

		xx -= 85;
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.HOP, xx, yy, zz);


		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.WAVE);

		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.IDLE);
	}


	private void _queueRandomAnimation()
	{
		// getRandomObject chooses between POINT and WAVE. The IDLE queued after it restarts the
		// idle cycle.
		_activityQueue.queueActivity(SoltaRa.instance.random.getRandomObject(CARROT_SPLASH_ACTIVITY.POINT, CARROT_SPLASH_ACTIVITY.WAVE));
		_activityQueue.queueActivity(CARROT_SPLASH_ACTIVITY.IDLE);
	}


	protected override void _click()
	{
		// The running IDLE activity is finished before the poke replaces idle on track 0. In any
		// other state, the click only reaches base._click.
		if (_stateCarrot == STATE_CARROT.IDLE)
		{
			_activityQueue.finishActivity(CARROT_SPLASH_ACTIVITY.IDLE);
			_setStateCarrot(STATE_CARROT.POKE);
		}

		base._click();
	}
	#endregion


	protected override void _renderDown()
	{
		// Same press scaling as the music carrot: 95% over 0.15s, and back to 1.0 in
		// _renderReturnUp.
		_tweener.tween(this, 0.15f, new Dictionary<string, float> { { "scale", 0.95f }, { "alpha", 1 } }, true, EASE.EASE_QUAD_OUT, 0);
	}


	protected override void _renderReturnUp()
	{
		_tweener.tween(this, 0.15f, new Dictionary<string, float> { { "scale", 1.00f }, { "alpha", 1 } }, true, EASE.EASE_QUAD_OUT, 0);

		_renderUp();
	}
}
