/*
 * Shows a milk bucket animation on a dimmed background, then brings a cheese in and finishes,
 * stepping through timed states. The constructor creates the bucket hidden off to the left, flings
 * foods off the hardware and enters INIT. Each state's actions run in _setScriptState, and _update
 * picks the next state when its countdown reaches zero. A second countdown, _sfxTimer, runs beside
 * the state timer and stops the stir sound 3.5 s into the 10 s bucket animation. The whole run
 * takes about 11.5 s before _onFinish.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroCheese2 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		BUCKET_ENTER,
		BUCKET_ANIM,
		BUCKET_LEAVE,
		CHEESE_ENTER
	}
	private SCRIPT_STATE _state;
	private WMTweener _tweener;
	private float _timer;
	private float _sfxTimer;

	private MilkBucket _milkBucket;

	public ScriptFreePlayFunFactIntroCheese2(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) {
			return;
		}

		// Starting at NONE lets the INIT call below pass the same-state guard in _setScriptState.
		_state = SCRIPT_STATE.NONE;

		_tweener = _world.getTweener();
		_milkBucket = _world.addElement<MilkBucket>(new MilkBucket(_tweener,
			"Milk Bucket", //pName
			-220f, //pX
			0f, //pY
			-2.1f, //pZ
			0f, //pRotation
			0f, //pRotationX
			0f, //pRotationY
			1f, //pScaleX
			0f, //pScaleY
			0f, //pAlpha
			0f //pCenter
		));
		_milkBucket.visible = false;
		_milkBucket.render();

		// Entering INIT sets this to 0.5 s again.
		_timer = 0.5f;
		_sfxTimer = 0f;

		removeAllFoodsFling(_hardware);

		_setScriptQueueEvents();
		_setScriptState(SCRIPT_STATE.INIT);
	}

	override protected SCRIPT _cbResolutionScript
	{
		get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CHEESE_BRANCH; }
	}

	override protected SCRIPT _stoveResolutionScript
	{
		get { return SCRIPT.NONE; }
	}

	public override void dispose()
	{
		base.dispose();

		_milkBucket.doDelete = true;
		_milkBucket = null;

		_tweener = null;
	}

	private void _setScriptState(SCRIPT_STATE pState)
	{
		if (_state == pState) {
			return;
		}
		_state = pState;

		switch(_state) {
		case SCRIPT_STATE.INIT:
			_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>{
				{ "alpha", 0.75f }
			}, true, EASE.LINEAR);

			_timer = 0.5f;
			break;
		case SCRIPT_STATE.BUCKET_ENTER:
			_milkBucket.enter(0.25f, 20f);
			_milkBucket.performIdle();
			_timer = 0.5f;
			break;
		case SCRIPT_STATE.BUCKET_ANIM:
			_milkBucket.performAllInOne();
			ConstantsLocalization.playSound(SOUND.A_stir, 1f, 1f, true, false);
			_sfxTimer = 3.5f;

			_stopVO();
			VOManager.instance.queueClip(SOUND.VO_126, VO_QUEUE_ID.DEFAULT, 1f, null);

			_timer = 10f;
			break;
		case SCRIPT_STATE.BUCKET_LEAVE:
			_milkBucket.leaveSlideDown();
			_timer = 0.5f;
			break;
		case SCRIPT_STATE.CHEESE_ENTER:
			// On the stove no cheese is brought in, but the script still finishes.
			if (!(_hardware is Stove)) {
				_hardware.requestCheese().enterBounceScale(0.0f, -30.0f, -0.1f, 1.0f);
			}
			// The script finishes in this same call, so CHEESE_ENTER sets no timer and _update has
			// no case for it.
			_onFinish();
			break;
		}
	}

	protected override void _update(float dt)
	{
		if (_timer > 0f) {
			_timer -= dt;
			if (_timer <= 0f) {
				switch(_state) {
				case SCRIPT_STATE.INIT:
					_setScriptState(SCRIPT_STATE.BUCKET_ENTER);
					break;
				case SCRIPT_STATE.BUCKET_ENTER:
					_setScriptState(SCRIPT_STATE.BUCKET_ANIM);
					break;
				case SCRIPT_STATE.BUCKET_ANIM:
					_setScriptState(SCRIPT_STATE.BUCKET_LEAVE);
					break;
				case SCRIPT_STATE.BUCKET_LEAVE:
					_setScriptState(SCRIPT_STATE.CHEESE_ENTER);
					break;
				}
			}
		}

		// This countdown is independent of the state timer: it keeps counting while states change
		// and stops the clip only once.
		if (_sfxTimer > 0f) {
			_sfxTimer -= dt;
			if (_sfxTimer <= 0) {
				SoltaRa.instance.sound.stopClip(SOUND.A_stir);
			}
		}
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);;
	}
}
