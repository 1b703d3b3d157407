/*
 * Drives the broccoli character's Spine animations and movement through an activity queue.
 * Dispatcher events and public sequence methods queue activities, and the queue reports each start
 * to _startActivity. That method calls a _perform method, which picks a state, and
 * _setStateBroccoli maps the state to an animation on track 0. When an animation completes,
 * _handleAnimationComplete finishes the matching activity; the appear animation also queues the
 * intro jumps. Dance and the stem states skip the queue and set the state directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class BroccoliCharacter : Character
{
	/// <summary>
	/// Ids for queued activities. HIDE has no case in _startActivity, so starting it plays nothing,
	/// and only queueAppear finishes it.
	/// </summary>
	public enum BROCCOLI_ACTIVITY
	{
		NONE = 0,
		IDLE,
		APPEAR,
		JUMP,
		HOORAY,
		JUMP_LEFT,
		HIDE,
		ENTER_B
	}
	
	/// <summary>
	/// Animation states chosen by _setStateBroccoli. STEM, STEM_FINISH, STEM_TWIRL and DANCE are
	/// set directly rather than through the activity queue.
	/// </summary>
	private enum STATE_BROCCOLI
	{
		NONE = 0,
		IDLE,
		APPEAR,
		JUMP,
		JUMP_LEFT,
		HOORAY,
		POKE,
		ENTER_B,
		STEM,
		STEM_FINISH,
		STEM_TWIRL,
		DANCE
	}
	
	private STATE_BROCCOLI			_stateBroccoli;
	private ActivityQueue<BROCCOLI_ACTIVITY>	_activityQueue;
	
	
	public BroccoliCharacter(WMTweener tweener, string id = "BroccoliCharacter", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1.0f, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(tweener, ASSET.BroccoliCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
	{
		// Every activity the queue starts is routed to _startActivity; dispose removes this
		// handler again.
		_activityQueue = new ActivityQueue<BROCCOLI_ACTIVITY>();
		_activityQueue.eventActivityStart += _startActivity;
	}
	
	
	
	protected override float		_shadowOffsetX { get { return 0; } }
	protected override float		_shadowOffsetY { get { return -20f; } }
	
	protected override VO_QUEUE_ID	_queueId { get { return VO_QUEUE_ID.CHARACTER_BROCCOLI; } }
	
	public override void dispose()
	{
		// Stops any jump or slide tween on pos first. It then unsubscribes from the queue before
		// disposing it, and clears the field only after base.dispose has run.
		_tweener.stop(pos);
		
		_activityQueue.eventActivityStart -= _startActivity;
		_activityQueue.dispose();
		
		base.dispose();
		
		_activityQueue = null;
	}
	
	
	
	protected override void _addEventListeners()
	{
		base._addEventListeners();
		
		// Both handlers receive events for every character and return early unless the event's
		// character is BROCCOLI.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}
	
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}
	
	
	
	/// <summary>
	/// POKE is accepted only from IDLE; from any other state the call returns with the state
	/// unchanged. POKE and NONE change the state without starting an animation.
	/// </summary>
	private void _setStateBroccoli(STATE_BROCCOLI state)
	{
		switch (state)
		{
			case STATE_BROCCOLI.POKE:
				if (_stateBroccoli != STATE_BROCCOLI.IDLE)
				{
					return;
				}
				break;
		}
		
		_stateBroccoli = state;
		
		switch (_stateBroccoli)
		{
			case STATE_BROCCOLI.IDLE:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_idle, 1.0f, true, true);
				break;
			
			case STATE_BROCCOLI.APPEAR:
				visible = true;
				
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_appear);
				break;
			
			case STATE_BROCCOLI.HOORAY:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_hooray);
				break;
			
			case STATE_BROCCOLI.JUMP:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_jump, 1.5f);
				break;
			
			case STATE_BROCCOLI.JUMP_LEFT:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_hop_left, 1.45f, false, false);
				break;
			
			case STATE_BROCCOLI.POKE:
				break;
			
			case STATE_BROCCOLI.NONE:
				break;
			
			case STATE_BROCCOLI.ENTER_B:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_letter_b_slide);
				break;
			
			case STATE_BROCCOLI.STEM:
				visible = true;
				// STEM pops in: scale starts at 0 and tweens to 1 over 0.2s with quad ease-out.
				// The stem animation is set with 0f as its third argument here; STEM_FINISH sets
				// the same animation again with 1f.
				scaleX = scaleY = 0;
				_tweener.tween(this, 0.2f, new Dictionary<string, float> { { "scaleX", 1f }, { "scaleY", 1f } }, true, EASE.EASE_QUAD_OUT, 0, "");
				
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_stem, 0f);
				break;
			
			case STATE_BROCCOLI.STEM_FINISH:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_stem, 1f);
				break;
			
			case STATE_BROCCOLI.STEM_TWIRL:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_stem_twirl);
				break;
			case STATE_BROCCOLI.DANCE:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_dance, 1f, true, true);
				break;
		}
	}
	
	
	
	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// Completion is matched on the Spine animation name, and each listed name finishes the
		// activity of the same kind. Names not listed, such as stem or dance, finish nothing.
		string animationName = state.GetCurrent(trackIndex).animation.Name;
		ConstantsEvent.animationComplete(CHARACTER.BROCCOLI, animationName);
		
		switch (animationName)
		{
			case "appear":
				// The jumps are queued before APPEAR is finished, so the jump sequence and its
				// closing IDLE are already in the queue at that point.
				_queueIntroJumps();
				_showShadow();
				_activityQueue.finishActivity(BROCCOLI_ACTIVITY.APPEAR);
				break;
			
			case "jump":
				_activityQueue.finishActivity(BROCCOLI_ACTIVITY.JUMP);
				break;
			
			case "idle":
				_activityQueue.finishActivity(BROCCOLI_ACTIVITY.IDLE);
				break;
			
			case "hooray":
				_activityQueue.finishActivity(BROCCOLI_ACTIVITY.HOORAY);
				break;
			
			case "hop_left":
				_activityQueue.finishActivity(BROCCOLI_ACTIVITY.JUMP_LEFT);
				break;
			case "letter_b_slide":
				_activityQueue.finishActivity(BROCCOLI_ACTIVITY.ENTER_B);
				break;
		}
	}
	
	
	
	protected override void _handleAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		switch (e.Data.Name)
		{
			case "twirl":
				ConstantsLocalization.playSound(SOUND.A_twirl);
				break;
		}
	}
	
	
	
	private void _onEventCharacterLeave(WMEvent pEvent)
	{
		if (pEvent.data.getValue<CHARACTER>("character") != CHARACTER.BROCCOLI)
		{
			return;
		}
		
		leave(Character.DEFAULT_OFF_POSITION);
	}
	
	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.BROCCOLI)
		{
			return;
		}
		
		// With enter set, the character is sent on stage before the requested animation is
		// handled. Only hooray and dance are acted on; other animation values are ignored.
		if (wmEvent.data.getBool("enter") == true)
		{
			enter(Character.DEFAULT_ON_POSITION);
		}
		
		SPINE_ANIM anim = wmEvent.data.getValue<SPINE_ANIM>("animation");
		switch (anim)
		{
			case SPINE_ANIM.BroccoliCharacter_hooray:
				// Hooray goes through the queue, and _performHooray queues IDLE behind it. Dance
				// skips the queue and sets the state at once.
				_activityQueue.queueActivity(BROCCOLI_ACTIVITY.HOORAY);
				break;
			case SPINE_ANIM.BroccoliCharacter_dance:
				_setStateBroccoli(STATE_BROCCOLI.DANCE);
				break;
		}
	}
	
	
		
	private void _startActivity(ActivityQueue<BROCCOLI_ACTIVITY>.Activity action)
	{
		switch (action.id)
		{
			case BROCCOLI_ACTIVITY.APPEAR:
				_performAppear();
				break;
			
			case BROCCOLI_ACTIVITY.IDLE:
				_performIdle();
				break;
			
			case BROCCOLI_ACTIVITY.HOORAY:
				_performHooray();
				break;
			
			case BROCCOLI_ACTIVITY.JUMP:
				// JUMP, JUMP_LEFT and ENTER_B carry a target position and so arrive as
				// ActivityFloat3. The cast result is used without a null check, so these ids have
				// to be queued with x, y and z.
				var jump = action as ActivityQueue<BROCCOLI_ACTIVITY>.ActivityFloat3;
				_performJump(jump.x, jump.y, jump.z);
				break;
			
			case BROCCOLI_ACTIVITY.JUMP_LEFT:
				var jump2 = action as ActivityQueue<BROCCOLI_ACTIVITY>.ActivityFloat3;
				_performJumpLeft(jump2.x, jump2.y, jump2.z);
				break;
			case BROCCOLI_ACTIVITY.ENTER_B:
				var bEnter = action as ActivityQueue<BROCCOLI_ACTIVITY>.ActivityFloat3;
				_performEnterB(bEnter.x, bEnter.y, bEnter.z);
				break;
		}
	}
	
	private void _performAppear()
	{
		_setStateBroccoli(STATE_BROCCOLI.APPEAR);
		_tweener.timer(0.653f, 0).onComplete(_playAppearSound);
	}
	
	private void _performIdle()
	{
		_setStateBroccoli(STATE_BROCCOLI.IDLE);
	}
	
	private void _performHooray()
	{
		_setStateBroccoli(STATE_BROCCOLI.HOORAY);
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.IDLE);
	}
	
	private void _performJump(float x, float y, float z)
	{
		_setStateBroccoli(STATE_BROCCOLI.JUMP);
		
		// Timing scales with timeScale: the tween waits jumpTime, then moves to the target so it
		// lands at 0.667/timeScale. At timeScale 1 it waits 0.3s and moves for 0.367s, and the
		// jump sound plays at 0.3s as movement starts. At timeScale 2 these become 0.15s and
		// 0.1835s.
		float jumpTime = (0.3f / timeScale);
		_tweener.tween(pos, 0.667f / timeScale - jumpTime, new Dictionary<string, float> { { "x", x }, { "y", y }, { "z", z } }, true, EASE.LINEAR, jumpTime, "pos");
		_tweener.timer(jumpTime, 0).onComplete(_playJumpSound);
	}
	
	private void _performJumpLeft(float x, float y, float z)
	{
		_setStateBroccoli(STATE_BROCCOLI.JUMP_LEFT);
		
		// Same timing as _performJump, but with the hop_left animation at 1.45 instead of jump at
		// 1.5.
		float jumpTime = (0.3f / timeScale);
		_tweener.tween(pos, 0.667f / timeScale - jumpTime, new Dictionary<string, float> { { "x", x }, { "y", y }, { "z", z } }, true, EASE.LINEAR, jumpTime, "pos");
		_tweener.timer(jumpTime, 0).onComplete(_playJumpSound);
	}
	
	private void _performEnterB(float x, float y, float z)
	{
		_setStateBroccoli(STATE_BROCCOLI.ENTER_B);
		
		// jumpTime is 0 here, so the slide tween starts at once and the slide sound plays
		// immediately. The slide lasts 1.9/timeScale seconds with quad ease-out, which is 1.9s at
		// timeScale 1.
		float jumpTime = (0.0f / timeScale);
		_tweener.tween(pos, 1.9f / timeScale - jumpTime, new Dictionary<string, float> { { "x", x }, { "y", y }, { "z", z } }, true, EASE.EASE_QUAD_OUT, jumpTime, "pos");
		_tweener.timer(jumpTime, 0).onComplete(_playSlideSound);
	}
	
	
	
	/// <summary>
	/// The stem methods set the state directly and leave the activity queue untouched.
	/// </summary>
	public void performStem()
	{
		_setStateBroccoli(STATE_BROCCOLI.STEM);
	}
	
	public void performStemFinish()
	{
		_setStateBroccoli(STATE_BROCCOLI.STEM_FINISH);
	}
	
	public void performStemTwirl()
	{
		_setStateBroccoli(STATE_BROCCOLI.STEM_TWIRL);
	}
	
	public override void enterAndHaveParty(UnityEngine.Vector3 from, UnityEngine.Vector3 to)
	{
		base.enterAndHaveParty(from, to);
		_setStateBroccoli(STATE_BROCCOLI.DANCE);
	}
	
	
	
	private void _playAppearSound(params object[] parameters)
	{
		ConstantsLocalization.playSound(SOUND.A_plop);
	}
	
	
	
	protected override void _onEventRequestQueue(WMEvent wmEvent)
	{
		CHARACTER character = wmEvent.data.getValue<CHARACTER>("character");
		QUEUE_EVENT_ID eventId = wmEvent.data.getValue<QUEUE_EVENT_ID>("queueEventId");
		
		// Only INTRO_EXCITED and INTRO_LEAVE are handled, and only for BROCCOLI. The base handler
		// is not called.
		if (character == CHARACTER.BROCCOLI)
		{
			switch (eventId)
			{
				case QUEUE_EVENT_ID.INTRO_EXCITED:
					_primeExcitedJumps();
					break;
				
				case QUEUE_EVENT_ID.INTRO_LEAVE:
					_queueIntroLeaveJumps();
					break;
			}
		}
	}
	
	public void startIntroSequence()
	{
		// Hides the character and puts a HIDE activity in the queue. HIDE starts no animation, and
		// only queueAppear finishes it.
		visible = false;
		
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.HIDE);
	}
	
	public void queueAppear()
	{
		_activityQueue.finishActivity(BROCCOLI_ACTIVITY.HIDE);
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.APPEAR);
	}
	
	private void _queueIntroJumps()
	{
		// Targets accumulate from the current position. x moves -50, -50, +50, -50 and +15, ending
		// 85 left of the start. y rises 35 per jump to +175, and z drops 0.1 per jump to -0.5. An
		// IDLE ends the sequence.
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		x -= 50f;
		y += 35f;
		z -= 0.1f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x -= 50f;
		y += 35f;
		z -= 0.1f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x += 50f;
		y += 35f;
		z -= 0.1f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x -= 50f;
		y += 35f;
		z -= 0.1f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x += 15f;
		y += 35f;
		z -= 0.1f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.IDLE);
	}
	
	
	private void _primeExcitedJumps()
	{
		// The jumps are queued after a 0.1s timer, so their positions are read from pos when the
		// timer fires, not when the event arrives.
		_tweener.timer(0.1f, 0).onComplete(_queueExcitedJumps);
	}
	
	private void _queueExcitedJumps()
	{
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		// Relative to the start, x goes -15, +15, -15, +15 and then back to 0, with y and z
		// unchanged. The character jumps side to side and ends where it began.
		x -= 15;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x += 30;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x -= 30;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x += 30;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		x -= 15;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP, x, y, z);
		
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.IDLE);
	}
	
	private void _queueIntroLeaveJumps()
	{
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;

		// Seven hop_left jumps of 100 each end 700 left of the start; no IDLE follows them.
		x -= 100f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.JUMP_LEFT, x, y, z);
	}

	public void startGameGuessBSequence()
	{
		_queueGameGuessB();
	}

	private void _queueGameGuessB()
	{
		// pos.x is set to 600 before pos is read, so the slide target is x -50 whatever the
		// earlier position was.
		visible = true;
		scale = 1;
		pos.x = 600;
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		x -= 650f;
		_activityQueue.queueActivity(BROCCOLI_ACTIVITY.ENTER_B, x, y, z);
	}
}
