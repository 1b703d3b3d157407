/// <summary>
/// Free-play script for the spatula on the cutting board that marks itself complete in its
/// constructor. Its single state IDLE, voice callback, update override and animation handler take
/// no action beyond the base update call.
/// </summary>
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
		if (this._state == ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE.IDLE)
		{
		}
	}

	private void _onVOComplete(params object[] pParams)
	{
	}

	protected override void _update(float dt)
	{
		base._update(dt);
		if (this._state != ScriptFreePlayCuttingBoardSpatula._SCRIPT_STATE.IDLE)
		{
		}
	}

	protected override void _handleAnimationComplete(CHARACTER pCharacter, string pAnimation)
	{
	}
}
