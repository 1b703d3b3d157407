using UnityEngine;

public class ScriptGamesGuessPizza : ScriptGamesGuess
{
	/// <summary>
	/// Creates a new instance of <c>ScriptGamesGuessPizza</c>.
	/// </summary>
	/// <param name="pWorld">
	/// World instance for the script.
	/// </param>
	/// <returns>
	/// <c>void</c>
	/// </returns>
	public ScriptGamesGuessPizza(WorldGamesGuess pWorld) : base(pWorld) {}
	//===================================================
	//	Script Step Item
	//===================================================
	protected override void _handleScriptStepItem(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pValue = 0)
	{
		resetInputTimer();
		//Extract the toy-event
		switch(pEvent)
		{
		case TOY_EVENT.DETACHED:
			//TOY ITEM DETACHED
			return;
		}
		//Handle the script state
		switch(_state)
		{
		case _SCRIPT_STATE.ACCEPT_GUESSES:
			//Extract the toy-sender
			switch(pSender)
			{
			case TOY_SENDER.CUTTING_BOARD:
				//Extract the toy-event
				switch(pEvent)
				{
				case TOY_EVENT.ATTACHED:
					//Cutting board item changed detection
					if(Application.systemLanguage == SystemLanguage.French)
					{
						switch(pItem)
						{
						case TOY_ITEM.APPLE:
						case TOY_ITEM.PIZZA:
							_guessedToy = pItem;
							_setScriptState(_SCRIPT_STATE.CORRECT);
							break;
						default:
							_setScriptState(_SCRIPT_STATE.INCORRECT);
							break;
						}
						return;
					}
					switch (pItem)
					{
					case TOY_ITEM.PIZZA:
					case TOY_ITEM.PIE:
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
	}
}
