/*
 * Runs a clickable corn character on the splash screen, built on the same asset as the corn
 * character, with its own activity queue. Queued activities reach _startActivity through the
 * queue's start event; animation completions finish them and keep the loop going. Idle plays as a
 * one-shot that is restarted by hand until eight completions are counted, then a random jump or
 * hooray is queued, followed by idle again. A click while idle cuts straight to hooray, and press
 * and release scale the character down and back.
 */
using System.Collections.Generic;

public class CornCharacterSplash : Character
{
	private CornCharacterSplash.STATE_CORN _stateCorn;

	private ActivityQueue<CornCharacterSplash.CORN_SPLASH_ACTIVITY> _activityQueue;

	/// <summary>
	/// Counts idle completions since the last random animation; it is reset to 0 when the count
	/// reaches 8.
	/// </summary>
	private int _idleLoopCount;

	protected override float _customHitWidth
	{
		get
		{
			return 200f;
		}
	}

	protected override float _customHitHeight
	{
		get
		{
			return 400f;
		}
	}

	protected override float _customHitOffsetX
	{
		get
		{
			return 15f;
		}
	}

	protected override float _customHitOffsetY
	{
		get
		{
			return -150f;
		}
	}

	protected override VO_QUEUE_ID _queueId
	{
		get
		{
			return VO_QUEUE_ID.DEFAULT;
		}
	}

	public CornCharacterSplash(WMTweener tweener, string id = "CornCharacterSplash", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(tweener, ASSET.CornCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
	{
		this._layerMask = 5;
		this._activityQueue = new ActivityQueue<CornCharacterSplash.CORN_SPLASH_ACTIVITY>();
		this._activityQueue.eventActivityStart += new ActivityQueue<CornCharacterSplash.CORN_SPLASH_ACTIVITY>.ActivityEvent(this._startActivity);
		this._idleLoopCount = 0;
		this._stateCorn = CornCharacterSplash.STATE_CORN.NONE;
		// The shadow is shown from construction, and no animation is set until an activity starts.
		this._showShadow();
	}

	public override void dispose()
	{
		this._tweener.stop(this.pos);
		// Both the position tween and the press or release scale tween are stopped, because each
		// targets a different object.
		this._tweener.stop(this);
		this._activityQueue.eventActivityStart -= new ActivityQueue<CornCharacterSplash.CORN_SPLASH_ACTIVITY>.ActivityEvent(this._startActivity);
		this._activityQueue.dispose();
		base.dispose();
		this._activityQueue = null;
	}

	private void _setStateCorn(CornCharacterSplash.STATE_CORN state)
	{
		this._stateCorn = state;
		switch (this._stateCorn)
		{
		case CornCharacterSplash.STATE_CORN.HOP:
			this.setAnimation(0, SPINE_ANIM.CornCharacter_hop_left, 1f, false, true);
			break;
		case CornCharacterSplash.STATE_CORN.IDLE:
			// Idle is not looping here, so that each completion can be counted in
			// _handleAnimationComplete.
			this.setAnimation(0, SPINE_ANIM.CornCharacter_idle, 1f, false, true);
			break;
		case CornCharacterSplash.STATE_CORN.JUMP:
			this.setAnimation(0, SPINE_ANIM.CornCharacter_jump, 1f, false, true);
			break;
		case CornCharacterSplash.STATE_CORN.HOORAY:
			this.setAnimation(0, SPINE_ANIM.CornCharacter_hooray, 1f, false, true);
			break;
		}
	}

	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		string name = state.GetCurrent(trackIndex).animation.Name;
		ConstantsEvent.animationComplete(CHARACTER.CORN, name);
		switch (name)
		{
		case "hop_left":
			this._activityQueue.finishActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOP);
			break;
		case "idle":
			this._idleLoopCount++;
			// Example: the eighth idle completion finishes the IDLE activity and queues JUMP or
			// HOORAY and then IDLE. The first seven completions just replay idle, without
			// finishing the activity.
			if (this._idleLoopCount >= 8)
			{
				this._idleLoopCount = 0;
				this._activityQueue.finishActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.IDLE);
				this._queueRandomAnimation();
			}
			else
			{
				this._setStateCorn(CornCharacterSplash.STATE_CORN.IDLE);
			}
			break;
		case "jump":
			this._activityQueue.finishActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.JUMP);
			break;
		case "hooray":
			this._activityQueue.finishActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOORAY);
			// A hooray started by a click isn't a queued activity; if nothing is queued
			// afterwards, IDLE is queued so the loop resumes.
			if (this._activityQueue.currentActivity == null)
			{
				this._activityQueue.queueActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.IDLE);
			}
			break;
		}
	}

	private void _startActivity(ActivityQueue<CornCharacterSplash.CORN_SPLASH_ACTIVITY>.Activity activity)
	{
		CornCharacterSplash.CORN_SPLASH_ACTIVITY id = activity.id;
		if (id != CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOP)
		{
			if (id != CornCharacterSplash.CORN_SPLASH_ACTIVITY.IDLE)
			{
				if (id != CornCharacterSplash.CORN_SPLASH_ACTIVITY.JUMP)
				{
					if (id == CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOORAY)
					{
						this._setStateCorn(CornCharacterSplash.STATE_CORN.HOORAY);
					}
				}
				else
				{
					this._setStateCorn(CornCharacterSplash.STATE_CORN.JUMP);
				}
			}
			else
			{
				this._setStateCorn(CornCharacterSplash.STATE_CORN.IDLE);
			}
		}
		else
		{
			// HOP activities are queued with a target, so this cast supplies the hop's x, y and z.
			ActivityQueue<CornCharacterSplash.CORN_SPLASH_ACTIVITY>.ActivityFloat3 activityFloat = activity as ActivityQueue<CornCharacterSplash.CORN_SPLASH_ACTIVITY>.ActivityFloat3;
			this._performJump(activityFloat.x, activityFloat.y, activityFloat.z);
		}
	}

	private void _performJump(float x, float y, float z)
	{
		this._setStateCorn(CornCharacterSplash.STATE_CORN.HOP);
		this._doJumpTween(x, y, z);
	}

	/// <summary>
	/// At timeScale 1 the position tween spans 0.667 - 0.3 = 0.367, with 0.3 passed as its seventh
	/// argument. Unlike CornCharacter, no sound timer is set.
	/// </summary>
	private void _doJumpTween(float x, float y, float z)
	{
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
	}

	/// <summary>
	/// Three hops left from the current position, each offset from the previous target: from x = 0
	/// the targets are -80, -160 and -235. Idle follows and starts the idle-count loop.
	/// </summary>
	public void queueIntro()
	{
		float x = this.pos.x;
		float y = this.pos.y;
		float z = this.pos.z;
		x -= 80f;
		this._activityQueue.queueActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOP, x, y, z);
		x -= 80f;
		this._activityQueue.queueActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOP, x, y, z);
		x -= 75f;
		this._activityQueue.queueActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOP, x, y, z);
		this._activityQueue.queueActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.IDLE);
	}

	private void _queueRandomAnimation()
	{
		// Picks JUMP or HOORAY through the shared random source; IDLE is always queued after it,
		// so the loop never stops.
		this._activityQueue.queueActivity(SoltaRa.instance.random.getRandomObject<CornCharacterSplash.CORN_SPLASH_ACTIVITY>(new CornCharacterSplash.CORN_SPLASH_ACTIVITY[]
		{
			CornCharacterSplash.CORN_SPLASH_ACTIVITY.JUMP,
			CornCharacterSplash.CORN_SPLASH_ACTIVITY.HOORAY
		}));
		this._activityQueue.queueActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.IDLE);
	}

	protected override void _click()
	{
		// Clicks in any state other than IDLE don't start hooray, but they still reach the base
		// click handling.
		if (this._stateCorn == CornCharacterSplash.STATE_CORN.IDLE)
		{
			this._activityQueue.finishActivity(CornCharacterSplash.CORN_SPLASH_ACTIVITY.IDLE);
			this._setStateCorn(CornCharacterSplash.STATE_CORN.HOORAY);
		}
		base._click();
	}

	protected override void _renderDown()
	{
		// The press tween shrinks the character to 0.95 over 0.15 s with alpha held at 1;
		// _renderReturnUp tweens the scale back to 1.
		this._tweener.tween(this, 0.15f, new Dictionary<string, float>
		{
			{
				"scale",
				0.95f
			},
			{
				"alpha",
				1f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}

	protected override void _renderReturnUp()
	{
		this._tweener.tween(this, 0.15f, new Dictionary<string, float>
		{
			{
				"scale",
				1f
			},
			{
				"alpha",
				1f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
		this._renderUp();
	}

	private enum STATE_CORN
	{
		NONE,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	}

	public enum CORN_SPLASH_ACTIVITY
	{
		NONE,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	}
}
