/*
 * Plays the oven-door close sequence in free play as a timed state machine: the view moves to the
 * oven, the door closes with a randomly chosen voice line and matching sound effect, then the view
 * returns to the kitchen, where an aroma effect drifts away while the carrot character swoons.
 * Transitions come from three sources: countdowns in _update, the voice clip's completion callback
 * and the carrot's animation-complete event. The final state hides the aroma, sends the carrot
 * off, logs an analytics event, completes the script and resets the kitchen.
 */
using System.Collections.Generic;

public class ScriptFreePlayOvenClose : Script
{
    /// <summary>
    /// States run in declaration order; OUT moves straight on to KITCHEN_CARROT_IN within the same
    /// call.
    /// </summary>
    private enum _SCRIPT_STATE
	{
		IN,
		CLOSE,
		VO_DONE,
		OUT,
		KITCHEN_CARROT_IN,
		KTICHEN_CARROT_SWOON,
		WAIT_END,
		END
	}

	private ScriptFreePlayOvenClose._SCRIPT_STATE _state;
	/// <summary>
	/// Seconds left in the current timed state; only IN, VO_DONE, KITCHEN_CARROT_IN and WAIT_END
	/// set it and count it down.
	/// </summary>
	private float _timer;
	/// <summary>
	/// Aroma effect created hidden in the constructor, shown and animated in KITCHEN_CARROT_IN and
	/// faded by a tween during the swoon.
	/// </summary>
	private AnimatedElement _aroma;

    public ScriptFreePlayOvenClose(WorldMode pWorld) : base(pWorld)
    {
        // A script that is already complete once the base constructor returns builds nothing and
        // enters no state.
        if (this.isComplete)
        {
            return;
        }
        this._aroma = this._world.addElement<AnimatedElement>(new AnimatedElement(ASSET.Aroma, string.Empty, 150f, 130f, -5.1f, 0f, 0f, 340f, 0.5f, 0f, 0f, 0f));
        this._aroma.visible = false;
        this._aroma.render();
        this._setScriptQueueEvents();
        // Entering IN from the constructor starts the walk to the oven and its one-second
        // countdown at once.
        this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.IN);
    }

	public override void dispose()
	{
		// The animation is stopped while the element is still referenced and before base disposal;
		// the field is cleared only afterwards.
		this._aroma.stopAnimation();
		base.dispose();
		this._aroma = null;
	}

	private void _setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE pState)
	{
		this._state = pState;
		switch (this._state)
		{
		case ScriptFreePlayOvenClose._SCRIPT_STATE.IN:
			// The hardware state is switched only when it is not already KITCHEN.
			if (WorldMode.currentHardwareState != STATE_HARDWARE.KITCHEN)
			{
				this._world.setStateHardware(STATE_HARDWARE.KITCHEN);
			}
			this._world.goToOven();
			this._timer = 1f;
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.CLOSE:
			this._world.ovenClose();
			{
				// Each of the three voice lines is paired with its own sound effect; the default
				// branch maps any other value to A_boing.
				SOUND randomObject = SoltaRa.instance.random.getRandomObject<SOUND>(new SOUND[]
				{
					SOUND.VO_019,
					SOUND.VO_020,
					SOUND.VO_021
				});
				SOUND sound;
				switch (randomObject)
				{
				case SOUND.VO_019:
					sound = SOUND.A_boing;
					break;
				case SOUND.VO_020:
					sound = SOUND.A_fry_low;
					break;
				case SOUND.VO_021:
					sound = SOUND.A_gliss_up;
					break;
				default:
					sound = SOUND.A_boing;
					break;
				}
				ConstantsLocalization.playSound(sound, 1f, 1f, true, false);
				// The clip's completion callback, not a timer, moves on to VO_DONE, so the state
				// stays at CLOSE for as long as the clip lasts.
				VOManager.instance.queueClip(randomObject, VO_QUEUE_ID.DEFAULT, 1f, new WMSoundClip.SoundOverDelegate(this._onVoSoundComplete));
				break;
			}

		case ScriptFreePlayOvenClose._SCRIPT_STATE.VO_DONE:
			this._timer = 0.3f;
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.OUT:
			this._world.returnFromOven();
			// Here KITCHEN is set without the check used in IN.
			this._world.setStateHardware(STATE_HARDWARE.KITCHEN);
			this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.KITCHEN_CARROT_IN);
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.KITCHEN_CARROT_IN:
			this._aroma.visible = true;
			this._aroma.animate(ANIM.Aroma_aroma);
			ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_idle, true);
			this._timer = 0.3f;
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.KTICHEN_CARROT_SWOON:
			ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_swoon, false);
			// Over one second the aroma fades to alpha 0 while x drops by 20 and y by 15 from
			// their current values, e.g. from (150, 130) to (130, 115) if it has not moved since
			// creation.
			this._world.getTweener().tween(this._aroma, 1f, new WMDictionary<string, float>
			{
				{
					"alpha",
					0f
				},
				{
					"x",
					this._aroma.x - 20f
				},
				{
					"y",
					this._aroma.y - 15f
				}
			}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.WAIT_END:
			this._timer = 0.2f;
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.END:
			this._aroma.stopAnimation();
			this._aroma.visible = false;
			ConstantsEvent.characterLeave(CHARACTER.CARROT);
			ConstantsApp.requestAnalytics().LogEvent("Free Play", new Dictionary<string, string>
			{
				{
					"Oven Door",
					"CLOSE"
				}
			});
			this._setScriptComplete();
			this._world.resetDefaultKitchenState();
			break;
		}
	}

	private void _onVoSoundComplete(params object[] pParams)
	{
		this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.VO_DONE);
	}

	/// <summary>
	/// Timed states count down by dt and move on only once the timer is strictly below zero: the
	/// 1-second IN timer at dt 0.016 moves on in the 63rd frame, at -0.008. CLOSE and
	/// KTICHEN_CARROT_SWOON wait for callbacks instead.
	/// </summary>
	protected override void _update(float dt)
	{
		base._update(dt);
		switch (this._state)
		{
		case ScriptFreePlayOvenClose._SCRIPT_STATE.IN:
			this._timer -= dt;
			if (this._timer < 0f)
			{
				this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.CLOSE);
			}
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.VO_DONE:
			this._timer -= dt;
			if (this._timer < 0f)
			{
				this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.OUT);
			}
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.KITCHEN_CARROT_IN:
			this._timer -= dt;
			if (this._timer < 0f)
			{
				this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.KTICHEN_CARROT_SWOON);
			}
			break;
		case ScriptFreePlayOvenClose._SCRIPT_STATE.WAIT_END:
			this._timer -= dt;
			if (this._timer < 0f)
			{
				this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.END);
			}
			break;
		}
	}

	protected override void _handleSenderLeaveComplete(TOY_SENDER pSender)
	{
        if (pSender != TOY_SENDER.OVEN_DOOR)
		{
		}
	}

	protected override void _handleAnimationComplete(CHARACTER pCharacter, string pAnimation)
	{
		// Only the carrot's animation ending during the swoon advances the sequence; animation
		// completions in any other state or from other characters are ignored.
		if (this._state == ScriptFreePlayOvenClose._SCRIPT_STATE.KTICHEN_CARROT_SWOON)
		{
			if (pCharacter == CHARACTER.CARROT)
			{
				this._setScriptState(ScriptFreePlayOvenClose._SCRIPT_STATE.WAIT_END);
			}
		}
	}
}
