/*
 * Plays a growing-plant scene by stepping through a fixed chain of states, each with a countdown
 * that _update drains before it moves on. First the hardware leaves and the grow sequence with its
 * carrot plant enters. The plant then grows while a voice clip plays, the sequence leaves, the
 * hardware returns, and _onFinish ends the script. _setScriptState starts each step's actions and
 * timer, and _update only picks the next state when the timer reaches zero. With waits of 1, 0.5,
 * 0.5, 5, 0.5 and 0.5 s, the scene runs about 8 s.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroCarrot2 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		INIT,
		HARDWARE_LEAVE,
		BACKGROUND_ENTER,
		PLANT_GROW,
		BACKGROUND_LEAVE,
		HARDWARE_ENTER
	}

	private CarrotPlant _carrotPlant;
	private GrowSequence _growSequence;
	private WMTweener _tweener;
	private float _timer;
	private SCRIPT_STATE _state;

	public ScriptFreePlayFunFactIntroCarrot2(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) {
			return;
		}

		_tweener = _world.getTweener();
		_growSequence = _world.addElement<GrowSequence>(new GrowSequence(_tweener, 0f, 30f, -2.3f));
		// The plant is added to the grow sequence, not the world, so dispose flags only the
		// sequence for deletion.
		_carrotPlant = _growSequence.addElement<CarrotPlant>(new CarrotPlant(_tweener,
			"CarrotPlant", //pName
			0f, //pX
			170f, //pY
			-0.02f, //pZ
			0f, //pRotation
			0f, //pRotationX
			0f, //pRotationY
			0.4f, //pScaleX
			0f, //pScaleY
			0f, //pAlpha
			0f //pCenter
		));
		_carrotPlant.visible = false;

		_timer = 0.0f;
		removeAllFoodsFling(_hardware);
		_hardware.requestCarrot().enterBounceScale(0.0f, 0.0f, -0.1f, 1.0f);
		
		_setScriptQueueEvents();
		_setScriptState(SCRIPT_STATE.INIT);
		_growSequence.render();
	}

	override protected SCRIPT _cbResolutionScript
	{
		get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CARROT_BRANCH; }
	}

	override protected SCRIPT _stoveResolutionScript
	{
		get { return SCRIPT.NONE; }
	}
	
	public override void dispose()
	{
		base.dispose();

		_growSequence.doDelete = true;
		_carrotPlant = null;
		_growSequence = null;

		_tweener = null;
	}

	private void _setScriptState(SCRIPT_STATE pState)
	{
		_state = pState;

		switch(_state) {
		case SCRIPT_STATE.INIT:
			_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>{
				{ "alpha", 0.75f }
			}, true, EASE.LINEAR);
			_timer = 1.0f;
			break;
		case SCRIPT_STATE.HARDWARE_LEAVE:
			// Hardware that is neither a cutting board nor a stove gets no leave call, but the 0.5
			// s wait still runs, so the chain keeps moving.
			if (_hardware is CuttingBoard) {
				_world.cuttingBoard.leave();
			}
			else if (_hardware is Stove) {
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
			// This state sets no timer here; doAction arms the 5 s wait that keeps the grow on
			// screen.
			doAction();
			break;
		case SCRIPT_STATE.BACKGROUND_LEAVE:
			hide();
			_timer = 0.5f;
			break;
		case SCRIPT_STATE.HARDWARE_ENTER:
			if (_hardware is CuttingBoard) {
				_world.cuttingBoard.enter();
			}
			else if (_hardware is Stove) {
				_world.stove.enter();
			}
			_timer = 0.5f;
			break;
		}
	}

	protected override void _update(float dt)
	{
		// When HARDWARE_ENTER times out, _onFinish runs and no new timer is set, so later frames
		// do nothing.
		if (_timer > 0.0f) {
			_timer -= dt;
			if (_timer <= 0.0f) {
				switch(_state) {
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
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);;
	}

	public void doAction()
	{
		// Clears any clips queued on the default queue before the grow clip is queued.
		_stopVO();
		VOManager.instance.queueClip(SOUND.VO_113, VO_QUEUE_ID.DEFAULT, 1f, null);

		_carrotPlant.growCarrot();
		_growSequence.performGrow();
		
		_timer = 5f;
	}
}
