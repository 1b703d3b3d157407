using UnityEngine;

public class ScriptGamesGuessTomato : ScriptGamesGuess
{
	/// <summary>
	/// Creates a new instance of <c>ScriptGamesGuessTomato</c>.
	/// </summary>
	/// <param name="pWorld">
	/// World instance for the script.
	/// </param>
	/// <returns>
	/// <c>void</c>
	/// </returns>
	public ScriptGamesGuessTomato(WorldGamesGuess pWorld) : base(pWorld) {}
	//===================================================
	//	Script Step Item
	//===================================================
	protected override void _handleScriptStepItem(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pValue = 0)
	{
		resetInputTimer();
		switch(pEvent)
		{
		case TOY_EVENT.DETACHED:
			//TOY ITEM DETACHED
			return;
		}
		switch(_state)
		{
		case _SCRIPT_STATE.ACCEPT_GUESSES:
			switch(pSender)
			{
			case TOY_SENDER.CUTTING_BOARD:
				//Cutting board item changed detection
				switch(pEvent)
				{
				case TOY_EVENT.ATTACHED:
					switch (_currentClue)
					{
					case WorldGamesGuess.FOOD_CLUE.TOMATO_SEED:
						switch(pItem)
						{
						case TOY_ITEM.TOMATO:
						case TOY_ITEM.APPLE:
							_guessedToy = pItem;
							_setScriptState(_SCRIPT_STATE.CORRECT);
							break;
						default:
							_setScriptState(_SCRIPT_STATE.INCORRECT);
							break;
						}
						break;
					default:
						switch(pItem)
						{
						case TOY_ITEM.TOMATO:
							_guessedToy = pItem;
							_setScriptState(_SCRIPT_STATE.CORRECT);
							break;
						default:
							_setScriptState(_SCRIPT_STATE.INCORRECT);
							break;
						}
						break;
					}
					break;
				}
				break;
			}
			break;
		}
	}
}
