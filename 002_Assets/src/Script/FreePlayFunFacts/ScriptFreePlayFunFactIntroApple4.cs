/*
 * Plays an apple-pie fun fact that leaves the current hardware for the kitchen oven and then comes
 * back. The constructor builds a hidden AppleFood pie, clears foods, sends the knife away and
 * records the current hardware state. _update then steps through _PIE_IN, _PIE_ANIM, _PIE_OUT,
 * _TO_OVEN, _OVEN, _TO_HARDWARE, _PIE_IDLE, _PIE_OUT_FINISHED and _ENTER, each started by
 * _setScriptState with its own timer, before calling _onFinish. The background fades to 0.75 alpha
 * for the pie, to 0 for the oven, back to 0.75 for the baked pie and to 0 at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroApple4:ScriptFreePlayFunFactIntroFoodBase 
{	
	private enum SCRIPT_STATE
	{
		_INIT,
		_PIE_IN,
		_PIE_ANIM,
		_PIE_OUT,
		_TO_OVEN,
		_OVEN,
		_TO_HARDWARE,
		_PIE_IDLE,
		_PIE_OUT_FINISHED,
		_ENTER
	}
	
	/// <summary>
	/// Extra pie element owned by this script: it is added to the world in the constructor and
	/// flagged for deletion in dispose.
	/// </summary>
	private AppleFood _applePie;
	
	private SCRIPT_STATE _state;
	/// <summary>
	/// Hardware state saved at construction; _TO_OVEN switches the world to KITCHEN, and _PIE_IDLE
	/// restores this value.
	/// </summary>
	private STATE_HARDWARE _stateHardware;
	
	private WMTweener _tweener;
	private Kitchen _kitchen;
	
	private float _timer;
	
	public ScriptFreePlayFunFactIntroApple4(WorldMode pWorld):base(pWorld)
	{	
		if(isComplete)
		{
			return;
		}
		
		// _INIT is only a starting value that differs from _PIE_IN, so the guarded call below runs
		// the _PIE_IN entry code; no case handles _INIT itself.
		_state = SCRIPT_STATE._INIT;
		
		_stateHardware = WorldMode.currentHardwareState;
		
		_tweener = _world.getTweener();
		_kitchen = _world.kitchen;

		_applePie = _world.addElement<AppleFood>(new AppleFood(_tweener,"Apple",50, 300, -2.1f, 0, 0, 0, 0.5f, 1f, 1f, 1f));

		// Kept hidden at creation; _PIE_IN is the first state to animate it.
		_applePie.visible = false;

		_timer = 0;	
		
		removeAllFoodsFling(_hardware);
		_hardware.requestKnife().leave();
		
		_setScriptQueueEvents ();
		
		_setScriptState(SCRIPT_STATE._PIE_IN);
	}

	protected override SCRIPT _cbResolutionScript{get{return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_BRANCH;}}
	protected override SCRIPT _stoveResolutionScript{get{return SCRIPT.NONE;}}


	public override void dispose()
	{
		base.dispose();

		_applePie.doDelete = true;
		_applePie = null;
		_tweener = null;
	}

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
		case SCRIPT_STATE._PIE_IN:


			_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR);

			_applePie.enterPieBounce();
			_applePie.slicePieIdle();

			VOManager.instance.queueClip(SOUND.VO_127, VO_QUEUE_ID.CHARACTER_CARROT);

			// The timers total about 11.7 seconds: 1 + 2.5 + 1 + 1.5 + 2 + 0.2 + 2.5 + 0.5 + 0.5.
			_timer = 1f;
			break;
		case SCRIPT_STATE._PIE_ANIM:
			_applePie.performSlicePie();
			_hardware.requestKnife().enter(130, -280 , 0);
			_hardware.requestKnife().sliceNoSetup(-0.1f);

			_timer = 2.5f;
			break;
		case SCRIPT_STATE._PIE_OUT:
			_applePie.leaveLiftOut();
			_timer = 1f;
			break;
		case SCRIPT_STATE._TO_OVEN:
			_hardware.requestKnife().leave();
			_world.getTweener().tween(_background, 0.25f, new Dictionary<string, float>() {{"alpha", 0f}}, true, EASE.LINEAR);

			// The world leaves the hardware view here, and _PIE_IDLE switches back using the state
			// saved in the constructor.
			_world.setStateHardware(STATE_HARDWARE.KITCHEN);
			_kitchen.goToOven(true);
			
			_timer = 1.5f;
			break;
		case SCRIPT_STATE._OVEN:
			_kitchen.performOpenOvenPie();
			
			_timer = 2;
			break;
		case SCRIPT_STATE._TO_HARDWARE:
			_kitchen.returnFromOven();
			
			_timer = 0.2f;
			break;
		case SCRIPT_STATE._PIE_IDLE:
			
			_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR);
			
			_world.setStateHardware(_stateHardware);
			_kitchen.setOvenToCurrentState();

			_hardware.requestPie().enterBounceScale(-20, -40, -0.1f, 1f);
			_hardware.requestPie().performSteam(2);

			_timer = 2.5f;
			break;
		case SCRIPT_STATE._PIE_OUT_FINISHED:
			
			// Flings off the baked pie and any other foods before the apple returns in _ENTER.
			removeAllFoodsFling(_hardware);
			
			_timer = 0.5f;	
			break;		
		case SCRIPT_STATE._ENTER:
			
			_world.getTweener().tween(_background, 0.25f, new Dictionary<string, float>() {{"alpha", 0f}}, true, EASE.LINEAR);

			// On a Stove no apple is brought back; only the background fades out.
			if(!(_hardware is Stove))
			{
				_hardware.requestApple().enterScaleUp(0, -25, -0.1f, 1.0f);
			}

		
			_timer = 0.5f;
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
				case SCRIPT_STATE._PIE_IN:
					_setScriptState(SCRIPT_STATE._PIE_ANIM);
					break;
				case SCRIPT_STATE._PIE_ANIM:
					_setScriptState(SCRIPT_STATE._PIE_OUT);
					break;
				case SCRIPT_STATE._PIE_OUT:
					_setScriptState(SCRIPT_STATE._TO_OVEN);
					break;
				case SCRIPT_STATE._TO_OVEN:
					_setScriptState(SCRIPT_STATE._OVEN);
					break;
				case SCRIPT_STATE._OVEN:
					_setScriptState(SCRIPT_STATE._TO_HARDWARE);
					break;
				case SCRIPT_STATE._TO_HARDWARE:
					_setScriptState(SCRIPT_STATE._PIE_IDLE);
					break;
				case SCRIPT_STATE._PIE_IDLE:
					_setScriptState(SCRIPT_STATE._PIE_OUT_FINISHED);
					break;
				case SCRIPT_STATE._PIE_OUT_FINISHED:
					_setScriptState(SCRIPT_STATE._ENTER);
					break;
				case SCRIPT_STATE._ENTER:
					_onFinish();
					break;
				}
			}
		}
	}

	protected override void _onFinish ()
	{
		// If the knife is the active utensil, it re-enters before the base finishes the script.
		if(_hardware.currentState.stateUtensil == STATE_UTENSIL.KNIFE)
		{
			_hardware.requestKnife().enter(-80f, -80f, 40f);
		}
		
		base._onFinish ();
	}

}
