/*
 * Drives a Spine-animated apple character on a splash screen through a queue of activities. Each
 * queued activity starts through _startActivity, which sets an animation state. Each animation's
 * completion callback then either replays that animation or finishes the activity so the queue
 * moves on. queueIntro queues four leftward hops and then idle. After six idle loops, a random
 * jump or hooray is queued with another idle, so the character keeps cycling. A click while idle
 * cuts the idle short with a hooray.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppleCharacterSplash : Character
{
	// PUBLIC ENUM

	public enum APPLE_SPLASH_ACTIVITY
	{
		NONE = 0,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	};

	// PRIVATE ENUM

	private enum STATE_APPLE
	{
		NONE = 0,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	};

	// PRIVATE VARIABLES

	private STATE_APPLE _stateApple;

	/// <summary>
	/// Queued activities reach _startActivity through its eventActivityStart event, subscribed in
	/// the constructor.
	/// </summary>
	private ActivityQueue<APPLE_SPLASH_ACTIVITY> _activityQueue;

	/// <summary>
	/// Counts completed idle plays and is reset to 0 once it reaches 6.
	/// </summary>
	private int _idleLoopCount;
	/// <summary>
	/// Counts completed jump plays; two plays finish one JUMP activity.
	/// </summary>
	private int _jumpCount;

	//====================================================================================================================
	// CONSTRUCTOR
	//====================================================================================================================

	public AppleCharacterSplash(WMTweener tweener, string id = "AppleCharacterSplash", float x = 0, float y = 0, float z = 0, float rotX = 0,float rotY = 0 ,float rotZ = 0 ,float scale = 1 ,float scaleX = 0 ,float scaleY = 0 ,float scaleZ = 0 ):
	base(tweener, ASSET.AppleCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
	{
		_layerMask = 5;

		// ACTIVITY QUEUE

		_activityQueue = new ActivityQueue<APPLE_SPLASH_ACTIVITY>();
		// Without this subscription, queued activities would never start.
		_activityQueue.eventActivityStart += _startActivity;

		// VARIABLES

		_idleLoopCount = 0;
		_jumpCount = 0;

		_stateApple = STATE_APPLE.NONE;

		_showShadow();
	}

	// CUSTOM HIT PROPS

	protected override float _customHitWidth
	{
		// The hit area is 300 by 300, with no horizontal offset and a vertical offset of -75.
		get { return 300; }
	}

	protected override float _customHitHeight
	{
		get{ return 300; }
	}

	protected override float _customHitOffsetX
	{
		get{ return 0; }
	}

	protected override float _customHitOffsetY
	{
		get{ return -75; }
	}

	//
	protected override VO_QUEUE_ID _queueId
	{
		get { return VO_QUEUE_ID.DEFAULT; }
	}

	//====================================================================================================================
	// CANCEL
	//====================================================================================================================

	public override void dispose()
	{
		// Tweens on the character and on its position are stopped first, so a running hop tween
		// cannot keep writing to pos after disposal.
		_tweener.stop (this);
		_tweener.stop (pos);

		// ACTIVITY QUEUE

		_activityQueue.eventActivityStart -= _startActivity;
		_activityQueue.dispose();

		base.dispose();

		// The queue is null from here on, so queueIntro, clicks and animation callbacks must not
		// run after dispose.
		_activityQueue = null;
	}

	// setState

	private void _setStateApple( STATE_APPLE state )
	{
		_stateApple = state;

		// NONE has no case: it records the state but leaves the current animation playing.
		switch (_stateApple) 
		{
			case STATE_APPLE.HOP:
				// Every state uses the same setAnimation call on track 0 and differs only in the
				// animation. Idle and jump repeat only because the completion handler calls this
				// method again.
				setAnimation (0, SPINE_ANIM.AppleCharacter_hop_left, 1, false, true);
				break;
			case STATE_APPLE.IDLE:
				setAnimation (0, SPINE_ANIM.AppleCharacter_idle, 1, false, true);
				break;
			case STATE_APPLE.JUMP:
				setAnimation (0, SPINE_ANIM.AppleCharacter_jump, 1, false, true);
				break;
			case STATE_APPLE.HOORAY:
				setAnimation (0, SPINE_ANIM.AppleCharacter_hooray, 1, false, true);
				break;
		}
	}

	//====================================================================================================================
	// LISTENER METHODS
	//====================================================================================================================

	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// The finished animation's name picks the branch. Names without a case are still reported
		// through ConstantsEvent but change nothing here.
		string animationName = state.GetCurrent (trackIndex).animation.Name;
		ConstantsEvent.animationComplete (CHARACTER.APPLE, animationName);

		switch (animationName) 
		{
			case "hop_left":
				_activityQueue.finishActivity (APPLE_SPLASH_ACTIVITY.HOP);
				break;
			case "idle":
				_idleLoopCount ++;

				// For example, completions one to five replay idle. The sixth resets the count,
				// finishes IDLE and queues a random jump or hooray followed by idle.
				if (_idleLoopCount >= 6) 
				{
					_idleLoopCount = 0;
					_activityQueue.finishActivity (APPLE_SPLASH_ACTIVITY.IDLE);
					_queueRandomAnimation ();
				}
				else 
				{
					_setStateApple (STATE_APPLE.IDLE);
				}

				break;
			case "jump":
				_jumpCount ++;

				// The first jump completion replays jump; the second resets the count and finishes
				// JUMP.
				if (_jumpCount >= 2) 
				{
					_jumpCount = 0;
					_activityQueue.finishActivity (APPLE_SPLASH_ACTIVITY.JUMP);
				}
				else 
				{
					_setStateApple(STATE_APPLE.JUMP);
				}

				break;
			case "hooray":
				_activityQueue.finishActivity (APPLE_SPLASH_ACTIVITY.HOORAY);

				// If finishing left no current activity, as after a hooray started by a click,
				// idle is queued so the character does not stop animating.
				if (_activityQueue.currentActivity == null) 
				{
					_activityQueue.queueActivity (APPLE_SPLASH_ACTIVITY.IDLE);
				}
				break;
		}
	}

	//====================================================================================================================
	// PERFORM
	//====================================================================================================================

	private void _startActivity(ActivityQueue<APPLE_SPLASH_ACTIVITY>.Activity activity)
	{
		switch (activity.id) 
		{
			case APPLE_SPLASH_ACTIVITY.HOP:	
				// HOP activities carry a three-float target, so the activity is cast to
				// ActivityFloat3 to read x, y and z.
				ActivityQueue<APPLE_SPLASH_ACTIVITY>.ActivityFloat3 jump = activity as ActivityQueue<APPLE_SPLASH_ACTIVITY>.ActivityFloat3;
				 _performJump (jump.x, jump.y, jump.z);
				break;
			case APPLE_SPLASH_ACTIVITY.IDLE:
				_setStateApple (STATE_APPLE.IDLE);
				break;
			case APPLE_SPLASH_ACTIVITY.JUMP:
				_setStateApple (STATE_APPLE.JUMP);
				break;
			case APPLE_SPLASH_ACTIVITY.HOORAY:
				_setStateApple (STATE_APPLE.HOORAY);
				break;
		}
	}

	//====================================================================================================================
	//  INTRODUCTION
	//====================================================================================================================

	private void _performJump(float x, float y, float z)
	{
		_setStateApple (STATE_APPLE.HOP);
		_doJumpTween (x, y, z);
	}

	private void _doJumpTween(float x, float y, float z)
	{
		// Both timings scale with timeScale. At timeScale 1, the position tween is given 0.3 as
		// its delay and 0.667 - 0.3 = 0.367 as its length, so it ends 0.667 after the hop starts.
		float firstPartOfMove = 0.3f / timeScale;
		_tweener.tween(pos, 0.667f / timeScale - firstPartOfMove, new Dictionary<string,float>{{"x",x},{"y",y},{"z",z}}, true, EASE.LINEAR, firstPartOfMove, "pos");
	}
	//====================================================================================================================
	//  QUEUE INTRO
	//====================================================================================================================

	public void queueIntro()
	{
		// Each hop targets 75 further left than the previous one, with y and z unchanged. For
		// example, starting at x = 500 gives targets 425, 350, 275 and 200.
		float moveX = pos.x;
		float moveY = pos.y;
		float moveZ = pos.z;

		moveX = moveX - 75;
		_activityQueue.queueActivity(APPLE_SPLASH_ACTIVITY.HOP, moveX, moveY, moveZ);

		moveX = moveX - 75;
		_activityQueue.queueActivity(APPLE_SPLASH_ACTIVITY.HOP, moveX, moveY, moveZ);

		moveX = moveX - 75;
		_activityQueue.queueActivity(APPLE_SPLASH_ACTIVITY.HOP, moveX, moveY, moveZ);

		moveX = moveX - 75;
		_activityQueue.queueActivity(APPLE_SPLASH_ACTIVITY.HOP, moveX, moveY, moveZ);

		_activityQueue.queueActivity(APPLE_SPLASH_ACTIVITY.IDLE);
	}

	private void _queueRandomAnimation()
	{
		// Picks JUMP or HOORAY at random, then queues idle so the cycle resumes.
		_activityQueue.queueActivity (SoltaRa.instance.random.getRandomObject (new APPLE_SPLASH_ACTIVITY[]{ APPLE_SPLASH_ACTIVITY.JUMP, APPLE_SPLASH_ACTIVITY.HOORAY }));
		_activityQueue.queueActivity (APPLE_SPLASH_ACTIVITY.IDLE);
	}

	//====================================================================================================================
	//  CLICK
	//====================================================================================================================

	protected override void _click()
	{
		// Only idle can be interrupted. The IDLE activity is finished and hooray plays directly
		// rather than through the queue. _idleLoopCount is not reset here.
		if (_stateApple == STATE_APPLE.IDLE) 
		{
			_activityQueue.finishActivity (APPLE_SPLASH_ACTIVITY.IDLE);
			_setStateApple (STATE_APPLE.HOORAY);

		}

		base._click ();
	}

	//====================================================================================================================
	//  RENDER
	//====================================================================================================================

	protected override void _renderDown()
	{
		// A press shrinks the character to 95% over 0.15, with alpha held at 1.
		_tweener.tween (this, 0.15f, new Dictionary<string,float>{ {"scale",0.95f}, {"alpha",1.0f} }, true, EASE.EASE_QUAD_OUT, 0);
	}

	protected override void _renderReturnUp()
	{
		// Restores full scale over the same 0.15 before handing off to _renderUp.
		_tweener.tween (this, 0.15f, new Dictionary<string,float>{ {"scale",1.0f}, {"alpha",1.0f} }, true, EASE.EASE_QUAD_OUT, 0);
		_renderUp ();
	}

}
