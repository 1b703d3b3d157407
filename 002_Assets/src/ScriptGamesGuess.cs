/*
 * Runs a guessing round. Entering NONE clears the hardware state and falls through START and CLUE,
 * where the world gives a clue, into ACCEPT_GUESSES, all inside the constructor. Subclasses judge
 * toy events and move to CORRECT or INCORRECT. Either result hides the skip control, stops the
 * input timer and hands the result to the world. While tracking, 20 s without a reset replays a
 * prompt and the clue voice.
 */
using UnityEngine;

public class ScriptGamesGuess : Script
{
	protected enum _SCRIPT_STATE
	{
		NONE,
		START,
		CLUE,
		ACCEPT_GUESSES,
		CORRECT,
		INCORRECT
	}

	private const float _INPUT_TIME = 20f;

	protected _SCRIPT_STATE _state;

	protected TOY_ITEM _guessedToy;

	protected WorldGamesGuess.FOOD_CLUE _currentClue;

	protected float _lastInputTimer;

	private bool _isTrackingInput;

	public ScriptGamesGuess(WorldGamesGuess pWorld)
		: base(pWorld)
	{
		_setScriptState(_SCRIPT_STATE.NONE);
		_guessedToy = TOY_ITEM.NONE;
		// This runs after the NONE cascade has already started the timer, so both leave it at 20 s
		// with tracking on.
		_lastInputTimer = _INPUT_TIME;
		_isTrackingInput = true;
	}

	public void setScriptClue()
	{
		_setScriptState(_SCRIPT_STATE.CLUE);
	}

	public void setSameScriptClue()
	{
		_setScriptState(_SCRIPT_STATE.ACCEPT_GUESSES);
	}

	/// <summary>
	/// A repeated state is not skipped, so setSameScriptClue restarts the 20 s wait on the existing
	/// clue, while setScriptClue asks the world for a new clue.
	/// </summary>
	protected virtual void _setScriptState(_SCRIPT_STATE pState)
	{
		Debug.Log("Setting guess script state: " + pState);
		_state = pState;
		switch (_state)
		{
			case _SCRIPT_STATE.NONE:
				_world.setStateHardware(STATE_HARDWARE.NONE);
				_setScriptState(_SCRIPT_STATE.START);
				break;
			case _SCRIPT_STATE.START:
				_setScriptState(_SCRIPT_STATE.CLUE);
				break;
			case _SCRIPT_STATE.CLUE:
				ConstantsEvent.fireEvent(EVENT.SHOW_SKIP);
				_currentClue = (_world as WorldGamesGuess).giveClue();
				_setScriptState(_SCRIPT_STATE.ACCEPT_GUESSES);
				break;
			case _SCRIPT_STATE.ACCEPT_GUESSES:
				startInputTimer();
				break;
			case _SCRIPT_STATE.CORRECT:
				ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);
				stopInputTimer();
				ConstantsLocalization.playSound(SOUND.A_correct, 0.5f, 1f, true, false);
				(_world as WorldGamesGuess).handleCorrectAnswer(_guessedToy);
				break;
			case _SCRIPT_STATE.INCORRECT:
				ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);
				stopInputTimer();
				(_world as WorldGamesGuess).handleIncorrectAnswer();
				break;
		}
	}

	protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value)
	{
	}

	protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
	}

	protected override void _update(float dt)
	{
		if (_isTrackingInput && _lastInputTimer > 0f)
		{
			_lastInputTimer -= dt;
			if (_lastInputTimer <= 0f)
			{
				_handleLackOfInput();
			}
		}
	}

	protected void startInputTimer()
	{
		_isTrackingInput = true;
		_lastInputTimer = _INPUT_TIME;
	}

	protected void stopInputTimer()
	{
		_isTrackingInput = false;
	}

	protected void resetInputTimer()
	{
		_lastInputTimer = _INPUT_TIME;
	}

	private void _handleLackOfInput()
	{
		// The timer is reset afterwards, so with no input the prompt and clue voice repeat every
		// 20 s until CORRECT or INCORRECT stops tracking.
		VOManager.instance.queueClip(SOUND.VO_321, VO_QUEUE_ID.DEFAULT, 1f, null);
		(_world as WorldGamesGuess).giveClueVO();
		resetInputTimer();
	}
}
