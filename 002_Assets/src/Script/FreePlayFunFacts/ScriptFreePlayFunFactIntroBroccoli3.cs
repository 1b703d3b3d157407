/*
 * Shows a talking broccoli character. After a 0.5 second background fade, the character appears
 * with a voice clip and a stem twirl for 6 seconds, then walks off over 0.75 seconds, and the
 * script finishes. _setScriptState runs each state's entry code once, guarded against repeats, and
 * _update moves to the next state when _timer counts down to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroBroccoli3:ScriptFreePlayFunFactIntroFoodBase 
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		VO,
		LEAVE,
		FINISH
	}
	
	private SCRIPT_STATE _state;
	
	private BroccoliCharacter _broccoliCharacter;
	
	private float _timer;
	
	public ScriptFreePlayFunFactIntroBroccoli3(WorldMode pWorld):base(pWorld)
	{
		if(isComplete)
		{
			return;
		}
		
		// NONE lets the first _setScriptState(INIT) call get past the same-state guard.
		_state = SCRIPT_STATE.NONE;
		
		_broccoliCharacter = _world.addElement<BroccoliCharacter>(new BroccoliCharacter(_world.getTweener(), "BroccoliCharacter", 290, 210, -4.1f, 0, 0, 0, 0.65f, 0, 0, 0));
		
		// Kept hidden until the VO state makes it visible.
		_broccoliCharacter.visible = false;
		
		_broccoliCharacter.render();

		removeAllFoodsFling(_hardware);
		_hardware.requestBroccoli().enterBounceScale(0, 0, -0.1f, 1f);
		
		_setScriptQueueEvents ();

		_setScriptState(SCRIPT_STATE.INIT);
	}
	
	protected override SCRIPT _cbResolutionScript{get{return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_BRANCH;}}
	protected override SCRIPT _stoveResolutionScript{get{return SCRIPT.NONE;}}

	public override void dispose()
	{
		base.dispose();

		_broccoliCharacter.doDelete = true;
		_broccoliCharacter = null;
	}
	
	//-- States --//
	private void _setScriptState(SCRIPT_STATE pState)
	{
		if(_state == pState)
		{
			return;
		}
		
		_state = pState;
		
		switch(_state)
		{
		case SCRIPT_STATE.INIT:
			
			_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR);
			
			_timer = 0.5f;
			break;
		case SCRIPT_STATE.VO:
			VOManager.instance.queueClip(SOUND.VO_116, VO_QUEUE_ID.DEFAULT);

			_broccoliCharacter.visible = true;
			_broccoliCharacter.performStemTwirl();

			// The whole run lasts about 7.25 seconds: 0.5 + 6 + 0.75.
			_timer = 6;
			break;
		case SCRIPT_STATE.LEAVE:
			_broccoliCharacter.performLeave(Character.DEFAULT_OFF_POSITION);
			
			_timer = 0.75f;
			break;
		// FINISH sets no timer, so once _onFinish runs, _update has nothing left to count down.
		case SCRIPT_STATE.FINISH:
			_onFinish();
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
					_setScriptState(SCRIPT_STATE.VO);
					break;
				case SCRIPT_STATE.VO:
					_setScriptState(SCRIPT_STATE.LEAVE);
					break;
				case SCRIPT_STATE.LEAVE:
					_setScriptState(SCRIPT_STATE.FINISH);
					break;
				case SCRIPT_STATE.FINISH:
					break;
				}
			}
		}
	}
	
}
