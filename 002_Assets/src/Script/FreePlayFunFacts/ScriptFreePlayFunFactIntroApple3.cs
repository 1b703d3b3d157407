/*
 * Plays a timed apple fun-fact intro. The constructor clears the foods, sends the knife away and
 * bounces an apple in. _update then counts _timer down, and each time it crosses zero it moves to
 * the next state in the fixed order INIT, VO, KNIFE_IN, KNIFE_SLICE, APPLE_SEEDS,
 * APPLE_SCALE_SWAP, and finally calls _onFinish. Each state's entry code in _setState starts its
 * animation or voice clips and sets how long to wait before the next step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroApple3:ScriptFreePlayFunFactIntroFoodBase 
{	
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		VO,
		KNIFE_IN,
		KNIFE_SLICE,
		APPLE_SEEDS,
		APPLE_SCALE_SWAP
	}
	
	private SCRIPT_STATE _state; 
	private float _timer;

	public ScriptFreePlayFunFactIntroApple3(WorldMode pWorld):base(pWorld)
	{	
		// When the script is already complete, no setup runs and _timer stays 0, so _update never
		// advances.
		if(isComplete)
		{
			return;
		}

		// NONE differs from INIT, so the _setState(INIT) call below gets past the same-state guard
		// and runs its entry code.
		_state = SCRIPT_STATE.NONE;
		_timer = 0;	
		
		removeAllFoodsFling(_hardware);
		_hardware.requestKnife().leave();

		_hardware.requestApple().enterBounceScale(0, -25, -0.1f, 1f);
		
		_setScriptQueueEvents ();
		
		_setState(SCRIPT_STATE.INIT);

	}

	protected override SCRIPT _cbResolutionScript{get{return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_BRANCH;}}
	protected override SCRIPT _stoveResolutionScript{get{return SCRIPT.NONE;}}

	//-- States --//
	private void _setState(SCRIPT_STATE pState)
	{
		if(_state == pState)return;
		_state = pState;
		
		switch(_state)
		{
		case SCRIPT_STATE.INIT:
			_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR);
			
			// The waits add up to about 9.25 seconds: 0.25 + 1 + 0.5 + 0.5 + 5, plus 2 set by
			// _hide.
			_timer = 0.25f;
			break;
		case SCRIPT_STATE.VO:
			_stopVO();
			VOManager.instance.queueClip(SOUND.VO_092, VO_QUEUE_ID.DEFAULT);
			VOManager.instance.queueClip(SOUND.VO_093, VO_QUEUE_ID.DEFAULT);
			
			_timer = 1f;
			break;
		case SCRIPT_STATE.KNIFE_IN:

			_hardware.requestKnife().enter(-40f, -80f, 40f);

			_timer = 0.5f;
			break;
		case SCRIPT_STATE.KNIFE_SLICE:
			_hardware.requestKnife().slice(-80f, 0f, -0.121f);
			_hardware.requestApple().slice(0);
			
			_timer = 0.5f;
			break;
		case SCRIPT_STATE.APPLE_SEEDS:
			_hardware.requestApple().performShowSeeds();
			
			_timer = 5f;
			break;
		case SCRIPT_STATE.APPLE_SCALE_SWAP:
			// This state sets no timer itself; _hide sets it to 2, and without that _update would
			// never reach _onFinish.
			_hide();

			break;
		}
		
	}
	//-- Update --//
	protected override void _update(float dt)
	{
		if(_timer > 0)
		{
			_timer -= dt;
			// Any overshoot is dropped: with 0.1 left and dt 0.3, the next state starts from its
			// full duration rather than 0.2 less.
			if(_timer <= 0)
			{
				switch(_state)
				{
				case SCRIPT_STATE.INIT:
					_setState(SCRIPT_STATE.VO);
					break;
				case SCRIPT_STATE.VO:
					_setState(SCRIPT_STATE.KNIFE_IN);
					break;
				case SCRIPT_STATE.KNIFE_IN:
					_setState(SCRIPT_STATE.KNIFE_SLICE);
					break;
				case SCRIPT_STATE.KNIFE_SLICE:
					_setState(SCRIPT_STATE.APPLE_SEEDS);
					break;
				case SCRIPT_STATE.APPLE_SEEDS:
					_setState(SCRIPT_STATE.APPLE_SCALE_SWAP);
					break;
				case SCRIPT_STATE.APPLE_SCALE_SWAP:
					_onFinish();
					break;
				}
			}
		}
	}
	
	private void _hide()
	{
		_stopVO();
		_hardware.requestKnife().leave();
		
		// The apple is scaled only when the hardware is not a Stove.
		if(!(_hardware is Stove))//-- Cutting Board --//
		{
			_hardware.requestApple().scaleDownThenUpToIdle();

		}	
		
		_timer = 2;
	}
	
	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	protected override void _onFinish ()
	{
		// If the knife is the active utensil, it is brought back in before the base finishes the
		// script.
		if(_hardware.currentState.stateUtensil == STATE_UTENSIL.KNIFE)
		{
			_hardware.requestKnife().enter(-80f, -80f, 40f);
		}

		base._onFinish ();
	}
}
