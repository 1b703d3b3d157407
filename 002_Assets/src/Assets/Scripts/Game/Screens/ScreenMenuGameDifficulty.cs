/*
 * Shows the difficulty menu: a title and two buttons slide up, a voice prompt plays, and a glow
 * highlights each button in turn until the player picks one. _buildScreen parks everything 1000
 * units below its resting place with the buttons disabled. _openScreen tweens it all back, and one
 * second later _onOpenComplete starts the first prompt. Two countdowns in update drive the rest:
 * _voGlowTimer steps the glow sequence through _goToNextGlow, and _timer either replays the prompt
 * or, once a level is picked, closes the menu. The chosen level is stored through SoltaRa and read
 * back in _onCloseComplete to decide whether the games menu opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenMenuGameDifficulty : ScreenBase
{
	public enum GAME_DIFFICULTY
	{
		NONE = 0,
		TODDLER = 1,
		PRESCHOOLER = 2
	}

	private enum TIMER_STATE
	{
		RESPONSE = 0,
		CLOSE = 1
	}

	//--------------------------------------
	// CONSTANTS
	//--------------------------------------

	private const float _START_TITLE_Y			= -115f;
	private const float _START_TODDLER_Y		=   75f;
	private const float _START_PRESCHOOLER_Y	=   75f;
	/// <summary>
	/// Seconds without input before the prompt is replayed; any input restarts this wait.
	/// </summary>
	private const float _REPEAT_TIME			=   10f;
	/// <summary>
	/// Number of prompts allowed before the toddler level is chosen automatically; it is compared
	/// with the int _repeatCount, so it must stay a whole number.
	/// </summary>
	private const float _REPEAT_MAX				=    2f;
	/// <summary>
	/// Pause before each glow step, counted from the end of the prompt or of the previous step.
	/// </summary>
	private const float _VO_GLOW_TIME			=  0.6f;

	//--------------------------------------
	// MEMBERS
	//--------------------------------------

	private TIMER_STATE _timerState;
	private Element _tray;

	private UITextAnimation _textPickLevel;
	private ButtonDifficultyToddler _buttonToddler;
	private ButtonDifficultyPreschool _buttonPreschooler;
	private Element _glow;

	/// <summary>
	/// Counts down only while above zero; _resetGlowTimer arms it, and it stays at zero after the
	/// last glow step, which stops the sequence.
	/// </summary>
	private float _voGlowTimer;
	/// <summary>
	/// Shared countdown whose meaning depends on _timerState: the prompt replay in RESPONSE, the
	/// delay before closing in CLOSE.
	/// </summary>
	private float _timer;

	private int _repeatCount;
	/// <summary>
	/// Glow step to run next: 0 plays VO_349 and glows at the toddler button, 1 glows at the
	/// preschooler button, and higher values do nothing.
	/// </summary>
	private int _voGlowIndex;

	private bool _isTimingGlow;

	//--------------------------------------
	// INITIALIZATION
	//--------------------------------------

	public ScreenMenuGameDifficulty(SCREEN id, Transform parent) : base(id, parent) { }

	public override void dispose()
	{
		// Stops any prompt still queued so it does not keep playing once the screen is gone.
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);

		base.dispose();

		_tray = null;

		_textPickLevel = null;
		_buttonToddler = null;
		_buttonPreschooler = null;
		_glow = null;
	}

	protected override void _buildScreen()
	{
		_timer = 0f;
		_timerState = TIMER_STATE.RESPONSE;
		_voGlowIndex = 0;
		_repeatCount = 0;
		_isTimingGlow = true;

		_tray = _elementManager.addElement<Element>(new Element(ASSET.NONE, "Element", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));

		_textPickLevel = _tray.addElement<UITextAnimation>(new UITextAnimation("mode_pick", 600f, 0f, _START_TITLE_Y, 0f));

		_buttonToddler = _tray.addElement<ButtonDifficultyToddler>(new ButtonDifficultyToddler(_tween, -165f, _START_TODDLER_Y, 0f));
		_buttonToddler.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonToddler);

		_buttonPreschooler = _tray.addElement<ButtonDifficultyPreschool>(new ButtonDifficultyPreschool(_tween, 165f, _START_PRESCHOOLER_Y, 0f));
		_buttonPreschooler.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonPreschooler);

		_glow = _tray.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.ui_menu_glow, "Element", 0f, 0f, 0.1f, 0f, 0f, 0f, 1f, 1f, 1f, 0f));
		_glow.alpha = 0f;

		// These offsets let _openScreen tween each element back up to its start Y value.
		_textPickLevel.y -= 1000f;
		_buttonToddler.y -= 1000f;
		_buttonPreschooler.y -= 1000f;

		// The buttons stay disabled until _onScreenOpen, so no choice can be made during the
		// intro.
		_buttonToddler.disable();
		_buttonPreschooler.disable();

		_elementManager.update(0f);

	}

	// the title and buttons rise from below the screen, where _buildScreen put them
	protected override void _openScreen()
	{
		_tween.timer(0.05f).onComplete(_startButtonPreschoolAnimation);
		_tween.timer(0.1f).onComplete(_startButtonToddlerAnimation);
		_tween.tween(_textPickLevel, 0.2f, new Dictionary<string, float>() {{"y", _START_TITLE_Y}}, true, EASE.EASE_LINEAR, 0.1f, "intro_title");
		_tween.tween(_buttonToddler, 0.2f, new Dictionary<string, float>() {{"y", _START_TODDLER_Y}}, true, EASE.EASE_LINEAR, 0.15f, "intro_1");
		_tween.tween(_buttonPreschooler, 0.2f, new Dictionary<string, float>() {{"y", _START_PRESCHOOLER_Y}}, true, EASE.EASE_LINEAR, 0.2f, "intro_2");
		_tween.timer(1f).onComplete(_onOpenComplete);
	}

	protected override void _onOpenComplete(params object[] parameters)
	{
		base._onOpenComplete(parameters);

		// The first prompt plays without the attention sound; replays triggered by the timer add
		// it.
		_triggerResponse(false);
	}

	//--------------------------------------
	// EVENT HANDLERS
	//--------------------------------------

	private void _startButtonToddlerAnimation(params object[] parameters)
	{
		_buttonToddler.doIntroAnimation();
	}

	private void _startButtonPreschoolAnimation(params object[] parameters)
	{
		_buttonPreschooler.doIntroAnimation();
	}

	protected override void _onScreenOpen()
	{
		_buttonToddler.enable();
		_buttonPreschooler.enable();
	}

	protected override void _onCloseComplete(params object[] parameters)
	{
		// NONE means no level was stored, so the games menu opens only after a pick.
		if (SoltaRa.instance.getInt(CLOUD.INT_SELECTED_DIFFICULTY) != (int)GAME_DIFFICULTY.NONE)
		{
			ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_GAMES_MENU);
		}

		base._onCloseComplete(parameters);
	}

	//--------------------------------------
	// EVENT HANDLERS
	//--------------------------------------
	public override void update(float dt)
	{
		// Each countdown fires once when it crosses zero, then stays idle until something sets it
		// above zero again.
		if (_timer > 0f)
		{
			_timer -= dt;

			if (_timer <= 0f)
				_handleTimerComplete();
		}

		if(_isTimingGlow && _voGlowTimer > 0f)
		{
			_voGlowTimer -= dt;

			if (_voGlowTimer <= 0f)
				_goToNextGlow();
		}

		base.update(dt);
	}

	private void _handleTimerComplete()
	{
		switch (_timerState)
		{
			case TIMER_STATE.RESPONSE:
				_triggerResponse(true);
				break;

			case TIMER_STATE.CLOSE:
				ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU_GAME_DIFFICULTY);
				break;
		}
	}

	private void _goToNextGlow()
	{
		// Trace: the prompt ends, 0.6s later step 0 glows at the toddler button and rearms this
		// timer after 0.4s, then 0.6s later step 1 glows at the preschooler button and starts the
		// 10s replay wait instead.
		switch (_voGlowIndex)
		{
			case 0: 
                    VOManager.instance.clearQueueAndPlay(SOUND.VO_349, VO_QUEUE_ID.DEFAULT);
                    _showGlowAtToddler();
					break;

			case 1: _showGlowAtPreschooler();
					break;

			default: break;
		}

		++_voGlowIndex;
	}

	private void _handleClickButtonToddler(WMEvent wmEvent)
	{
		// This handler is also reached from _endRepeat with a null event; the checks stop a second
		// pick, or a pick made before the screen is open, from counting.
		if(_state != SCREEN_STATE.OPEN || _timerState == TIMER_STATE.CLOSE)
			return;

		SoltaRa.instance.setInt(CLOUD.INT_SELECTED_DIFFICULTY, (int)GAME_DIFFICULTY.TODDLER);
		_timerState			= TIMER_STATE.CLOSE;
		// The selection voice and glow get 1.5 seconds before _handleTimerComplete dispatches the
		// close flow event.
		_timer				= 1.5f;
		_isTimingGlow		= false;

		_buttonToddler.disable();
		_buttonPreschooler.disable();

		VOManager.instance.clearQueueAndPlay(SOUND.VO_350, VO_QUEUE_ID.DEFAULT);

		_showGlowAtToddler(false);
	}

	private void _handleClickButtonPreschooler(WMEvent wmEvent)
	{
		if(_state != SCREEN_STATE.OPEN || _timerState == TIMER_STATE.CLOSE)
			return;

		SoltaRa.instance.setInt(CLOUD.INT_SELECTED_DIFFICULTY, (int)GAME_DIFFICULTY.PRESCHOOLER);
		_timerState			= TIMER_STATE.CLOSE;
		_timer				= 1.5f;
		_isTimingGlow		= false;

		_buttonToddler.disable();
		_buttonPreschooler.disable();

		VOManager.instance.clearQueueAndPlay(SOUND.VO_351, VO_QUEUE_ID.DEFAULT);

		_showGlowAtPreschooler(false);
	}

	private void _resetRepeatTimer(params object[] parameters)
	{
		// Once a level is chosen, the close countdown must not be replaced by a 10 second replay
		// wait.
		if (_timerState != TIMER_STATE.CLOSE)
		{
            _timerState = TIMER_STATE.RESPONSE;
			_timer = _REPEAT_TIME;
		}
	}

	private void _resetGlowTimer(params object[] parameters)
	{
		_voGlowTimer = _VO_GLOW_TIME;
	}

	private void _triggerResponse(bool attention=false)
	{
		// Trace: opening sets the count to 1 and the first replay sets it to 2, so the next
		// timeout finds 2 and picks toddler for the player.
		if (_repeatCount == _REPEAT_MAX)
		{
			_endRepeat();
			return;
		}

		++_repeatCount;

		if(attention)
			ConstantsLocalization.playSound(SOUND.A_attention);

        // _resetGlowTimer is handed to the voice call as its callback, so the glow steps start
        // only once it runs; resetting the index makes them begin at toddler.
        VOManager.instance.clearQueueAndPlay(SOUND.VO_348, VO_QUEUE_ID.DEFAULT, 1f, _resetGlowTimer);
        _voGlowIndex = 0;
	}

	private void _endRepeat()
	{
		_handleClickButtonToddler(null);
	}

	private void _showGlowAtToddler(bool continueGlow = true)
	{
		// The click handlers pass false, which shows the glow without continuing the sequence.
		if(continueGlow)
			_tween.timer(0.4f).onComplete(_resetGlowTimer);

		_showGlowAtXY(_buttonToddler.x, _buttonToddler.y);
	}

	private void _showGlowAtPreschooler(bool continueRepeat = true)
	{
		if(continueRepeat)
			_tween.timer(0.4f).onComplete(_resetRepeatTimer);
		_showGlowAtXY(_buttonPreschooler.x, _buttonPreschooler.y);
	}

	private void _showGlowAtXY(float x, float y)
	{
		if (_glow != null)
		{
			_glow.pos.to(x, y, 0f);
			// The glow fades in over 0.2s, then fades out over 0.2s after a 0.5s delay.
			_tween.tween(_glow, 0.2f, new Dictionary<string, float>
			{
				{ "alpha", 1f }
			}, true, EASE.EASE_QUAD_IN, 0f, "glow");
			_tween.tween(_glow, 0.2f, new Dictionary<string, float>
			{
				{ "alpha", 0f }
			}, false, EASE.EASE_QUAD_OUT, 0.5f, "glow");
		}
	}

	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		// Any pointer input, whatever its type or phase, restarts the 10 second replay wait;
		// _resetRepeatTimer never reads the argument.
		_resetRepeatTimer(1);
	}
}
