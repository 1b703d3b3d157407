public class ScriptGamesGuessStart : ScriptGamesGuess
{
	/// <summary>
	/// Creates a new instance of <c>ScriptGamesGuessStart</c>.
	/// </summary>
	/// <param name="pWorld">
	/// World instance for the script.
	/// </param>
	/// <returns>
	/// <c>void</c>
	/// </returns>
	public ScriptGamesGuessStart(WorldGamesGuess pWorld) : base(pWorld) {}
	//===================================================
	//	Script State
	//===================================================
	protected override void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		//Handle the script state
		switch(_state)
		{
		case _SCRIPT_STATE.NONE:
			//World hardware state
			_world.setStateHardware(STATE_HARDWARE.NONE);
			break;
		}
	}
}
