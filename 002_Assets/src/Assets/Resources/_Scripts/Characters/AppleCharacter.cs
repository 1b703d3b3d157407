/*
 * Drives the apple character's Spine animations and on-screen movement from dispatcher events. A
 * request is either applied at once as a state change or turned into a chain of activities on an
 * ActivityQueue. The queue hands each activity to _startActivity, which sets the animation state
 * and, for moves, tweens pos to a target taken when the chain was queued. When an animation
 * completes, _handleAnimationComplete maps its name back to an activity and reports it finished to
 * the queue, so state, activity and animation names must stay in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppleCharacter : Character
{
	// PUBLIC ACTIVITY ENUM

	public enum APPLE_ACTIVITY
	{
		NONE = 0,
		IDLE,
		APPEAR,
		JUMP,
		HOORAY,
		JUMP_LEFT,
		ENTER_A,
		END_A
	};
		
	// PRIVATE ENUM

	private enum STATE_APPLE
	{
		NONE = 0,
		IDLE,
		APPEAR,
		JUMP,
		JUMP_LEFT,
		HOORAY,
		POKE,
		ENTER_A,
		END_A,
		DANCE
	};

	// PRIVATE VARIABLES

	private STATE_APPLE _stateApple;

	/// <summary>
	/// Ordered activities for this character; every entry it starts comes back through
	/// _startActivity, and each is reported done from _handleAnimationComplete by animation name.
	/// </summary>
	private ActivityQueue<APPLE_ACTIVITY> _activityQueue;

	//====================================================================================================================
	// CONSTRUCTOR
	//====================================================================================================================

	public AppleCharacter(WMTweener tweener, string id = "AppleCharacter", float x = 0, float y = 0, float z = 0, float rotX = 0,float rotY = 0 ,float rotZ = 0 ,float scale = 1 ,float scaleX = 0 ,float scaleY = 0 ,float scaleZ = 0 ):
	base(tweener, ASSET.AppleCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
	{
		// ACTIVITY QUEUE

		_activityQueue = new ActivityQueue<APPLE_ACTIVITY>();
		// Subscribed before anything is queued so the first activity started is handled; dispose
		// removes this same handler.
		_activityQueue.eventActivityStart += _startActivity;

		// VARIABLES

		_stateApple = STATE_APPLE.NONE;

		// _stateApple is NONE just before this call, so the POKE guard does not apply and the idle
		// animation starts looping at once.
		_setStateApple (STATE_APPLE.IDLE);
	}

	// SHADOW PROPS

	protected override float _shadowOffsetX
	{
		get { return 0; }
	}

	protected override float _shadowOffsetY
	{
		get { return -20; }
	}

	//
	protected override VO_QUEUE_ID _queueId
	{
		get { return VO_QUEUE_ID.CHARACTER_APPLE; }
	}

	//====================================================================================================================
	// CANCEL
	//====================================================================================================================

	public override void dispose()
	{
		// Stops any jump or enter tween still moving pos before the character is torn down.
		_tweener.stop (pos);

		// ACTIVITY QUEUE

		_activityQueue.eventActivityStart -= _startActivity;
		_activityQueue.dispose();

		base.dispose();

		_activityQueue = null;
	}

	//====================================================================================================================
	// LISTENER METHODS
	//====================================================================================================================

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SoltaRa.instance.dispatcher.addEventListener (EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.addEventListener (EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener (EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.removeEventListener (EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}

	// setState

	private void _setStateApple( STATE_APPLE state )
	{
		// POKE is accepted only from IDLE; in any other state the request is dropped and the
		// current state and animation are left as they are.
		if (state == STATE_APPLE.POKE && _stateApple != STATE_APPLE.IDLE) 
		{
			return;
		}

		_stateApple = state;

		// NONE and POKE have no case, so setting them changes the stored state without changing
		// the animation.
		switch (_stateApple) 
		{
			case STATE_APPLE.IDLE:
				setAnimation (0, SPINE_ANIM.AppleCharacter_idle, 1, true, true);
				break;
			case STATE_APPLE.APPEAR:
				// Shown before the appear animation starts because startIntroSequence hides the
				// character beforehand.
				visible = true;
				setAnimation (0, SPINE_ANIM.AppleCharacter_appear, 1, false, true);
				break;
			case STATE_APPLE.HOORAY:
				setAnimation (0, SPINE_ANIM.AppleCharacter_hooray, 1, false, true);
				break;
			case STATE_APPLE.JUMP:
				setAnimation (0, SPINE_ANIM.AppleCharacter_jump, 1.5f, false, true);
				break;
			case STATE_APPLE.JUMP_LEFT:
				setAnimation (0, SPINE_ANIM.AppleCharacter_hop_left, 1.25f, false, false);
				break;
			case STATE_APPLE.END_A:
				setAnimation (0, SPINE_ANIM.AppleCharacter_letter_a_end, 1, false, true);
				break;
			case STATE_APPLE.ENTER_A:
				setAnimation (0, SPINE_ANIM.AppleCharacter_letter_a_push, 1, false, true);
				break;
			case STATE_APPLE.DANCE:
				setAnimation (0, SPINE_ANIM.AppleCharacter_dance, 1, true, true);
				break;
		}
	}

	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// The name comes from the animation now on the completed track, and it is broadcast for
		// every completion, including names the switch below ignores, such as dance.
		string animationName = state.GetCurrent (trackIndex).animation.Name;
		ConstantsEvent.animationComplete (CHARACTER.APPLE, animationName);

		// Each case tells the queue the matching activity ended; the _fr variants of the letter A
		// animations report the same activity as the plain ones. Because idle loops, every
		// completed idle cycle reports IDLE finished. Renaming an animation without updating this
		// switch leaves its activity never reported as finished.
		switch (animationName) 
		{
			case "appear":
				// The shadow is shown only once appear has finished, not when the character
				// becomes visible.
				_showShadow ();
				_activityQueue.finishActivity (APPLE_ACTIVITY.APPEAR);
				break;
			case "jump":
				_activityQueue.finishActivity (APPLE_ACTIVITY.JUMP);
				break;
			case "idle":
				_activityQueue.finishActivity (APPLE_ACTIVITY.IDLE);
				break;
			case "hooray":
				_activityQueue.finishActivity (APPLE_ACTIVITY.HOORAY);
				break;
			case "hop_left":
				_activityQueue.finishActivity (APPLE_ACTIVITY.JUMP_LEFT);
				break;
			case "letter_a_push":
				_activityQueue.finishActivity (APPLE_ACTIVITY.ENTER_A);
				break;
			case "letter_a_push_fr":
				_activityQueue.finishActivity (APPLE_ACTIVITY.ENTER_A);
				break;
			case "letter_a_end":
				_activityQueue.finishActivity (APPLE_ACTIVITY.END_A);
				break;
			case "letter_a_end_fr":
				_activityQueue.finishActivity (APPLE_ACTIVITY.END_A);
				break;
		}
	}

	private void _onEventCharacterLeave (WMEvent pEvent)
	{
		// Only leave requests for the apple are acted on; requests for other characters are
		// ignored.
		if (pEvent.data.getValue<CHARACTER>(WMEvent.CHARACTER).Equals (CHARACTER.APPLE)) 
		{
			leave (Character.DEFAULT_OFF_POSITION);
		}
	}

	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER> (WMEvent.CHARACTER) != CHARACTER.APPLE) 
		{
			return;
		}

		// Entering does not depend on the animation value, so one request can both enter and start
		// a chain.
		if (wmEvent.data.getBool ("enter")) 
		{
			enter (Character.DEFAULT_ON_POSITION);
		}

		SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM> ("animation");
		// Appear and hooray go through the queue; hop_left and dance change state at once,
		// bypassing it. Any other animation value does nothing here, though the enter above may
		// still have run.
		switch (animation) 
		{
			case SPINE_ANIM.AppleCharacter_appear:
				_activityQueue.queueActivity (APPLE_ACTIVITY.APPEAR);
				// Jump targets are read from pos now, before appear has played; appear itself does
				// not move the character, so the chain starts from where it stands.
				_queueIntroJumps ();
				break;
			case SPINE_ANIM.AppleCharacter_hooray:
				_activityQueue.queueActivity (APPLE_ACTIVITY.HOORAY);
				// IDLE queued after HOORAY returns the character to its loop once hooray
				// completes.
				_activityQueue.queueActivity (APPLE_ACTIVITY.IDLE);
				break;
			case SPINE_ANIM.AppleCharacter_hop_left:
				_setStateApple (STATE_APPLE.JUMP_LEFT);
				break;
			case SPINE_ANIM.AppleCharacter_dance:
				_setStateApple (STATE_APPLE.DANCE);
				break;
		}
	}

	//====================================================================================================================
	// PERFORM
	//====================================================================================================================

	private void _startActivity(ActivityQueue<APPLE_ACTIVITY>.Activity action)
	{
		switch (action.id) 
		{
			case APPLE_ACTIVITY.APPEAR:
				_performAppear ();
				break;
			case APPLE_ACTIVITY.IDLE:
				_performIdle ();
				break;
			case APPLE_ACTIVITY.HOORAY:
				_performHooray ();
				break;
			case APPLE_ACTIVITY.JUMP:
				// JUMP, JUMP_LEFT and ENTER_A must be queued with three floats; for an activity
				// queued without them the as cast gives null and reading x then throws.
				ActivityQueue<APPLE_ACTIVITY>.ActivityFloat3 jump = action as ActivityQueue<APPLE_ACTIVITY>.ActivityFloat3;
				_performJump (jump.x, jump.y, jump.z);
				break;
			case APPLE_ACTIVITY.JUMP_LEFT:
				ActivityQueue<APPLE_ACTIVITY>.ActivityFloat3 jumpLeft = action as ActivityQueue<APPLE_ACTIVITY>.ActivityFloat3;
				_performJumpLeft (jumpLeft.x, jumpLeft.y, jumpLeft.z);
				break;
			case APPLE_ACTIVITY.ENTER_A:
				ActivityQueue<APPLE_ACTIVITY>.ActivityFloat3 enterA = action as ActivityQueue<APPLE_ACTIVITY>.ActivityFloat3;
				_performEnterA (enterA.x, enterA.y, enterA.z);
				break;
			case APPLE_ACTIVITY.END_A:
				// END_A is queued with coordinates, but they are not read; it only plays the end
				// animation in place.
				_performEndA ();
				break;
		}
	}

	//====================================================================================================================
	//  INTRODUCTION
	//====================================================================================================================

	private void _performAppear()
	{
		_setStateApple (STATE_APPLE.APPEAR);
		ConstantsLocalization.playSound (SOUND.A_boing);
	}

	private void _performIdle()
	{
		_setStateApple (STATE_APPLE.IDLE);
	}

	private void _performHooray()
	{
		_setStateApple (STATE_APPLE.HOORAY);
	}

	private void _performJump(float x, float y, float z)
	{
		_setStateApple (STATE_APPLE.JUMP);

		// The move waits firstMove and then ends 0.667 scaled seconds after the start. At
		// timeScale 1 it waits 0.3 and lasts 0.367; at timeScale 2 it waits 0.15 and lasts 0.1835.
		// The jump sound fires when the move begins.
		float firstMove = 0.3f / timeScale;
		_tweener.tween(pos, 0.667f / timeScale - firstMove, new Dictionary<string,float>{{"x",x},{"y",y},{"z",z}}, true, EASE.LINEAR, firstMove, "pos");
		_tweener.timer(firstMove).onComplete (_playJumpSound);
	}

	private void _performJumpLeft(float x, float y, float z)
	{
		_setStateApple (STATE_APPLE.JUMP_LEFT);

		// Same timing as _performJump: a 0.3 wait and a move ending at 0.667, both divided by
		// timeScale.
		float firstMove = 0.3f / timeScale;
		_tweener.tween(pos, 0.667f / timeScale - firstMove, new Dictionary<string,float>{{"x",x},{"y",y},{"z",z}}, true, EASE.LINEAR, firstMove, "pos");
		_tweener.timer(firstMove).onComplete (_playJumpSound);
	}

	private void _performEnterA(float x, float y, float z)
	{
		_setStateApple (STATE_APPLE.ENTER_A);

		// Shorter wait and longer move than a jump: at timeScale 1 it waits 0.25 and moves for
		// 0.5, ending at 0.75.
		float firstMove = 0.25f / timeScale;
		_tweener.tween(pos, 0.75f / timeScale - firstMove, new Dictionary<string,float>{{"x",x},{"y",y},{"z",z}}, true, EASE.LINEAR, firstMove, "pos");
		_tweener.timer(firstMove).onComplete (_playJumpSound);
	}

	private void _performEndA()
	{
		_setStateApple (STATE_APPLE.END_A);
	}


	//====================================================================================================================
	// ANIMATION METHODS
	//====================================================================================================================

	public override void enterAndHaveParty(Vector3 from, Vector3 to)
	{
		base.enterAndHaveParty (from, to);
		// Runs after the base entry, so the last animation set here is the looping dance.
		_setStateApple (STATE_APPLE.DANCE);
	}

	//====================================================================================================================
	// QUEUE
	//====================================================================================================================

	protected override void _onEventRequestQueue(WMEvent wmEvent)
	{
		CHARACTER character = wmEvent.data.getValue<CHARACTER> (WMEvent.CHARACTER);
		QUEUE_EVENT_ID queueEventId = wmEvent.data.getValue<QUEUE_EVENT_ID> (WMEvent.QUEUE_EVENT_ID);

		// Both the character and the queue id must match; other ids for the apple are ignored.
		if (character == CHARACTER.APPLE) 
		{
			switch (queueEventId) 
			{
				case QUEUE_EVENT_ID.INTRO_EXCITED:
					// Goes through a timer rather than queuing at once, so the jumps are queued
					// 0.3 seconds later and read pos at that moment.
					_primeExcitedJumps ();
					break;
				case QUEUE_EVENT_ID.INTRO_LEAVE:
					_queueIntroLeaveJumps ();
					break;
			}
		}
	}

	//====================================================================================================================
	// START INTRO SEQUENCE
	//====================================================================================================================

	public void startIntroSequence()
	{
		// Only hides the character; it becomes visible again when an appear request sets the
		// APPEAR state.
		visible = false;
	}

	//====================================================================================================================
	// INTRO ACTIVITY CHAIN
	//====================================================================================================================

	private void _queueIntroJumps()
	{
		// Each target adds to the previous target, not to pos, and pos is read once at queue time.
		// From pos (0,0,0) the five jumps go to (50,40,-0.1), (0,80,-0.2), (-50,120,-0.3),
		// (0,160,-0.4) and (-45,200,-0.5).
		float moveX = pos.x;
		float moveY = pos.y;
		float moveZ = pos.z;

		moveX = moveX + 50;
		moveY = moveY + 40;
		moveZ = moveZ - 0.1f;

		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX - 50;
		moveY = moveY + 40;
		moveZ = moveZ - 0.1f;

		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX - 50;
		moveY = moveY + 40;
		moveZ = moveZ - 0.1f;

		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX + 50;
		moveY = moveY + 40;
		moveZ = moveZ - 0.1f;

		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX - 45;
		moveY = moveY + 40;
		moveZ = moveZ - 0.1f;

		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		// IDLE at the end puts the character back into its idle loop after the last jump.
		_activityQueue.queueActivity (APPLE_ACTIVITY.IDLE);
	}

	//====================================================================================================================
	// INTRO EXCITED ACTIVITY CHAIN
	//====================================================================================================================

	private void _primeExcitedJumps()
	{
		// This delay is a fixed 0.3, not divided by timeScale like the jump timings.
		_tweener.timer (0.3f).onComplete (_queueExcitedJumps);
	}

	private void _queueExcitedJumps()
	{
		// Jumps move only on x, alternating around the start and ending where they began: from x =
		// 100 the targets are 115, 85, 115, 85, 100.
		float moveX = pos.x;
		float moveY = pos.y;
		float moveZ = pos.z;

		moveX = moveX + 15;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX - 30;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX + 30;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX - 30;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		moveX = moveX + 15;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP, moveX, moveY, moveZ);

		_activityQueue.queueActivity (APPLE_ACTIVITY.IDLE);
	}

	//====================================================================================================================
	// INTRO LEAVE ACTIVITY CHAIN
	//====================================================================================================================

	private void _queueIntroLeaveJumps()
	{
		// Seven hops, each 100 further left than the previous target: from x = 0 they land at -100
		// through -700, with y and z unchanged. Unlike the other chains, no IDLE is queued after
		// them.
		float moveX = pos.x;
		float moveY = pos.y;
		float moveZ = pos.z;

		moveX = moveX - 100;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP_LEFT, moveX, moveY, moveZ);

		moveX = moveX - 100;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP_LEFT, moveX, moveY, moveZ);

		moveX = moveX - 100;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP_LEFT, moveX, moveY, moveZ);

		moveX = moveX - 100;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP_LEFT, moveX, moveY, moveZ);

		moveX = moveX - 100;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP_LEFT, moveX, moveY, moveZ);

		moveX = moveX - 100;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP_LEFT, moveX, moveY, moveZ);

		moveX = moveX - 100;
		_activityQueue.queueActivity (APPLE_ACTIVITY.JUMP_LEFT, moveX, moveY, moveZ);
	}


	//====================================================================================================================
	// START GAME_GUESS_A DANCE
	//====================================================================================================================

	public void startGameGuessASequence()
	{
		_queueGameGuessA ();
	}

	private void _queueGameGuessA ()
	{	
		// Visibility, scale and x are reset here, so this sequence does not rely on how earlier
		// sequences left the character.
		visible = true;
		scale = 1;
		pos.x = -650;

		float moveX = pos.x;
		float moveY = pos.y;
		float moveZ = pos.z;

		// From x = -650 the three ENTER_A targets are -450, -250 and -50; y and z stay as they
		// were.
		float farLeft1 = 200;
		float stepSize = 200;

		moveX = moveX + farLeft1;
		_activityQueue.queueActivity (APPLE_ACTIVITY.ENTER_A, moveX, moveY, moveZ);

		moveX = moveX + stepSize;
		_activityQueue.queueActivity (APPLE_ACTIVITY.ENTER_A, moveX, moveY, moveZ);

		moveX = moveX + stepSize;
		_activityQueue.queueActivity (APPLE_ACTIVITY.ENTER_A, moveX, moveY, moveZ);

		// END_A repeats the last target, which _startActivity does not read.
		_activityQueue.queueActivity (APPLE_ACTIVITY.END_A, moveX, moveY , moveZ);
	}
}
