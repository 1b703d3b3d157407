/*
 * Judges guesses for the cheese round: only an ATTACHED event from the cutting board during
 * ACCEPT_GUESSES is scored, and the toys accepted depend on the current clue.
 */
using UnityEngine;

public class ScriptGamesGuessCheese : ScriptGamesGuess
{
	public ScriptGamesGuessCheese(WorldGamesGuess pWorld)
		: base(pWorld)
	{
	}

	protected override void _handleScriptStepItem(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pValue)
	{
		// Every item event restarts the 20 s wait before any check, even DETACHED or one outside
		// ACCEPT_GUESSES.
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
		switch (_currentClue)
		{
			default:
				switch (pItem)
				{
					default:
						_setScriptState(_SCRIPT_STATE.INCORRECT);
						break;
					case TOY_ITEM.CHEESE:
						_guessedToy = pItem;
						_setScriptState(_SCRIPT_STATE.CORRECT);
						break;
				}
				break;
			// The CHEESE_MILK clue also accepts pizza; every other clue accepts only cheese, and
			// any other toy is INCORRECT.
			case WorldGamesGuess.FOOD_CLUE.CHEESE_MILK:
				switch (pItem)
				{
					default:
						_setScriptState(_SCRIPT_STATE.INCORRECT);
						break;
					case TOY_ITEM.CHEESE:
					case TOY_ITEM.PIZZA:
						_guessedToy = pItem;
						_setScriptState(_SCRIPT_STATE.CORRECT);
						break;
				}
				break;
		}
	}
}
