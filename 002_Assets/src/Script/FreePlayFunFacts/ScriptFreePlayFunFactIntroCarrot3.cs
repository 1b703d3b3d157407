/// <summary>
/// Moves the view from the current hardware to the kitchen oven and back, as a timed chain of
/// states. The constructor saves the current hardware state and arms a 0.5 s wait. _update advances
/// through INIT, TO_OVEN, OVEN, TO_HARDWARE, ON_HARDWARE and FINISH as each countdown runs out,
/// while _setScriptState performs each step's actions. ON_HARDWARE restores the saved state, so
/// that state must be read before TO_OVEN switches to the kitchen.
/// </summary>
public class ScriptFreePlayFunFactIntroCarrot3 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		INIT,
		TO_OVEN,
		OVEN,
		TO_HARDWARE,
		ON_HARDWARE,
		FINISH
	}

	private STATE_HARDWARE _stateHardware;
	private Kitchen _kitchen;
	private SCRIPT_STATE _state;
	private float _timer;

	public ScriptFreePlayFunFactIntroCarrot3(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) {
			return;
		}

		_state = SCRIPT_STATE.INIT;
		_stateHardware = WorldMode.currentHardwareState;
		_kitchen = _world.kitchen;
		_timer = 0.5f;
		
		removeAllFoodsFling(_hardware);

		_setScriptQueueEvents();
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

		_kitchen = null;
	}

	private void _setScriptState(SCRIPT_STATE pState)
	{
		// A request for the current state is ignored, so a step's actions never run twice in a
		// row.
		if (_state == pState) {
			return;
		}
		_state = pState;

		switch(_state) {
		case SCRIPT_STATE.INIT:
			break;
		case SCRIPT_STATE.TO_OVEN:
			_world.setStateHardware(STATE_HARDWARE.KITCHEN);
			_kitchen.goToOven(true);
			// The voice clip starts as the view heads to the oven, after the default queue is
			// cleared.
			VOManager.instance.clearQueueAndPlay(SOUND.VO_109, VO_QUEUE_ID.DEFAULT);
			_timer = 1.5f;
			break;
		case SCRIPT_STATE.OVEN:
			_kitchen.performOpenOvenCake();
			// The aroma lasts 3 s, matching the wait before the return.
			_kitchen.performAroma(3f);
			_timer = 3f;
			break;
		case SCRIPT_STATE.TO_HARDWARE:
			_kitchen.returnFromOven();
			_timer = 0.2f;
			break;
		case SCRIPT_STATE.ON_HARDWARE:
			_world.setStateHardware(_stateHardware);
			_kitchen.setOvenToCurrentState();
			// When the hardware is the stove, no carrot is brought back.
			if (_hardware != _world.stove) {
				_hardware.requestCarrot().enterBounceScale(0.0f, 0.0f, -0.1f, 1.0f);
			}
			_timer = 0.2f;
			break;
		case SCRIPT_STATE.FINISH:
			// FINISH sets no timer, so _update stops advancing once _onFinish has run.
			_onFinish();
			break;
		}
	}

	protected override void _update(float dt)
	{
		if (_timer > 0) {
			_timer -= dt;
			if (_timer <= 0) {
				switch(_state) {
				case SCRIPT_STATE.INIT:
					_setScriptState(SCRIPT_STATE.TO_OVEN);
					break;
				case SCRIPT_STATE.TO_OVEN:
					_setScriptState(SCRIPT_STATE.OVEN);
					break;
				case SCRIPT_STATE.OVEN:
					_setScriptState(SCRIPT_STATE.TO_HARDWARE);
					break;
				case SCRIPT_STATE.TO_HARDWARE:
					_setScriptState(SCRIPT_STATE.ON_HARDWARE);
					break;
				case SCRIPT_STATE.ON_HARDWARE:
					_setScriptState(SCRIPT_STATE.FINISH);
					break;
				}
			}
		}
	}
}
