/*
 * Shows the main mode menu: four mode buttons plus a music navigation button. It records which
 * mode button the player taps, and the matching flow event is sent once the screen has closed.
 * Build places the mode buttons 1000 units off their resting height and disables every button;
 * opening tweens them into place, and one second later a voiced prompt begins. The prompt runs
 * through VO completion callbacks and the countdowns in update. Each clip's end arms a short glow
 * delay, each glow highlights the next button, and the last clip arms a ten second repeat that any
 * input pushes back. While the connection screen is open the countdowns are disarmed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenMenu : ScreenBase
{
	//--------------------------------------
	// CONSTANTS
	//--------------------------------------

	private const float _START_FREE_PLAY_Y		= -125f;
	/// <summary>
	/// The _START_*_Y values are the resting heights the open tweens return the buttons to; X stays
	/// fixed at -175 or 175 as set in _buildScreen.
	/// </summary>
	private const float _START_RECIPES_Y		=  125f;
	private const float _START_MUSIC_Y			=  125f;
	private const float _START_GAMES_Y			= -125f;
	private const float _START_TRAY_Y			=    0f;
	private const float _START_TRAY_SCALE		=    1f;
	/// <summary>
	/// _REPEAT_TIME is the idle time before the whole prompt replays with an attention sound,
	/// _VO_GLOW_TIME the pause after a clip before the next glow, and _WIGGLE_TIME the gap between
	/// random wiggles.
	/// </summary>
	private const float _REPEAT_TIME			=   10f;
	private const float _VO_GLOW_TIME			= 0.75f;
	private const float _WIGGLE_TIME			=    4f;

	//--------------------------------------
	// MEMBERS
	//--------------------------------------

	private Main.WORLD_TRANSITION_STATE _worldTransitionState;
	/// <summary>
	/// Parent of every button and of the glow, so a button's x and y can be copied straight onto
	/// the glow.
	/// </summary>
	private Element _tray;

	private ButtonMenuFreePlay _buttonFreePlay;
	private ButtonMenuRecipes _buttonRecipes;
	private ButtonMenuMusic _buttonMusic;
	private ButtonMenuGames _buttonGames;

	private ButtonNavigationMusic _buttonNavMusic;

	private Element _glow;

	/// <summary>
	/// Written by a click handler just before CLOSE_MENU is dispatched, then read in
	/// _onCloseComplete to pick the next flow.
	/// </summary>
	private MENU_TYPE _selectedMenu;

	/// <summary>
	/// A countdown is idle at zero or below, because update only decrements positive values;
	/// setting one to zero disarms it.
	/// </summary>
	private float _wiggleTimer;
	private float _timer;

	private float _voGlowTimer;
	/// <summary>
	/// Counts the glows shown in the current prompt: 0 to 3 each pick a button, and higher values
	/// do nothing until _triggerResponse resets it.
	/// </summary>
	private int _voGlowIndex;
	/// <summary>
	/// -1 means no button has wiggled yet.
	/// </summary>
	private int _lastWiggleIndex;

	/// <summary>
	/// True while the connection screen is open; update then skips all three countdowns.
	/// </summary>
	private bool _isConnectionOpen;

	//--------------------------------------
	// INITIALIZATION
	//--------------------------------------

	public ScreenMenu(SCREEN id, Transform parent) : base(id, parent)
	{
	}

	public override void dispose()
	{
		// Stops the default VO queue, which the prompt fills, before the screen is torn down.
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);

		base.dispose();

		_tray = null;
		_buttonFreePlay = null;
		_buttonRecipes = null;
		_buttonMusic = null;
		_buttonGames = null;
		_buttonNavMusic = null;

		_glow = null;
	}

	protected override void _buildScreen()
	{
		// The stored transition state decides in _onOpenComplete whether the voiced prompt starts.
		_worldTransitionState = (Main.WORLD_TRANSITION_STATE)SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE);

		_isConnectionOpen = false;
		_timer = 0f;
		_voGlowTimer = 0f;
		_voGlowIndex = 0;
		_wiggleTimer = 0f;

		_lastWiggleIndex = -1;

		_tray = _elementManager.addElement<Element>(new Element(ASSET.NONE, "Element", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));

		_buttonNavMusic = _tray.addElement<ButtonNavigationMusic>(new ButtonNavigationMusic(_tween, ConstantsApp.STAGE_CENTER_X - 50f, -220f, -3f));
		_buttonNavMusic.setOverrideScale(0.75f, 0.75f, 1f);

		_buttonFreePlay = _tray.addElement<ButtonMenuFreePlay>(new ButtonMenuFreePlay(_tween, -175f, _START_FREE_PLAY_Y, 0f));
		_buttonFreePlay.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonFreePlay);

		_buttonRecipes = _tray.addElement<ButtonMenuRecipes>(new ButtonMenuRecipes(_tween, -175f, _START_RECIPES_Y, 0f));
		_buttonRecipes.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonRecipes);

		_buttonMusic = _tray.addElement<ButtonMenuMusic>(new ButtonMenuMusic(_tween, 175f, _START_MUSIC_Y, 0f));
		_buttonMusic.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonMusic);

		_buttonGames = _tray.addElement<ButtonMenuGames>(new ButtonMenuGames(_tween, 175f, _START_GAMES_Y, 0f));
		_buttonGames.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonGames);

		_glow = _tray.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.ui_menu_glow, "Element", 0f, 0f, 0.1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_glow.alpha = 0f;

		// Each mode button is shifted 1000 units so _openScreen can tween it back to its
		// _START_*_Y value; the nav button likewise starts at zero scale for its pop-in.
		_buttonFreePlay.y -= 1000f;
		_buttonGames.y -= 1000f;
		_buttonMusic.y -= 1000f;
		_buttonRecipes.y -= 1000f;

		_buttonNavMusic.scaleX = _buttonNavMusic.scaleY = 0f;

		// The buttons stay disabled through the intro and are enabled in _onScreenOpen.
		_buttonFreePlay.disable();
		_buttonRecipes.disable();
		_buttonMusic.disable();
		_buttonGames.disable();
		_buttonNavMusic.disable();

		// One zero-length update applies the offsets and zero scale before the open tweens run.
		_elementManager.update(0f);
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		// These two events disarm and then restart the prompt.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.CONNECTION_SCREEN_CLOSED, _onConnectionScreenClosed);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.CONNECTION_SCREEN_OPENED, _onConnectionScreenOpened);
	}

	protected override void _removeEventListeners()
	{
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.CONNECTION_SCREEN_CLOSED, _onConnectionScreenClosed);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.CONNECTION_SCREEN_OPENED, _onConnectionScreenOpened);
		base._removeEventListeners();
	}

	// the buttons rise from below the screen, where _buildScreen put them
	protected override void _openScreen()
	{
		// Schedule in seconds: intro animations at 0.05 to 0.2, then position tweens of 0.2 each
		// starting at 0.15 to 0.3 (the last ends near 0.5), then the nav pop-in at 0.35, and
		// _onOpenComplete at 1.0.
		_tween.timer(0.05f).onComplete(_startButtonFreePlayAnimation);
		_tween.timer(0.1f).onComplete(_startButtonGamesAnimation);
		_tween.timer(0.15f).onComplete(_startButtonMusicAnimation);
		_tween.timer(0.2f).onComplete(_startButtonRecipeAnimation);
		_tween.tween(_buttonFreePlay, 0.2f, new Dictionary<string, float>() {{"y", _START_FREE_PLAY_Y}}, true, EASE.EASE_LINEAR, 0.15f, "intro_1");
		_tween.tween(_buttonGames, 0.2f, new Dictionary<string, float>() {{"y", _START_GAMES_Y}}, true, EASE.EASE_LINEAR, 0.2f, "intro_2");
		_tween.tween(_buttonMusic, 0.2f, new Dictionary<string, float>() {{"y", _START_MUSIC_Y}}, true, EASE.EASE_LINEAR, 0.25f, "intro_3");
		_tween.tween(_buttonRecipes, 0.2f, new Dictionary<string, float>() {{"y", _START_RECIPES_Y}}, true, EASE.EASE_LINEAR, 0.3f, "intro_4");
		_tween.timer(0.35f).onComplete(_enterNavMusicButton);
		_tween.timer(1f).onComplete(_onOpenComplete);
	}

	protected override void _onOpenComplete(params object[] parameters)
	{
		base._onOpenComplete(parameters);


		// After a disconnect the prompt is not started here; in every other state it starts
		// without the attention sound.
		switch (_worldTransitionState)
		{
			case Main.WORLD_TRANSITION_STATE.TO_MENUS_ON_DISCONNECT:
				break;

			default:
				_triggerResponse(false);
				break;
		}
	}

	//--------------------------------------
	// EVENT HANDLERS
	//--------------------------------------

	private void _enterNavMusicButton(params object[] parameters)
	{
		WMTweenUtils.easePopIn(_buttonNavMusic, _tween);
	}

	private void _startButtonRecipeAnimation(params object[] parameters)
	{
		_buttonRecipes.doIntroAnimation();
	}

	private void _startButtonMusicAnimation(params object[] parameters)
	{
		_buttonMusic.doIntroAnimation();
	}

	private void _startButtonFreePlayAnimation(params object[] parameters)
	{
		_buttonFreePlay.doIntroAnimation();
	}

	private void _startButtonGamesAnimation(params object[] parameters)
	{
		_buttonGames.doIntroAnimation();
	}

	protected override void _onScreenOpen()
	{
		_buttonFreePlay.enable();
		_buttonRecipes.enable();
		_buttonMusic.enable();
		_buttonGames.enable();
		_buttonNavMusic.enable();
	}

	protected override void _onCloseComplete(params object[] parameters)
	{
		// The stored choice becomes a flow event only after the close has finished, and the base
		// completion runs after that.
		switch(_selectedMenu)
		{
			case MENU_TYPE.FREE_PLAY: ConstantsEvent.dispatchFlowEvent(FLOW.ENTER_FREE_PLAY); break;
			case MENU_TYPE.GAMES:     ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_GAME_DIFFICULTY_MENU); break;
			case MENU_TYPE.MUSIC:     ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_MUSIC_MENU); break;
			case MENU_TYPE.RECIPES:   ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_RECIPES_MENU); break;
		}

		base._onCloseComplete(parameters);
	}

	public override void update(float dt)
	{
		// Each countdown fires once when it crosses zero.
		if(!_isConnectionOpen)
		{
			if (_timer > 0f)
			{
				_timer -= dt;
				// Ten idle seconds after the music clip or the last input, the prompt replays with
				// the attention sound.
				if (_timer <= 0f)
					_triggerResponse(true);
			}

			if (_voGlowTimer > 0f)
			{
				_voGlowTimer -= dt;

				if (_voGlowTimer <= 0f)
					_goToNextGlow();
			}

			if(_wiggleTimer > 0f)
			{
				_wiggleTimer -= dt;
				if(_wiggleTimer <= 0f)
				{
					// The wiggle timer re-arms itself every _WIGGLE_TIME seconds;
					// _wiggleRandomButton does nothing while the repeat timer is not running.
					_wiggleRandomButton();
					_wiggleTimer = _WIGGLE_TIME;
				}
			}

		}
		base.update(dt);
	}

	private void _handleClickButtonFreePlay(WMEvent wmEvent)
	{
		// A tap counts only when this screen is on top and in the OPEN state; the other three
		// handlers use the same guard.
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.requestAnalytics().LogEvent("ModeSelect", new Dictionary<string, string> { {"ModeSelect", "Free Play"} });
		_selectedMenu = MENU_TYPE.FREE_PLAY;
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU);
	}

	private void _handleClickButtonRecipes(WMEvent wmEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.requestAnalytics().LogEvent("ModeSelect", new Dictionary<string, string> { {"ModeSelect", "Recipes"} });
		_selectedMenu = MENU_TYPE.RECIPES;
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU);
	}

	private void _handleClickButtonMusic(WMEvent wmEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.requestAnalytics().LogEvent("ModeSelect", new Dictionary<string, string> { {"ModeSelect", "Music"} });
		_selectedMenu = MENU_TYPE.MUSIC;
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU);
	}

	private void _handleClickButtonGames(WMEvent wmEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.requestAnalytics().LogEvent("ModeSelect", new Dictionary<string, string> { {"ModeSelect", "Games"} });
		_selectedMenu = MENU_TYPE.GAMES;
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU);
	}

	/// <summary>
	/// Called when the music clip ends and on every input, so the prompt replays only after ten
	/// seconds without input.
	/// </summary>
	private void _resetRepeatTimer(params object[] parameters)
	{
		_timer = _REPEAT_TIME;
	}

	private void _resetGlowTimer(params object[] parameters)
	{
		_voGlowTimer = _VO_GLOW_TIME;
	}

	/// <summary>
	/// Runs when the glow delay expires: 0 is free play, 1 games, 2 recipes and 3 music. Each
	/// clip's end arms the delay for the next glow.
	/// </summary>
	private void _goToNextGlow()
	{
		switch (_voGlowIndex)
		{
			case 0: _showGlowAtFreePlay();  						break;
			case 1: _showGlowAtGames();  							break;
			case 2: _showGlowAtRecipes();  							break;
			case 3: _showGlowAtMusic();  							break;
			default: break;
		}

		++_voGlowIndex;
	}

	/// <summary>
	/// Restarts the prompt from its first glow. It clears queued clips and plays VO_010, whose end
	/// arms the 0.75 s delay. Trace: VO_010 ends, free play glows with VO_011b 0.75 s later, then
	/// games and recipes the same way, then music, whose clip arms the repeat instead.
	/// </summary>
	private void _triggerResponse(bool attention=false)
	{
		_voGlowIndex = 0;
		if(attention)
			ConstantsLocalization.playSound(SOUND.A_attention);

		VOManager.instance.clearQueueAndPlay(SOUND.VO_010, VO_QUEUE_ID.DEFAULT, 1f, _resetGlowTimer);
	}

	private void _showGlowAtFreePlay(params object[] parameters)
	{
		VOManager.instance.queueClip(SOUND.VO_011b, VO_QUEUE_ID.DEFAULT, 1f, _resetGlowTimer);
		_showGlowAtXY(_buttonFreePlay.x, _buttonFreePlay.y);
	}

	private void _showGlowAtGames()
	{
		VOManager.instance.queueClip(SOUND.VO_012b, VO_QUEUE_ID.DEFAULT, 1f, _resetGlowTimer);
		_showGlowAtXY(_buttonGames.x, _buttonGames.y);
	}

	private void _showGlowAtRecipes()
	{
		VOManager.instance.queueClip(SOUND.VO_013b, VO_QUEUE_ID.DEFAULT, 1f, _resetGlowTimer);
		_showGlowAtXY(_buttonRecipes.x, _buttonRecipes.y);
	}

	/// <summary>
	/// This is the last step: its clip arms the repeat timer instead of another glow, and wiggles
	/// begin four seconds from now.
	/// </summary>
	private void _showGlowAtMusic()
	{
		VOManager.instance.queueClip(SOUND.VO_014b, VO_QUEUE_ID.DEFAULT, 1f, _resetRepeatTimer);
		_showGlowAtXY(_buttonMusic.x, _buttonMusic.y);
		_wiggleTimer = _WIGGLE_TIME;
	}

	/// <summary>
	/// Moves the glow onto the button and fades it in over 0.2 s; the second tween, given a 0.5
	/// delay, fades it back out.
	/// </summary>
	private void _showGlowAtXY(float x, float y)
	{
		if (_glow != null)
		{
			_glow.pos.to(x, y, 0f);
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

	/// <summary>
	/// Any input of any type or phase resets the repeat timer to ten seconds, even before the
	/// prompt has finished.
	/// </summary>
	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		_resetRepeatTimer();
	}

	private void _wiggleRandomButton()
	{
		// No wiggle happens unless the repeat timer is running.
		if (_timer <= 0f) return;

		// index starts at 0, so the loop draws only when the last wiggle was index 0; otherwise
		// button 0 is chosen. Mapping: 0 free play, 1 games, 2 music, 3 recipes.
		int index = 0;

		//Loop until we get a non-repeat
		while (index == _lastWiggleIndex)
			index = SoltaRa.instance.random.getRandomInt(0, 3);

		_lastWiggleIndex = index;

		switch (index)
		{
			case 0: _buttonFreePlay.wiggle(); break;
			case 1: _buttonGames.wiggle(); break;
			case 2: _buttonMusic.wiggle(); break;
			case 3: _buttonRecipes.wiggle(); break;
		}
	}

	//--------------------------------------
	// CONNECTION EVENT HANDLERS
	//--------------------------------------
	private void _onConnectionScreenOpened(WMEvent pEvent)
	{
		// Zeroing the timers disarms them instead of pausing them, so the prompt does not resume
		// where it stopped.
		_isConnectionOpen = true;
		_timer = 0f;
		_voGlowTimer = 0f;
		_wiggleTimer = 0f;
		_voGlowIndex = 0;
	}

	private void _onConnectionScreenClosed(WMEvent pEvent)
	{
		_isConnectionOpen = false;
		// Closing the connection screen restarts the prompt from VO_010, without the attention
		// sound.
		_triggerResponse(false);
	}
}
