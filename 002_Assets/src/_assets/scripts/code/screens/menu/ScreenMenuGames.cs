/*
 * Shows the game picker, whose buttons depend on the difficulty stored under
 * CLOUD.INT_SELECTED_DIFFICULTY: toddlers get Guess and Missing, preschoolers also get Plant.
 * _buildScreen parks the buttons 1000 units down and disabled, _openScreen tweens them back up,
 * and _onScreenOpen enables them. Once open, a spoken prompt plays and a glow steps from button to
 * button, each clip handing _resetGlowTimer or _resetRepeatTimer as its callback; update counts
 * down the glow, repeat and wiggle timers that drive this. A click stores the game type, logs it
 * and dispatches the close flow, and _onCloseComplete enters the games flow when a game is stored.
 */
using UnityEngine;
using Analytics;
using System.Collections.Generic;

public class ScreenMenuGames : ScreenBase {

	// --------------------------------------------------
	// VARIABLES: CONSTANTS
	// --------------------------------------------------
	private const float _START_PLANT_Y				= -50.00f;
	/// <summary>
	/// Starting y of each button: the _PRE values place the preschooler layout and the _TOD values
	/// the toddler layout; Plant has one value because only the preschooler layout creates it.
	/// </summary>
	private const float _START_GUESS_Y_PRE			= -50.00f;
	private const float _START_MISSING_Y_PRE		= 160.00f;
	private const float _START_GUESS_Y_TOD			= 20.00f;
	private const float _START_MISSING_Y_TOD		= 20.00f;
	
	/// <summary>
	/// Seconds of dt before the prompt replays with the attention sound.
	/// </summary>
	private const float _REPEAT_TIME				= 15.00f;
	private const float _VO_GLOW_TIME				= 0.60f;
	private const float _WIGGLE_TIME				= 4f;

	/// <summary>
	/// Stored as an int under CLOUD.INT_SELECTED_GAME by the click handlers; 0 (NONE) is what
	/// _onCloseComplete reads as no game chosen.
	/// </summary>
	public enum GAME_TYPE {
		NONE				= 0,
		MISSING				= 1,
		GUESS				= 2,
		PLANT				= 3
	}


	// --------------------------------------------------
	// VARIABLES: COMPONENTS
	// --------------------------------------------------
	private Element					_tray;
	/// <summary>
	/// _buttonPlant stays null in the toddler layout, so every use of it is guarded by a null check
	/// or by the preschooler difficulty.
	/// </summary>
	private ButtonGamesMissing		_buttonMissing;
	private ButtonGamesGuess		_buttonGuess;
	private ButtonGamesPlant		_buttonPlant;
	
	private Element					_glow;
	private ScreenMenuGameDifficulty.GAME_DIFFICULTY _selectedDifficulty;

	
	// --------------------------------------------------
	// VARIABLES: CALC
	// --------------------------------------------------
	private float 					_timer;
	/// <summary>
	/// Countdowns driven by update: _timer (above) to the repeat prompt, _voGlowTimer to the next
	/// glow step, _wiggleTimer to the next wiggle; 0 or less means idle.
	/// </summary>
	private float					_voGlowTimer;
	private float					_wiggleTimer;
	/// <summary>
	/// Starts at -1, then holds 0 for Guess, 1 for Missing or 2 for Plant.
	/// </summary>
	private int						_lastWiggleIndex;
	/// <summary>
	/// Next glow step: 0 Plant, 1 Guess, 2 Missing; a higher value makes _goToNextGlow only count
	/// up.
	/// </summary>
	private int 					_voGlowIndex;

	
	// --------------------------------------------------
	// SETUP
	// --------------------------------------------------
	public ScreenMenuGames(SCREEN id, Transform parent):base(id, parent) {
	}
	
	
	// --------------------------------------------------
	// DISPOSE
	// --------------------------------------------------
	public override void dispose() {
		// The default VO queue is shared with the other menus, so the prompts this screen queued
		// are stopped before teardown.
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
		base.dispose();
		
		_tray			= null;
		_buttonMissing	= null;
		_buttonGuess	= null;
		_buttonPlant	= null;
		_glow			= null;
	}
	
	
	// --------------------------------------------------
	// CREATION
	// --------------------------------------------------
	// CREATION: ELEMENTS
	protected override void _buildScreen() {
		// Read once per build; the layout, glow offsets and wiggle choice all branch on this
		// value.
		_selectedDifficulty = (ScreenMenuGameDifficulty.GAME_DIFFICULTY) SoltaRa.instance.getInt(CLOUD.INT_SELECTED_DIFFICULTY);
		_timer				= 0;
		_voGlowTimer		= 0;
		_voGlowIndex		= 0;
		_wiggleTimer		= 0;
		_lastWiggleIndex 	= -1;

		_tray = _elementManager.addElement<Element>(new Element());
		
		// Only TODDLER and PRESCHOOLER are handled, and the lines after the switch use _glow,
		// _buttonGuess and _buttonMissing, so the stored difficulty must be one of these two.
		switch (_selectedDifficulty) {
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER: {
				_buttonPlant	= null;
				_buttonGuess	= _tray.addElement<ButtonGamesGuess>	(new ButtonGamesGuess	(_tween, -175f,		_START_GUESS_Y_TOD,	0));
				_buttonGuess.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonGuess);
				
				_buttonMissing	= _tray.addElement<ButtonGamesMissing>	(new ButtonGamesMissing	(_tween, 175f,	_START_MISSING_Y_TOD,	0));
				_buttonMissing.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonMissing);
				
				_glow			= _tray.addElement<SpriteElement>		(new SpriteElement(ASSET.NONE, SPRITE.ui_menu_glow, "Element", 0f, 0f, 0.1f, 0, 0, 0, 1f, 1.050f, 0.85f ));
			} break;
			
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER: {
				// Preschooler layout: Plant at x -175 and Guess at x 175 on y -50, with Missing
				// centred at x 0, y 160.
				_buttonPlant	= _tray.addElement<ButtonGamesPlant>	(new ButtonGamesPlant	(_tween, -175f,		_START_PLANT_Y,			0));
				_buttonPlant.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonPlant);
				
				_buttonGuess	= _tray.addElement<ButtonGamesGuess>	(new ButtonGamesGuess	(_tween, 175f,		_START_GUESS_Y_PRE,		0));
				_buttonGuess.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonGuess);
				
				_buttonMissing	= _tray.addElement<ButtonGamesMissing>	(new ButtonGamesMissing	(_tween, 0f,	_START_MISSING_Y_PRE,	0));
				_buttonMissing.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonMissing);
				
				_glow			= _tray.addElement<SpriteElement>		(new SpriteElement(ASSET.NONE, SPRITE.ui_menu_glow, "Element", 0f, 0f, 0.1f, 0, 0, 0, 1f, 0.950f, 0.75f ));
			

				// Plant is moved here rather than after the switch because the toddler layout has
				// no Plant button.
				_buttonPlant.y += -1000;
				_buttonPlant.disable();
				
			} break;
		}
		
		_glow.alpha = 0;

		_buttonMissing.y	-= 1000;	// Hide below bottom of the screen
		_buttonGuess.y		-= 1000;	// Hide below bottom of the screen
		
		_buttonMissing.disable();
		_buttonGuess.disable();
		
		// Force update of all objects to prevent single frame jumping
		_elementManager.update(0);
	}
	
	
	// --------------------------------------------------
	// TRANSITIONS: OPEN
	// --------------------------------------------------
	// the buttons rise from below the screen, where _buildScreen put them
	protected override void _openScreen() {
		// Staggered rise delays: with Plant the tweens start at 0.15, 0.2 and 0.25 s; without it
		// Guess starts at 0.15 and Missing at 0.2.
		float delay = 0.15f;
		if (_buttonPlant != null) {
			_tween.timer(0.05f).onComplete(_startButtonPlantAnimation);
			// Adding 1000 undoes the -1000 from _buildScreen, e.g. Plant goes from -1050 back to
			// -50.
			_tween.tween(_buttonPlant, 0.2f, new Dictionary<string, float>() {{"y", _buttonPlant.y + 1000f}}, true, EASE.EASE_LINEAR, delay, "intro_plant");
			delay += 0.05f;
		}
		// Intro animations fire at 0.05 (Plant), 0.1 (Guess) and 0.15 s (Missing), so each button
		// starts its intro before its rise tween begins.
		_tween.timer(0.1f).onComplete(_startButtonGuessAnimation);
		_tween.timer(0.15f).onComplete(_startButtonMissingAnimation);
		_tween.tween(_buttonGuess, 0.2f, new Dictionary<string, float>() {{"y", _buttonGuess.y + 1000f}}, true, EASE.EASE_LINEAR, delay, "intro_guess");
		_tween.tween(_buttonMissing, 0.2f, new Dictionary<string, float>() {{"y", _buttonMissing.y + 1000f}}, true, EASE.EASE_LINEAR, delay + 0.05f, "intro_missing");
		_tween.timer(1f).onComplete(_onOpenComplete);
	}
	
	// screen has animated in
	protected override void _onOpenComplete(params System.Object[] parameters) {
		// false skips the attention sound on this first prompt, which also starts the glow
		// sequence.
		base._onOpenComplete(parameters);
		// Start repeating sound
		_triggerResponse(false);
	}
	
	// Kick off button animations
	private void _startButtonPlantAnimation(params System.Object[] parameters) {
		_buttonPlant.doIntroAnimation();
	}
	private void _startButtonGuessAnimation(params System.Object[] parameters) {
		_buttonGuess.doIntroAnimation();
	}
	private void _startButtonMissingAnimation(params System.Object[] parameters) {
		_buttonMissing.doIntroAnimation();
	}
	
	// screen has animated in
	protected override void _onScreenOpen() {
		_buttonMissing.enable();
		_buttonGuess.enable();
		
		if (_selectedDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER) {
			_buttonPlant.enable();
		}
	}
	
	// screen has animated out completely
	protected override void _onCloseComplete(params System.Object[] parameters) {
		// Only a non-zero stored game, set by a click handler, moves on to the games flow.
		if (SoltaRa.instance.getInt(CLOUD.INT_SELECTED_GAME) != 0) {
			ConstantsEvent.dispatchFlowEvent(FLOW.ENTER_GAMES);
		}
		base._onCloseComplete(parameters);
	}
	
	
	// --------------------------------------------------
	// UPDATE
	// --------------------------------------------------
	public override void update(float dt) {
		// Repeat countdown: at zero it replays the prompt with the attention sound and restarts
		// the glow sequence, then stays idle until _resetRepeatTimer sets it again.
		if (_timer > 0) {
			_timer -= dt;
			if (_timer <= 0) {
				_triggerResponse(true);
			}
		}
		
		if (_voGlowTimer > 0) {
			_voGlowTimer -= dt;
			if (_voGlowTimer <= 0) {
				_goToNextGlow();
			}
		}

		// Restarts itself after each expiry, so once _showGlowAtMissing arms it a wiggle is
		// attempted every 4 s.
		if (_wiggleTimer > 0) {
			_wiggleTimer -= dt;
			if (_wiggleTimer <= 0) {
				_wiggleRandomButton();
				_wiggleTimer = _WIGGLE_TIME;
			}
		}
		
		base.update(dt);
	}
	
	
	// --------------------------------------------------
	// EVENT: BUTTON
	// --------------------------------------------------
	private void _handleClickButtonMissing(WMEvent wmEvent) 			{
		// Clicks are ignored unless the screen is in the OPEN state.
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}
		
		// Stores 1; _onCloseComplete reads this key to decide whether to enter the games flow.
		SoltaRa.instance.setInt(CLOUD.INT_SELECTED_GAME, (int)GAME_TYPE.MISSING);

		// Track
		var conv = ConstantsApp.requestAnalytics();
		// Logs one GameSelect event whose Game Name parameter names the chosen game.
		string eventName = "GameSelect";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Game Name", "What's Missing");
		conv.LogEvent(eventName, eventParams);		

		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU_GAME);
		
	}
	
	private void _handleClickButtonGuess(WMEvent wmEvent) 				{
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}
		
		// Same steps as the Missing handler, storing 2 and logging the Guess name.
		SoltaRa.instance.setInt(CLOUD.INT_SELECTED_GAME, (int)GAME_TYPE.GUESS);

		// Track
		var conv = ConstantsApp.requestAnalytics();
		string eventName = "GameSelect";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Game Name", "Guess Which Food");
		conv.LogEvent(eventName, eventParams);		

		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU_GAME);
	}
	
	private void _handleClickButtonPlant(WMEvent wmEvent) 				{
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}
		
		SoltaRa.instance.setInt(CLOUD.INT_SELECTED_GAME, (int)GAME_TYPE.PLANT);

		// Track
		var conv = ConstantsApp.requestAnalytics();
		string eventName = "GameSelect";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Game Name", "Plant to Plate");
		conv.LogEvent(eventName, eventParams);		

		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU_GAME);
	}
	
	
	
	// --------------------------------------------------
	// TIMER: VO
	// --------------------------------------------------
	private void _resetRepeatTimer(params System.Object[] parameters) {
		// Arms the repeat countdown; called by the last glow clip's callback and by every input
		// event.
		_timer = _REPEAT_TIME;
	}

	private void _resetGlowTimer(params System.Object[] parameters) {
		// Callback for the prompt and for the Plant and Guess clips; update calls _goToNextGlow
		// 0.6 s after it.
		_voGlowTimer = _VO_GLOW_TIME;
	}
	
	
	// --------------------------------------------------
	// VO & GLOW
	// --------------------------------------------------
	private void _goToNextGlow() {
		// Toddler trace: _triggerResponse sets index 1, so the steps are Guess then Missing, and
		// Missing's callback arms the repeat timer instead of the glow timer, ending the chain.
		switch (_voGlowIndex) {
			case 0: _showGlowAtPlant();		break;
			case 1: _showGlowAtGuess();		break;
			case 2: _showGlowAtMissing();	break;
		}
		_voGlowIndex++;
	}
	
	private void _triggerResponse(bool attention = false) {
		if (_selectedDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER) {
			// Preschoolers start at Plant; toddlers skip to Guess because they have no Plant
			// button.
			_voGlowIndex = 0;
		} else {
			_voGlowIndex =1;
		}
		if (attention) {
			ConstantsLocalization.playSound(SOUND.A_attention);
		}
		// Clears queued clips and plays the prompt; its _resetGlowTimer callback schedules the
		// first glow step.
		VOManager.instance.clearQueueAndPlay(SOUND.VO_010, VO_QUEUE_ID.DEFAULT, 1, _resetGlowTimer);
	}
	
	private void _showGlowAtPlant() {
		VOManager.instance.queueClip(SOUND.VO_134, VO_QUEUE_ID.DEFAULT, 1, _resetGlowTimer);
		_showGlowAtXY(_buttonPlant.x + 5, _buttonPlant.y );
	}
	
	private void _showGlowAtGuess() {
		VOManager.instance.queueClip(SOUND.VO_136, VO_QUEUE_ID.DEFAULT, 1, _resetGlowTimer);
		
		// Offset from the button differs per layout: 10 in x for preschooler, 15 for toddler.
		switch (_selectedDifficulty) {
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER: {
				_showGlowAtXY(_buttonGuess.x + 10, _buttonGuess.y + 5);
			} break;
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER: {
				_showGlowAtXY(_buttonGuess.x + 15, _buttonGuess.y + 5);
			} break;
		} 
	}
	
	private void _showGlowAtMissing() {
		// Last clip of the sequence: its callback arms the repeat timer instead of another glow
		// step.
		VOManager.instance.queueClip(SOUND.VO_135, VO_QUEUE_ID.DEFAULT, 1, _resetRepeatTimer);
		
		switch (_selectedDifficulty) {
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER: {
				_showGlowAtXY(_buttonMissing.x + 10, _buttonMissing.y + 5);
			} break;
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER: {
				_showGlowAtXY(_buttonMissing.x + 15, _buttonMissing.y + 5);
			} break;
		} 

		_wiggleTimer = _WIGGLE_TIME;
	}
	
	private void _showGlowAtXY(float x, float y) {
		// dispose sets _glow to null; this check skips the glow then.
		if (_glow != null) {
			_glow.pos.to(x, y);
			
			// Fades in over 0.2 s; the second tween fades it out after a 0.5 s delay.
			_tween.tween(_glow, 0.2f, new Dictionary<string, float>() { { "alpha", 1f } },	true,	EASE.EASE_QUAD_IN, 	0f, "glow");
			_tween.tween(_glow, 0.2f, new Dictionary<string, float>() { { "alpha", 0f } },	false,	EASE.EASE_QUAD_OUT, 	0.5f, "glow");
		}
	}
	
	// using your wonderful knowledge of current gaming trends, how many times will a
	// 6 month old child just randomly segmash keyboard buttons while playing an educational game?
	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer) {
		// Any input pushes the repeat prompt back to a full 15 s, whatever the screen state.
		_resetRepeatTimer();
	}
	
	private void _wiggleRandomButton() {
		// No wiggle while the repeat countdown is idle, which includes the time between its expiry
		// and the end of the replayed glow sequence.
		if (_timer <= 0) {
			return;
		}

		// With index 0 and _lastWiggleIndex -1, the first wiggle always picks Guess in both
		// layouts.
		int index = 0;
		
		if (_selectedDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER) {
			// Redraws until the index differs from the last, so the same button never wiggles
			// twice in a row.
			while (index == _lastWiggleIndex) {
				index = SoltaRa.instance.random.getRandomInt(0, 2);
			}
		} else {
			// Toddlers alternate Guess and Missing: 0, 1, 0, 1.
			switch (_lastWiggleIndex) {
				case 0: { index = 1; } break;
				case 1: { index = 0; } break;
			}
		}
		
		_lastWiggleIndex = index;


		switch(index) {
			case 0: { _buttonGuess.wiggle(); } break;
			case 1: { _buttonMissing.wiggle(); } break;
			case 2: { _buttonPlant.wiggle(); } break;
		}
		
		
	}
	
}
