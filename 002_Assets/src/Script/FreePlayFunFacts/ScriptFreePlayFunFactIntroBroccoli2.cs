/*
 * Plays a broccoli growing scene. The hardware moves off screen, a GrowSequence backdrop holding a
 * BroccoliPlant enters, and the plant grows while a voice clip plays. The backdrop then leaves and
 * the hardware returns before _onFinish. _update moves through INIT, HARDWARE_LEAVE,
 * BACKGROUND_ENTER, PLANT_GROW, BACKGROUND_LEAVE and HARDWARE_ENTER as _timer reaches zero, and
 * _setScriptState starts each state's animations and sets its wait.
 */
using UnityEngine;
using System.Collections.Generic; 

public class ScriptFreePlayFunFactIntroBroccoli2:ScriptFreePlayFunFactIntroFoodBase {

	private enum SCRIPT_STATE
	{
		INIT,
		HARDWARE_LEAVE,
		BACKGROUND_ENTER,
		PLANT_GROW,
		BACKGROUND_LEAVE,
		HARDWARE_ENTER
	}

	private BroccoliPlant _broccoliPlant;
	/// <summary>
	/// Backdrop element added to the world. The plant is added to it rather than to the world, and
	/// dispose flags only this sequence for deletion.
	/// </summary>
	private GrowSequence _growSequence;

	private WMTweener _tweener;

	private float _timer;

	private SCRIPT_STATE _state;

	public ScriptFreePlayFunFactIntroBroccoli2(WorldMode pWorld):base(pWorld)
	{
		if(isComplete)
		{
			return;
		}

		_tweener = _world.getTweener();

		_growSequence = _world.addElement<GrowSequence>(new GrowSequence(_tweener,0, 30, -2.3f));


		_broccoliPlant = _growSequence.addElement<BroccoliPlant>(new BroccoliPlant(_tweener,"BroccoliPlant", 0 , 170, -0.02f, 0,0,0, 0.4f, 0,0,0));
	

		_growSequence.visible = false;
		_broccoliPlant.visible = false;

		_timer = 0;	


		removeAllFoodsFling(_hardware);
		
		_hardware.requestBroccoli().enterBounceScale(0, 0, -0.1f, 1f);

		_setScriptQueueEvents ();
		// _setScriptState has no same-state check, so this call runs INIT's entry code even though
		// _state already holds INIT by default.
		_setScriptState(SCRIPT_STATE.INIT);

		_broccoliPlant.render();
		_growSequence.render();
	}

	protected override SCRIPT _cbResolutionScript{get{return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_BRANCH;}}
	protected override SCRIPT _stoveResolutionScript{get{return SCRIPT.NONE;}}
	
	public override void dispose()
	{
		base.dispose();

		_growSequence.doDelete = true;
		_broccoliPlant = null;
		_growSequence = null;
		_tweener = null;
	}

	//-- Flow Control --//
	private void _setScriptState(SCRIPT_STATE pState)
	{
		_state = pState;
		
		switch(_state)
		{
		case SCRIPT_STATE.INIT:

			_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR);

			// The waits total 8 seconds: 1 + 0.5 + 0.5 + 5 + 0.5 + 0.5.
			_timer = 1;
			break;
		case SCRIPT_STATE.HARDWARE_LEAVE:
			// Only a CuttingBoard or Stove is moved here and in HARDWARE_ENTER; for any other
			// hardware nothing moves, but the 0.5 second wait still runs.
			if(_hardware is CuttingBoard)
			{
				_world.cuttingBoard.leave();
			}
			else if(_hardware is Stove)
			{
				_world.stove.leave();
			}

			_timer = 0.5f;
			break;
		case SCRIPT_STATE.BACKGROUND_ENTER:
			_growSequence.enter();
			_growSequence.performIdle();
			
			_timer = 0.5f;
			break;
		case SCRIPT_STATE.PLANT_GROW:

			// PLANT_GROW's 5 second timer is set inside doAction.
			doAction();
			break;
		case SCRIPT_STATE.BACKGROUND_LEAVE:
			hide();
			
			_timer = 0.5f;
			break;
		case SCRIPT_STATE.HARDWARE_ENTER:
			if(_hardware is CuttingBoard)
			{
				_world.cuttingBoard.enter();
			}
			else if(_hardware is Stove)
			{
				_world.stove.enter();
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
				case SCRIPT_STATE.INIT:
					_setScriptState(SCRIPT_STATE.HARDWARE_LEAVE);
					break;
				case SCRIPT_STATE.HARDWARE_LEAVE:
					_setScriptState(SCRIPT_STATE.BACKGROUND_ENTER);
					break;
				case SCRIPT_STATE.BACKGROUND_ENTER:
					_setScriptState(SCRIPT_STATE.PLANT_GROW);
					break;
				case SCRIPT_STATE.PLANT_GROW:
					_setScriptState(SCRIPT_STATE.BACKGROUND_LEAVE);
					break;
				case SCRIPT_STATE.BACKGROUND_LEAVE:
					_setScriptState(SCRIPT_STATE.HARDWARE_ENTER);
					break;
				case SCRIPT_STATE.HARDWARE_ENTER:					
					_onFinish();
					break;
				}
			}
		}
	}

	public void hide()
	{
		_stopVO();

		_growSequence.leave();
	}
	
	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	/// <summary>
	/// Because this is public, a call from outside replaces the current state's timer with 5
	/// seconds and restarts the grow animation.
	/// </summary>
	public void doAction()
	{
		_stopVO();
		
		VOManager.instance.queueClip(SOUND.VO_117, VO_QUEUE_ID.CHARACTER_BROCCOLI);


		
		_broccoliPlant.growBroccoli();
		_growSequence.performGrow();
	
		_timer = 5;
	}
}
