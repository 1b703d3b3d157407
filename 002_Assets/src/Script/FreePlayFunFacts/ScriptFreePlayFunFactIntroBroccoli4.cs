/*
 * Shows a broccoli turning from gray to color. After a 0.5 second pause, a gray broccoli bounces
 * in with a voice line; 1 second later it changes color. Three seconds after that, the script
 * marks itself complete through _setScriptComplete rather than _onFinish, about 4.5 seconds in
 * all.
 */
using UnityEngine;

public class ScriptFreePlayFunFactIntroBroccoli4:ScriptFreePlayFunFactIntroFoodBase 
{
	
	private enum SCRIPT_STATE
	{
		INIT,
		ENTER_GRAY,
		CHANGE_COLOR
	}	
	
	private SCRIPT_STATE _state;
	
	private float _timer;
	
	public ScriptFreePlayFunFactIntroBroccoli4(WorldMode pWorld):base(pWorld)
	{
		if(isComplete)
		{
			return;
		}

		// INIT and its timer are set directly here instead of through _setScriptState, which has
		// no INIT case; the first timeout moves to ENTER_GRAY.
		_state = SCRIPT_STATE.INIT;
		
		_timer = 0.5f;	
		
		removeAllFoodsFling(_hardware);

		_setScriptQueueEvents ();
	}


	protected override SCRIPT _cbResolutionScript{get{return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_BRANCH;}}
	protected override SCRIPT _stoveResolutionScript{get{return SCRIPT.NONE;}}

	//-- Flow Control --//
	private void _setScriptState(SCRIPT_STATE pState)
	{
		if(pState == _state)
		{
			return;
		}
		
		_state = pState;
		
		switch(_state)
		{
		case SCRIPT_STATE.ENTER_GRAY:

			_hardware.requestBroccoli().enterBounceScale(0, 0, -0.1f, 1f);

			_hardware.requestBroccoli().performGrayIdle();

			_timer = 1f;
			// The clip goes through ConstantsLocalization.playSound, not through the VOManager
			// queue that _stopVO stops.
			ConstantsLocalization.playSound(SOUND.VO_115, 1, 1, true, false);	

			break;
		case SCRIPT_STATE.CHANGE_COLOR:

			_hardware.requestBroccoli().performGrayToColor();

			_timer = 3f;

			break;

		}
		
	}
	//-- Update --//
	protected override void _update(float dt)
	{
		if(_timer > 0)
		{
			_timer -= dt;
			if(_timer <= 0)
			{
				switch(_state)
				{
				case SCRIPT_STATE.INIT:
					_setScriptState(SCRIPT_STATE.ENTER_GRAY);
					break;
				case SCRIPT_STATE.ENTER_GRAY:
					_setScriptState(SCRIPT_STATE.CHANGE_COLOR);
					break;
				case SCRIPT_STATE.CHANGE_COLOR:					
					_setScriptComplete();
					break;
				}
			}
		}
	}

	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	

	
}
