/*
 * Judges guesses for the pie round with the same filters as the cheese round: only an ATTACHED
 * event from the cutting board during ACCEPT_GUESSES is scored.
 */
using UnityEngine;

public class ScriptGamesGuessPie : ScriptGamesGuess
{
	public ScriptGamesGuessPie(WorldGamesGuess pWorld)
		: base(pWorld)
	{
	}

	protected override void _handleScriptStepItem(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pValue)
	{
		// Every item event restarts the 20 s prompt wait before any filtering, including DETACHED.
		resetInputTimer();
		switch (pEvent)
		{
			case TOY_EVENT.DETACHED:
				return;
		}
		switch (_state)
		{
			default:
				return;
			case _SCRIPT_STATE.ACCEPT_GUESSES:
				break;
		}
		switch (pSender)
		{
			default:
				return;
			case TOY_SENDER.CUTTING_BOARD:
				break;
		}
		switch (pEvent)
		{
			default:
				return;
			case TOY_EVENT.ATTACHED:
				break;
		}
		// The accepted toys depend on the device language: French accepts tomato or pie, any other
		// language accepts pizza or pie, and anything else is INCORRECT.
		switch (Application.systemLanguage)
		{
			default:
				switch (pItem)
				{
					default:
						_setScriptState(_SCRIPT_STATE.INCORRECT);
						break;
					case TOY_ITEM.PIZZA:
					case TOY_ITEM.PIE:
						_guessedToy = pItem;
						_setScriptState(_SCRIPT_STATE.CORRECT);
						break;
				}
				break;
			case SystemLanguage.French:
				switch (pItem)
				{
					default:
						_setScriptState(_SCRIPT_STATE.INCORRECT);
						break;
					case TOY_ITEM.TOMATO:
					case TOY_ITEM.PIE:
						_guessedToy = pItem;
						_setScriptState(_SCRIPT_STATE.CORRECT);
						break;
				}
				break;
		}
	}
}
