/*
 * Plays the oven-door open sequence in free play: the hardware state is set to KITCHEN and the
 * view moves to the oven, the door opens after a short wait with a random voice line and sound
 * effect, and the script completes after logging an analytics event. Timers in _update and the
 * voice clip's completion callback drive the states in order.
 */
using System.Collections.Generic;

public class ScriptFreePlayOvenOpen : Script
{
    private enum _SCRIPT_STATE
	{
		IN,
		OPEN,
		VO_DONE,
		OUT
	}

	private ScriptFreePlayOvenOpen._SCRIPT_STATE _state;
	private float _timer;

	public ScriptFreePlayOvenOpen(WorldMode pWorld) : base(pWorld)
	{
		if (this.isComplete)
		{
			return;
		}
		this._setScriptQueueEvents();
		this._setScriptState(ScriptFreePlayOvenOpen._SCRIPT_STATE.IN);
	}

	private void _setScriptState(ScriptFreePlayOvenOpen._SCRIPT_STATE pState)
	{
		this._state = pState;
		switch (this._state)
		{
		case ScriptFreePlayOvenOpen._SCRIPT_STATE.IN:
			this._world.setStateHardware(STATE_HARDWARE.KITCHEN);
			this._world.goToOven();
			// The door opens 0.85 seconds later, sooner than the one-second wait of the close
			// sequence.
			this._timer = 0.85f;
			break;
		case ScriptFreePlayOvenOpen._SCRIPT_STATE.OPEN:
			this._world.ovenOpen();
			{
				SOUND randomObject = SoltaRa.instance.random.getRandomObject<SOUND>(new SOUND[]
				{
					SOUND.VO_016,
					SOUND.VO_017,
					SOUND.VO_018
				});
				SOUND sound;
				// VO_016 gets A_pop; VO_017 and VO_018 both get A_gliss_up.
				if (randomObject != SOUND.VO_016)
				{
					sound = SOUND.A_gliss_up;
				}
				else
				{
					sound = SOUND.A_pop;
				}
				ConstantsLocalization.playSound(sound, 1f, 1f, true, false);
				// Completion of this clip, not a timer, moves the script on to VO_DONE.
				VOManager.instance.queueClip(randomObject, VO_QUEUE_ID.DEFAULT, 1f, new WMSoundClip.SoundOverDelegate(this._onVoSoundComplete));
				break;
			}

		case ScriptFreePlayOvenOpen._SCRIPT_STATE.VO_DONE:
			this._timer = 0.3f;
			break;
		// Unlike the close sequence, nothing returns the view from the oven here; only the
		// analytics log and completion happen.
		case ScriptFreePlayOvenOpen._SCRIPT_STATE.OUT:
			ConstantsApp.requestAnalytics().LogEvent("Free Play", new Dictionary<string, string>
			{
				{
					"Oven Door",
					"OPEN"
				}
			});
			this._setScriptComplete();
			break;
		}
	}

	private void _onVoSoundComplete(params object[] pParams)
	{
		this._setScriptState(ScriptFreePlayOvenOpen._SCRIPT_STATE.VO_DONE);
	}

	protected override void _update(float dt)
	{
		base._update(dt);
		switch (this._state)
		{
		case ScriptFreePlayOvenOpen._SCRIPT_STATE.IN:
			this._timer -= dt;
			if (this._timer < 0f)
			{
				this._setScriptState(ScriptFreePlayOvenOpen._SCRIPT_STATE.OPEN);
			}
			break;
		case ScriptFreePlayOvenOpen._SCRIPT_STATE.VO_DONE:
			this._timer -= dt;
			if (this._timer < 0f)
			{
				this._setScriptState(ScriptFreePlayOvenOpen._SCRIPT_STATE.OUT);
			}
			break;
		}
	}
}
