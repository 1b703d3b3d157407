/*
 * Drives the corn character's scripted animations and moves through a typed activity queue. The
 * constructor subscribes _startActivity to the queue's start event, and that handler maps each
 * started activity to a state change via _setStateCorn, which plays the matching Spine animation.
 * When an animation completes, _handleAnimationComplete finishes the activity with the matching
 * id. Global REQUEST_ANIMATION and CHARACTER_LEAVE events and queue requests add work only when
 * their "character" field is CORN. Jump target positions are computed from the current position at
 * the moment the jumps are queued.
 */
using System.Collections.Generic;
using UnityEngine;

public class CornCharacter : Character
{
	/// <summary>
	/// Current visual state, and the gate for POKE requests; it starts at NONE so that the
	/// constructor's move to IDLE always runs.
	/// </summary>
	private CornCharacter.STATE_CORN _stateCorn;

	/// <summary>
	/// Created in the constructor and nulled at the end of dispose, so no queue call is valid after
	/// disposal.
	/// </summary>
	private ActivityQueue<CornCharacter.CORN_ACTIVITY> _activityQueue;

	protected override float _shadowOffsetX
	{
		get
		{
			return 0f;
		}
	}

	protected override float _shadowOffsetY
	{
		get
		{
			return -20f;
		}
	}

	protected override VO_QUEUE_ID _queueId
	{
		get
		{
			return VO_QUEUE_ID.CHARACTER_CORN;
		}
	}

	/// <summary>
	/// The trailing true passed to the base constructor is fixed for every instance; the character
	/// starts in the looping idle animation.
	/// </summary>
	public CornCharacter(WMTweener tweener, string id = "CornCharacter", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(tweener, ASSET.CornCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
	{
		this._activityQueue = new ActivityQueue<CornCharacter.CORN_ACTIVITY>();
		this._activityQueue.eventActivityStart += new ActivityQueue<CornCharacter.CORN_ACTIVITY>.ActivityEvent(this._startActivity);
		this._stateCorn = CornCharacter.STATE_CORN.NONE;
		this._setStateCorn(CornCharacter.STATE_CORN.IDLE);
	}

	/// <summary>
	/// Stops position tweens and unsubscribes from the queue before the queue and the base are
	/// disposed, so a pending tween or activity can't call back into a half-disposed object.
	/// </summary>
	public override void dispose()
	{
		this._tweener.stop(this.pos);
		this._activityQueue.eventActivityStart -= new ActivityQueue<CornCharacter.CORN_ACTIVITY>.ActivityEvent(this._startActivity);
		this._activityQueue.dispose();
		base.dispose();
		this._activityQueue = null;
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, new WMEventDispatcher.EventDelegate(this._onEventRequestAnimation));
		SoltaRa.instance.dispatcher.addEventListener(EVENT.CHARACTER_LEAVE, new WMEventDispatcher.EventDelegate(this._onEventCharacterLeave));
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, new WMEventDispatcher.EventDelegate(this._onEventRequestAnimation));
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHARACTER_LEAVE, new WMEventDispatcher.EventDelegate(this._onEventCharacterLeave));
	}

	private void _setStateCorn(CornCharacter.STATE_CORN state)
	{
		// A POKE request is dropped unless the character is idle, so it can't interrupt an appear,
		// jump or other animation. Every other state is applied unconditionally, even if it
		// matches the current one.
		if (state == CornCharacter.STATE_CORN.POKE && this._stateCorn != CornCharacter.STATE_CORN.IDLE)
		{
			return;
		}
		this._stateCorn = state;
		switch (this._stateCorn)
		{
		case CornCharacter.STATE_CORN.IDLE:
			// Only IDLE and DANCE loop. The one-shot states end in _handleAnimationComplete, which
			// is what advances the queue.
			this.setAnimation(0, SPINE_ANIM.CornCharacter_idle, 1f, true, true);
			break;
		case CornCharacter.STATE_CORN.APPEAR:
			// APPEAR and ENTER_C re-show the character, which startIntroSequence hid.
			this.visible = true;
			this.setAnimation(0, SPINE_ANIM.CornCharacter_appear, 1f, false, true);
			break;
		case CornCharacter.STATE_CORN.HOORAY:
			this.setAnimation(0, SPINE_ANIM.CornCharacter_hooray, 1f, false, true);
			break;
		case CornCharacter.STATE_CORN.JUMP:
			// The jump plays at 1.5 speed; _performJump's tween timing is based on timeScale, not
			// on this rate.
			this.setAnimation(0, SPINE_ANIM.CornCharacter_jump, 1.5f, false, true);
			break;
		case CornCharacter.STATE_CORN.ENTER_C:
			this.visible = true;
			this.setAnimation(0, SPINE_ANIM.CornCharacter_letter_c, 1f, false, true);
			break;
		case CornCharacter.STATE_CORN.DANCE:
			this.setAnimation(0, SPINE_ANIM.CornCharacter_dance, 1f, true, true);
			break;
		}
	}

	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// The completed track's animation name, not the activity id, decides which activity is
		// finished.
		string name = state.GetCurrent(trackIndex).animation.Name;
		ConstantsEvent.animationComplete(CHARACTER.CORN, name);
		switch (name)
		{
		case "appear":
			this._showShadow();
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.APPEAR);
			break;
		case "jump":
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.JUMP);
			// Both JUMP and JUMP_LEFT run _performJump and the same "jump" animation, so its
			// completion finishes whichever of the two is active.
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT);
			break;
		case "idle":
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.IDLE);
			break;
		case "hooray":
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.HOORAY);
			break;
		case "hop_left":
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT);
			break;
		case "letter_c":
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.ENTER_C);
			break;
		}
	}

	protected override void _handleAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		string name = e.Data.Name;
		if (name != null)
		{
			if (name == "Boing")
			{
				ConstantsLocalization.playSound(SOUND.A_boing, 1f, 1f, true, false);
			}
		}
	}

	private void _onEventCharacterLeave(WMEvent pEvent)
	{
		// The event is global, so every character receives it; only the CORN entry is acted on.
		if (pEvent.data.getValue<CHARACTER>("character") != CHARACTER.CORN)
		{
			return;
		}
		this.leave(Character.DEFAULT_OFF_POSITION);
	}

	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.CORN)
		{
			return;
		}
		if (wmEvent.data.getBool("enter"))
		{
			// The enter request is handled first and independently, so any of the animation
			// branches below can follow it.
			this.enter(Character.DEFAULT_ON_POSITION);
		}
		SPINE_ANIM value = wmEvent.data.getValue<SPINE_ANIM>("animation");
		if (value != SPINE_ANIM.CornCharacter_appear)
		{
			if (value != SPINE_ANIM.CornCharacter_hooray)
			{
				if (value == SPINE_ANIM.CornCharacter_dance)
				{
					// Dance bypasses the queue and sets the state directly, so it doesn't wait for
					// queued activities.
					this._setStateCorn(CornCharacter.STATE_CORN.DANCE);
				}
			}
			else
			{
				// Hooray is one-shot, so IDLE is queued after it to return to the looping idle.
				this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.HOORAY);
				this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.IDLE);
			}
		}
		else
		{
			// Ends the HIDE placeholder queued by startIntroSequence before queuing the appear. An
			// animation value that isn't appear, hooray or dance is ignored.
			this._activityQueue.finishActivity(CornCharacter.CORN_ACTIVITY.HIDE);
			this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.APPEAR);
			this._queueIntroJumps();
		}
	}

	/// <summary>
	/// HIDE and NONE have no branch, so starting them changes nothing on screen; a HIDE activity
	/// ends only when the appear request finishes it.
	/// </summary>
	private void _startActivity(ActivityQueue<CornCharacter.CORN_ACTIVITY>.Activity activity)
	{
		CornCharacter.CORN_ACTIVITY id = activity.id;
		if (id != CornCharacter.CORN_ACTIVITY.APPEAR)
		{
			if (id != CornCharacter.CORN_ACTIVITY.IDLE)
			{
				if (id != CornCharacter.CORN_ACTIVITY.HOORAY)
				{
					if (id != CornCharacter.CORN_ACTIVITY.JUMP)
					{
						if (id != CornCharacter.CORN_ACTIVITY.JUMP_LEFT)
						{
							if (id == CornCharacter.CORN_ACTIVITY.ENTER_C)
							{
								this._performEnterC();
							}
						}
						else
						{
							// Jump activities are queued with x, y and z, which is what makes this
							// cast to ActivityFloat3 yield the target position.
							ActivityQueue<CornCharacter.CORN_ACTIVITY>.ActivityFloat3 activityFloat = activity as ActivityQueue<CornCharacter.CORN_ACTIVITY>.ActivityFloat3;
							this._performJump(activityFloat.x, activityFloat.y, activityFloat.z);
						}
					}
					else
					{
						ActivityQueue<CornCharacter.CORN_ACTIVITY>.ActivityFloat3 activityFloat2 = activity as ActivityQueue<CornCharacter.CORN_ACTIVITY>.ActivityFloat3;
						this._performJump(activityFloat2.x, activityFloat2.y, activityFloat2.z);
					}
				}
				else
				{
					this._performHooray();
				}
			}
			else
			{
				this._performIdle();
			}
		}
		else
		{
			this._performAppear();
		}
	}

	private void _performAppear()
	{
		this._setStateCorn(CornCharacter.STATE_CORN.APPEAR);
		ConstantsLocalization.playSound(SOUND.A_spring, 1f, 1f, true, false);
	}

	private void _performIdle()
	{
		this._setStateCorn(CornCharacter.STATE_CORN.IDLE);
	}

	private void _performHooray()
	{
		this._setStateCorn(CornCharacter.STATE_CORN.HOORAY);
	}

	private void _performJump(float x, float y, float z)
	{
		this._setStateCorn(CornCharacter.STATE_CORN.JUMP);
		// Timing example: at timeScale 1, jumpTime is 0.3 and the move span is 0.667 - 0.3 =
		// 0.367. At timeScale 2 these become 0.15 and 0.1835. jumpTime is also the tween's seventh
		// argument, the slot that _renderDown-style tweens fill with 0.
		float jumpTime = 0.3f / this.timeScale;
		this._tweener.tween(this.pos, 0.667f / this.timeScale - jumpTime, new Dictionary<string, float>
		{
			{
				"x",
				x
			},
			{
				"y",
				y
			},
			{
				"z",
				z
			}
		}, true, EASE.LINEAR, jumpTime, "pos");
		// The boing sound is timed to fire jumpTime after the jump starts, at the same offset
		// passed to the position tween.
		this._tweener.timer(jumpTime, 0f).onComplete(new WMTweenDef.TweenCompleteDelegate(this._playJumpSound));
	}

	private void _performEnterC()
	{
		this._setStateCorn(CornCharacter.STATE_CORN.ENTER_C);
	}

	public override void enterAndHaveParty(Vector3 from, Vector3 to)
	{
		base.enterAndHaveParty(from, to);
		// Dance is set after the base call, so it replaces whatever animation the base entry set.
		this._setStateCorn(CornCharacter.STATE_CORN.DANCE);
	}

	protected override void _onEventRequestQueue(WMEvent wmEvent)
	{
		CHARACTER character = wmEvent.data.getValue<CHARACTER>("character");
		QUEUE_EVENT_ID eventId = wmEvent.data.getValue<QUEUE_EVENT_ID>("queueEventId");
		if (character == CHARACTER.CORN)
		{
			switch (eventId)
			{
			case QUEUE_EVENT_ID.INTRO_EXCITED:
				// The excited jumps are queued after a 0.2 s timer, so their targets use the
				// position at that moment rather than at the request.
				this._primeExcitedJumps();
				break;
			case QUEUE_EVENT_ID.INTRO_LEAVE:
				this._queueIntroLeaveJumps();
				break;
			}
		}
	}

	public void startIntroSequence()
	{
		// The character stays hidden until an APPEAR or ENTER_C state sets visible again.
		this.visible = false;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.HIDE);
	}

	/// <summary>
	/// Five hops up and to the left, each computed from the previous target. Example from (0, 0,
	/// 0): (-50, 35, -0.1), (-100, 70, -0.2), (-150, 105, -0.3), (-200, 140, -0.4), then a shorter
	/// hop to (-240, 175, -0.5). Idle follows.
	/// </summary>
	private void _queueIntroJumps()
	{
		float x = this.pos.x;
		float y = this.pos.y;
		float z = this.pos.z;
		x -= 50f;
		y += 35f;
		// Decreasing z by 0.1 each hop shifts the depth a little as the character rises.
		z -= 0.1f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x -= 50f;
		y += 35f;
		z -= 0.1f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x -= 50f;
		y += 35f;
		z -= 0.1f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x -= 50f;
		y += 35f;
		z -= 0.1f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x -= 40f;
		y += 35f;
		z -= 0.1f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.IDLE);
	}

	private void _primeExcitedJumps()
	{
		this._tweener.timer(0.2f, 0f).onComplete(this._queueExcitedJumps);
	}

	/// <summary>
	/// The offsets -15, +30, -30, +30, -15 sum to zero, so the fifth jump lands back on the
	/// starting x with y and z unchanged. Example from x = 100: 85, 115, 85, 115, 100.
	/// </summary>
	private void _queueExcitedJumps()
	{
		float x = this.pos.x;
		float y = this.pos.y;
		float z = this.pos.z;
		x -= 15f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x += 30f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x -= 30f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x += 30f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		x -= 15f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP, x, y, z);
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.IDLE);
	}

	/// <summary>
	/// Seven JUMP_LEFT hops of 100 each: from x = 0 the character ends at -700, with y and z
	/// unchanged. No idle is queued afterwards.
	/// </summary>
	private void _queueIntroLeaveJumps()
	{
		float x = this.pos.x;
		float y = this.pos.y;
		float z = this.pos.z;
		x -= 100f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT, x, y, z);
		x -= 100f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT, x, y, z);
		x -= 100f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT, x, y, z);
		x -= 100f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT, x, y, z);
		x -= 100f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT, x, y, z);
		x -= 100f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT, x, y, z);
		x -= 100f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.JUMP_LEFT, x, y, z);
	}

	public void startGameGuessCSequence()
	{
		this._queueGameGuessC();
	}

	private void _queueGameGuessC()
	{
		this.visible = true;
		this.scale = 1f;
		// The position is set directly, not tweened, before the letter-C animation is queued.
		this.pos.x = -135f;
		this.pos.y = 190f;
		this._activityQueue.queueActivity(CornCharacter.CORN_ACTIVITY.ENTER_C);
	}

	private enum STATE_CORN
	{
		NONE,
		IDLE,
		APPEAR,
		JUMP,
		HOORAY,
		POKE,
		ENTER_C,
		DANCE
	}

	public enum CORN_ACTIVITY
	{
		NONE,
		IDLE,
		APPEAR,
		JUMP,
		HOORAY,
		JUMP_LEFT,
		HIDE,
		ENTER_C
	}
}
