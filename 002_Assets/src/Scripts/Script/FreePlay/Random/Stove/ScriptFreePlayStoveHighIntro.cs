/*
 * Brings the carrot in idling, plays its VO_015 animation after one second, then sends it away and
 * completes. _update only counts down the entry timer. _handleAnimationComplete moves from VO to
 * leaving when the finished animation is named "VO_015".
 */
using UnityEngine;

public class ScriptFreePlayStoveHighIntro : Script
{
	private enum _SCRIPT_STATE
	{
		CARROT_ENTER 		= 0,
		CARROT_VO 			= 1,
		CARROT_LEAVE 		= 2
	}
	private _SCRIPT_STATE 	_state;
	private float 			_timer;

	public ScriptFreePlayStoveHighIntro(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) return;

		_timer = 0;
		_setScriptQueueEvents();
		_setScriptState (_SCRIPT_STATE.CARROT_ENTER);
	}

	private void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		switch (_state)
		{
		case _SCRIPT_STATE.CARROT_ENTER:
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_idle, true );
			_timer = 1;
			break;

		case _SCRIPT_STATE.CARROT_VO:
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_VO_015, false );
			break;

		case _SCRIPT_STATE.CARROT_LEAVE:
			ConstantsEvent.characterLeave( CHARACTER.CARROT );
			// The script completes in the same call that requests the leave, so no update ever
			// runs in this state.
			_setScriptComplete ();
			break;
		}
	}
	
	override protected void _update( float pElapsedSeconds )
	{
		switch (_state)
		{
		case _SCRIPT_STATE.CARROT_ENTER:
			
			// The timer is set to 1 on entry, so the VO starts on the first update that pushes
			// total elapsed time past one second.
			if (_timer > 0)
			{
				_timer -= pElapsedSeconds;
				if (_timer <= 0)
				{
					_setScriptState( _SCRIPT_STATE.CARROT_VO );
				}
			}
			
			break;
		}
	}

	override protected void _handleAnimationComplete( CHARACTER pCharacter, string pAnimation )
	{
		switch( _state )
		{
		case _SCRIPT_STATE.CARROT_VO:
			
			if (pAnimation == "VO_015")
			{
				_setScriptState( _SCRIPT_STATE.CARROT_LEAVE );
			}
			
			break;
		}
	}
}
