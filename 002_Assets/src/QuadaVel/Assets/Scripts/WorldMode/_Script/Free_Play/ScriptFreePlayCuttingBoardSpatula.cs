public class ScriptFreePlayCuttingBoardSpatula : Script
{
	private enum _SCRIPT_STATE
	{
		IDLE
	}

	private ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE _state;

	public ScriptFreePlayCuttingBoardSpatula(WorldMode pWorld) : base(pWorld)
	{
		this._setScriptComplete();
	}

	private void _setScriptState(ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE pState)
	{
		this._state = pState;
		ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE state = this._state;
		if (state == ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE.IDLE)
		{
		}
	}

	private void _onVOComplete(params object[] pParams)
	{
	}

	protected override void _update(float dt)
	{
		base._update(dt);
		ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE state = this._state;
		if (state != ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE.IDLE)
		{
		}
	}

	protected override void _handleAnimationComplete(CHARACTER pCharacter, string pAnimation)
	{
	}
}
