/// <summary>
/// Shows a carrot that enters gray and then turns to color, driven by a timed chain of states. The
/// constructor arms a 0.5 s wait in INIT. _update then moves to ENTER_GRAY, where the carrot
/// bounces in with a voice clip for 1 s, and then to CHANGE_COLOR for 3 s. After that the carrot
/// returns to idle and _onFinish ends the script.
/// </summary>
public class ScriptFreePlayFunFactIntroCarrot4 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		INIT,
		ENTER_GRAY,
		CHANGE_COLOR
	}

	private SCRIPT_STATE _state;
	private float _timer;

	public ScriptFreePlayFunFactIntroCarrot4(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) {
			return;
		}

		_state = SCRIPT_STATE.INIT;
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

	private void _setScriptState(SCRIPT_STATE pState)
	{
		// Ignores a request for the current state, so a state's actions are not run again.
		if (_state == pState) {
			return;
		}
		_state = pState;

		switch(_state) {
		case SCRIPT_STATE.ENTER_GRAY:
			_hardware.requestCarrot().enterBounceScale(0.0f, 0.0f, -0.1f, 1.0f);
			_hardware.requestCarrot().performGrayIdle();
			_timer = 1.0f;
			ConstantsLocalization.playSound(SOUND.VO_114, 1.0f, 1.0f, true, false);
			break;
		case SCRIPT_STATE.CHANGE_COLOR:
			_hardware.requestCarrot().performGrayToColor();
			_timer = 3.0f;
			break;
		case SCRIPT_STATE.INIT:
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
					_setScriptState(SCRIPT_STATE.ENTER_GRAY);
					break;
				case SCRIPT_STATE.ENTER_GRAY:
					_setScriptState(SCRIPT_STATE.CHANGE_COLOR);
					break;
				case SCRIPT_STATE.CHANGE_COLOR:
					// No state change happens here, but the timer stays at or below zero after
					// this frame, so idle and _onFinish run only once.
					_hardware.requestCarrot().idle();
					_onFinish();
					break;
				}
			}
		}
	}

	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);;
	}
}
