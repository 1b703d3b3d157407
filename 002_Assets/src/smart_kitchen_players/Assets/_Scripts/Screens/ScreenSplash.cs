/*
 * Shows the app's splash screen: two logo animations, a kitchen image, a start button, music,
 * settings and privacy-policy buttons, and five vegetable and fruit characters. _buildScreen
 * creates everything, then _resetAllElements parks it off-stage, hidden and disabled. _openScreen
 * slides and pops the elements in on a fixed schedule, and _onScreenOpen enables the buttons. The
 * character intros begin only when a TRIGGER_SPLASH_ANIMATION event arrives; _updateOpen then
 * plays them one per timer step. The settings button sends the user through the age gate, and
 * AGE_GATE_CLOSED replays the entrance on this same screen instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenSplash : ScreenBase
{
	/// <summary>
	/// Resting positions. _KITCHEN_X is the kitchen's own x, and it is also the distance of the
	/// Smart Kitchen logo and the start button from the stage's left edge.
	/// </summary>
	private const float _IXSALIX_Y = -175.0f;
	private const float _SMART_KITCHEN_Y = -95.0f;
	private const float _PLAY_BUTTON_Y = 125.0f;
	private const float _KITCHEN_X = 200.0f;
	private const float _KITCHEN_Y = 0.0f;

	private Element _trayTitle;
	private Element _charContainer;

	private ButtonStart _buttonStart;
	private ButtonNavigationMusic _buttonMusic;
	private ButtonNavigationSettings _buttonSettings;
	private ButtonPrivacyPolicy _buttonPrivacyPolicy;

	private SplashKitchen _kitchen;
	private SpineAnimatedElement _animationIxsaLix;
	private SpineAnimatedElement _animationSmartKitchen;
	/// <summary>
	/// Seconds left until the next character intro; zero or below means no intro is pending.
	/// </summary>
	private float _timer;
	/// <summary>
	/// Which character plays next, from 0 to 4 in the order of _doCharacterIntro.
	/// </summary>
	private int _characterIntroIndex;
	/// <summary>
	/// Lets the intro sequence start only once. Only _buildScreen clears it, so reopening after the
	/// age gate does not replay the intros.
	/// </summary>
	private bool _flagCharactersStarted;

	private CarrotCharacterSplash _carrotCharacter;
	private TomatoCharacterSplash _tomatoCharacter;
	private BroccoliCharacterSplash _broccoliCharacter;
	private AppleCharacterSplash _appleCharacter;
	private CornCharacterSplash _cornCharacter;

	public ScreenSplash(SCREEN id, Transform parent)
		: base(id, parent)
	{
		_timer = 0.0f;
		_characterIntroIndex = 0;
	}

	public override void dispose()
	{
		// Tweens and timers are stopped first so that a pending callback such as _enterButtons or
		// _goToAgeGate cannot run after the fields below are set to null.
		_tween.stopAllTweens();

		base.dispose();

		_carrotCharacter = null;
		_tomatoCharacter = null;
		_broccoliCharacter = null;
		_appleCharacter = null;
		_cornCharacter = null;

		_buttonStart = null;
		_buttonMusic = null;
		_buttonSettings = null;
		_buttonPrivacyPolicy = null;

		_trayTitle = null;
		_charContainer = null;

		_animationIxsaLix = null;
		_animationSmartKitchen = null;

		_tween = null;
		_kitchen = null;
	}//..dispose

	protected override void _buildScreen()
	{
		_flagCharactersStarted = false;

		// Empty containers with no asset. _charContainer parents the five characters, so they all
		// move together when its x is tweened.
		_trayTitle = _elementManager.addElement<Element>
		(
			new Element(ASSET.NONE,
						"Element",
			 			0.0f,
						-100.0f,
						0.0f,
						0.0f,
						0.0f,
						0.0f,
						1.0f,
						0.0f,
						0.0f,
						0.0f)
		);
		_charContainer = _elementManager.addElement<Element>
		(
			 new Element(ASSET.NONE,
						 "Element",
			 			 0.0f,
						 0.0f,
						 0.0f,
						 0.0f,
						 0.0f,
						 0.0f,
						 1.0f,
						 0.0f,
						 0.0f,
						 0.0f)
		);

		// Both logos are placed relative to the left edge of the stage (-STAGE_CENTER_X).
		_animationIxsaLix = _elementManager.addElement<SpineAnimatedElement>(new SpineAnimatedElement(ASSET.StartIxsaLix,
																										  "SpineAnimatedElement",
																										  -ConstantsApp.STAGE_CENTER_X + 225.0f, _IXSALIX_Y));
		_animationSmartKitchen = _elementManager.addElement<SpineAnimatedElement>(new SpineAnimatedElement(ASSET.StartSmartKitchen,
																										   "SpineAnimatedElement",
																										   -ConstantsApp.STAGE_CENTER_X + _KITCHEN_X,
																										   _SMART_KITCHEN_Y));

		_kitchen = _elementManager.addElement<SplashKitchen>(new SplashKitchen(_tween, "KitchenIPad", _KITCHEN_X, _KITCHEN_Y, 0.0f));
		_buttonStart = _elementManager.addElement<ButtonStart>(new ButtonStart(_tween, -ConstantsApp.STAGE_CENTER_X + _KITCHEN_X, _PLAY_BUTTON_Y));
		_buttonStart.dispatcher.addEventListener(EVENT.CLICK, _handleButtonStartClick);

		// The navigation buttons sit in a row from the right edge. Padding is negative, so
		// settings lands 80 units left of music.
		float xPos = ConstantsApp.STAGE_CENTER_X - 50f;
		float yPos = -220f;
		float zPos = -3f;
		float padding = -80f;

		_buttonMusic = _elementManager.addElement<ButtonNavigationMusic>(new ButtonNavigationMusic(_tween, xPos, yPos, zPos));
		_buttonMusic.setOverrideScale(0.75f, 0.75f, 1f);
		
		xPos += padding;
		_buttonSettings = _elementManager.addElement<ButtonNavigationSettings>(new ButtonNavigationSettings(_tween, xPos, yPos, zPos));
		_buttonSettings.setOverrideScale(0.75f, 0.75f, 1f);
		_buttonSettings.dispatcher.addEventListener(EVENT.CLICK, _handleButtonSettingsClick);

		_buttonPrivacyPolicy = _elementManager.addElement<ButtonPrivacyPolicy>(new ButtonPrivacyPolicy(_tween, ConstantsApp.STAGE_WIDTH / 2f - 100f, 240, -3));
		_buttonPrivacyPolicy.dispatcher.addEventListener(EVENT.CLICK, _handleButtonPrivacyPolicyClick);


		// The characters are children of _charContainer, so their positions are relative to it.
		// They share nearly the same spot and are layered by z from -3 to -1.
		_carrotCharacter = _charContainer.addElement<CarrotCharacterSplash>
		(
		   new CarrotCharacterSplash(_tween,
									 "CarrotCharacterSplash",
 			                         ConstantsApp.STAGE_WIDTH / 2f + 175f,
									 270f,
									 -3.0f,
									 0f,
									 0f,
									 0f,
									 0.5f)
		);

		_tomatoCharacter = _charContainer.addElement<TomatoCharacterSplash>
		(
		   new TomatoCharacterSplash(_tween,
									 "TomatoCharacterSplash",
 			                         ConstantsApp.STAGE_WIDTH / 2f + 175f,
									 270f,
									 -2.0f,
									 0f,
									 0f,
									 0f,
									 0.4f)
		);
		
        _broccoliCharacter = _charContainer.addElement<BroccoliCharacterSplash>
		(
		   new BroccoliCharacterSplash(_tween,
									   "BroccoliCharacterSplash",
			                           ConstantsApp.STAGE_WIDTH / 2f + 155f,
										230f,
									   -1.0f,
									   0f,
									   0f,
									   0f,
									   0.4f)
		);
		
        _appleCharacter = _charContainer.addElement<AppleCharacterSplash>
		(
		   new AppleCharacterSplash(_tween,
									"AppleCharacterSplash",
 			                        ConstantsApp.STAGE_WIDTH / 2f + 175f,
									270f,
									-2.0f,
									0f,
									0f,
									0f,
									0.4f)
		);
		
        _cornCharacter = _charContainer.addElement<CornCharacterSplash>
		(
		   new CornCharacterSplash(_tween,
								   "CornCharacterSplash",
 			                       ConstantsApp.STAGE_WIDTH / 2f + 175f,
									255f,
								   -1.0f,
									0f,
									0f,
									0f,
									0.5f)
		);

		// After building, every element is parked and all buttons are disabled so nothing can be
		// clicked before the screen opens. A zero-length update then processes the reset values
		// right away.
		_resetAllElements();

		_buttonStart.disable();
		_buttonMusic.disable();
		_buttonSettings.disable();
		_buttonPrivacyPolicy.disable();

		_elementManager.update(0.0f);
	}//..buildScreen

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SoltaRa.instance.dispatcher.addEventListener(EVENT.ON_APPLICATION_FOCUS, _onApplicationFocus);

		// Any transition opening over the splash requests an immediate splash close.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.TRIGGER_SPLASH_ANIMATION, _onTriggerSplashAnimation);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.TRANSITION_OPEN, _onTransitionOpen);

		SoltaRa.instance.dispatcher.addEventListener(EVENT.TRIGGER_SCREEN_CLOSE, _onTriggerCloseScreen);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.AGE_GATE_CLOSED, _onAgeGateClosed);
	}//..addEventListeners

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.ON_APPLICATION_FOCUS, _onApplicationFocus);

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.TRIGGER_SPLASH_ANIMATION, _onTriggerSplashAnimation);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.TRANSITION_OPEN, _onTransitionOpen);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.TRIGGER_SCREEN_CLOSE, _onTriggerCloseScreen);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.AGE_GATE_CLOSED, _onAgeGateClosed);
	}//..removeEventListeners

	private void _onApplicationFocus(WMEvent wmEvent)
	{
	}//..onApplicationFocus

	private void _onDebugClicked(WMEvent wmEvent)
	{
		// Like every click handler here, this ignores input unless the screen is on top and fully
		// OPEN.
		if (_isOnTop == false || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		SaveData.Save();
	}//..onDebugClicked

	private void _handleButtonStartClick(WMEvent wmEvent)
	{
		if (_isOnTop == false || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_SPLASH_TO_INTRO);
	}//..handleButtonStartClick

	private void _handleButtonPrivacyPolicyClick(WMEvent wmEvent)
	{
		if (_isOnTop == false || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_PRIVACY_POLICY);
	}//..handleButtonPrivacyPolicyClick

	private void _handleButtonSettingsClick(WMEvent wmEvent)
	{
		if (_isOnTop == false || _state != SCREEN_STATE.OPEN)
		{
			return;
		}


		// Settings does not open directly; the screen animates out and then opens the age gate.
		_hideAllElementsToAgeGate();
	}//..handleButtonSettingsClick

	public override void update(float dt)
	{
		base.update(dt);
	}//..update

	protected override void _openScreen()
	{
		_doOpenTweens();
		// The one-second delay covers the staged entrance, whose last timer fires at 0.6 s.
		_tween.timer(1f).onComplete(_onOpenComplete);
	}//..openScreen

	/// <summary>
	/// The buttons are made visible here because _resetAllElements hid them. The params signature
	/// lets this run as a timer callback.
	/// </summary>
	private void _enterButtons(params object[] parameters)
	{
		_buttonMusic.visible = true;
		_buttonSettings.visible = true;
		_buttonPrivacyPolicy.visible = true;

		WMTweenUtils.easePopIn(_buttonMusic, _tween, .35f, 1f, 0.4f);
		WMTweenUtils.easePopIn(_buttonSettings, _tween, .35f, 1f, 0.4f);
		WMTweenUtils.easePopIn(_buttonPrivacyPolicy, _tween, .35f, 1f, 0.4f);
	}

	private void _startButtonStartAnimation(params object[] parameters)
	{
		_buttonStart.visible = true;
		_buttonStart.setAnimation(0, SPINE_ANIM.StartPlayButton_animation, 1f, false);
	}

	protected override void _onScreenOpen()
	{
		_enableButtons();
	}//..onScreenOpen

	/// <summary>
	/// Also used as a timer callback after the age gate closes, which is why it takes params.
	/// </summary>
	private void _enableButtons(params object[] pParams)
	{
		_buttonStart.enable();
		_buttonMusic.enable();
		_buttonSettings.enable();
		_buttonPrivacyPolicy.enable();
	}

	private void _onTriggerCloseScreen(WMEvent wmEvent)
	{
		// TRIGGER_SCREEN_CLOSE is shared by screens, so only the event carrying this screen's id
		// closes it.
		if (wmEvent.data.getValue<SCREEN>("id") == id)
		{
			_doCloseTweens();
		}
	}//..onTriggerCloseScreen

	private void _doOpenTweens()
	{
		// Brings the kitchen in to _KITCHEN_X from the x = 1200 set by _resetAllElements.
		_kitchen.enterFromRight(_KITCHEN_X);

		// The logos tween back up to their resting y. _resetAllElements parks them 1000 units
		// lower, for example from -1175 to -175 for the IxsaLix logo.
		_tween.tween(_animationSmartKitchen, .2f, new Dictionary<string, float>() { { "y", _SMART_KITCHEN_Y } },
					 true, EASE.EASE_LINEAR, 0.2f, "intro_music");
		_tween.tween(_animationIxsaLix, .2f, new Dictionary<string, float>() { { "y", _IXSALIX_Y } },
					 true, EASE.EASE_LINEAR, 0.25f, "intro_recipes");

		_animationIxsaLix.setAnimation(0, SPINE_ANIM.StartIxsaLix_animation, 1f, false);
		_animationSmartKitchen.setAnimation(0, SPINE_ANIM.StartSmartKitchen_animation, 1f, false);
		// Staggered reveal: the start button at 0.5 s, then the navigation buttons at 0.6 s.
		_tween.timer(0.5f).onComplete(_startButtonStartAnimation);
		_tween.timer(0.6f).onComplete(_enterButtons);
	}//..doOpenTweens

	private void _doCloseTweens()
	{
		// Buttons are disabled first so nothing can be clicked during the exit.
		_buttonStart.disable();
		_buttonMusic.disable();
		_buttonSettings.disable();
		_buttonPrivacyPolicy.disable();

		// Exit offsets are relative to the current position: the logos drop 560 units, and the
		// kitchen and characters move right by a full stage width. _resetAllElements restores the
		// logos and kitchen; the character container is only brought back by _tweenInCharacters.
		_tween.tween(_animationIxsaLix, .3f, new Dictionary<string, float>() { { "y", _animationIxsaLix.y - 560f } });
		_tween.tween(_animationSmartKitchen, .3f, new Dictionary<string, float>() { { "y", _animationSmartKitchen.y - 560f } });
		_tween.tween(_kitchen, .3f, new Dictionary<string, float>() { { "x", _kitchen.x + ConstantsApp.STAGE_CENTER_X * 2f } });
		_tween.tween(_charContainer, .3f, new Dictionary<string, float>() { { "x", _charContainer.x + ConstantsApp.STAGE_CENTER_X * 2f } });

		WMTweenUtils.easeBounceOut(_buttonStart, _tween, false);
		WMTweenUtils.easeBounceOut(_buttonMusic, _tween, false);
		WMTweenUtils.easeBounceOut(_buttonSettings, _tween, false);
		WMTweenUtils.easeBounceOut(_buttonPrivacyPolicy, _tween, false);
	}//..doCloseTweens

	private void _onTransitionOpen(WMEvent pEvent)
	{
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_SPLASH_IMMEDIATLY);
	}

	protected override void _onCloseComplete(params object[] parameters)
	{
		base._onCloseComplete(parameters);
	}//..onCloseComplete

	protected override void _updateOpen(float dt)
	{
		base._updateOpen(dt);

		// Worked trace: the trigger sets the timer to 0.5. At 0.5 s the carrot plays and the timer
		// becomes 0.75, then tomato, broccoli, apple and corn follow. Corn plays at 3.5 s, the
		// index becomes 5, the timer is not refilled, and stepping stops. This only runs while the
		// screen is open.
		if (_timer > 0.0f)
		{
			_timer -= dt;
			if (_timer <= 0.0f)
			{
				_doCharacterIntro(_characterIntroIndex);

				_characterIntroIndex++;
				if (_characterIntroIndex <= 4)
				{
					_timer = 0.75f;
				}
			}
		}
	}//..updateOpen

	private void _onTriggerSplashAnimation(WMEvent wmEvent)
	{
		_startCharacterIntro();
	}

	private void _startCharacterIntro()
	{
		// Repeated triggers are ignored once the sequence has started.
		if (_flagCharactersStarted == false)
		{
			_flagCharactersStarted = true;
			_timer = 0.5f;
		}
	}//..StartCharacterIntro

	private void _doCharacterIntro(int charIndex)
	{
		switch (charIndex)
		{
			case 0:
			{
				_carrotCharacter.queueIntro();
				break;
			}

			case 1:
			{
				_tomatoCharacter.queueIntro();
				break;
			}

			case 2:
			{
				_broccoliCharacter.queueIntro();
				break;
			}

			case 3:
			{
				_appleCharacter.queueIntro();
				break;
			}

			case 4:
			{
				_cornCharacter.queueIntro();
				break;
			}
			default:
				break;
		}
	}//..doCharacterIntro

	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		// Closed or covered screens drop the input completely, base handling included.
		if (_isOnTop == false || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		switch(_state)
		{
			case SCREEN_STATE.OPEN:
			{
				switch(inputPhase)
				{
					case INPUT_PHASE.START:
					{
						switch(inputType)
						{
							// ESC at the start of a press quits the application and skips the base
							// handler.
							case INPUT_TYPE.ESC:
							{
								Application.Quit();
								return;
							}
						}

						break;
					}
					default:
					{
						break;
					}
				}//..switch input phase

				break;
			}//..if-open

			default:
			{
				break;
			}
		}//..switch state

		base._handleInputEvent(inputType, inputPhase, pointer);
	}//..handleInputEvent

	private void _hideAllElementsToAgeGate()
	{
		// The exit tweens last 0.3 s, so the age gate opens at 0.5 s, after they finish.
		_doCloseTweens();

		_tween.timer(0.5f).onComplete(_goToAgeGate);
	}

	private void _goToAgeGate()
	{
		ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_AGE_GATE);
	}
	
	private void _onAgeGateClosed(WMEvent pEvent)
	{
		// The elements are re-parked because the exit tweens left them in shifted positions. The
		// characters slide back in instead of replaying their intros, and the buttons are enabled
		// after the same one-second delay used by _openScreen.
		_resetAllElements();

		_doOpenTweens();
		_tweenInCharacters();

		_tween.timer(1f).onComplete(_enableButtons);
	}

	private void _resetAllElements()
	{
		// Reset Element animation positions & scales
		_trayTitle.scaleY = _trayTitle.scaleX = 0.01f;

		_animationIxsaLix.y = -1175;
		_animationSmartKitchen.y = -1095;

		_kitchen.x = 1200f;

		_buttonMusic.scaleY = 1f;
		_buttonMusic.scaleX = 1f;

		_buttonPrivacyPolicy.scaleY = 1f;
		_buttonPrivacyPolicy.scaleX = 1f;

		_buttonSettings.scaleY = 1f;
		_buttonSettings.scaleX = 1f;

		_buttonStart.scaleY = 1f;
		_buttonStart.scaleX = 1f;
		_buttonStart.alpha = 1f;
		_buttonMusic.alpha = 1f;
		_buttonPrivacyPolicy.alpha = 1f;
		_buttonSettings.alpha = 1f;

		_buttonStart.visible = false;
		_buttonMusic.visible = false;
		_buttonSettings.visible = false;
		_buttonPrivacyPolicy.visible = false;
	}

	
	/// <summary>
	/// Moves the container left by exactly the width _doCloseTweens moved it right. It must only
	/// follow a close; otherwise the characters would end up a stage width off-screen to the left.
	/// </summary>
	private void _tweenInCharacters()
	{
		this._tween.tween
		(
			this._charContainer,
			0.3f,
			new Dictionary<string, float>()
			{
				{
					"x",
					this._charContainer.x - ConstantsApp.STAGE_CENTER_X * 2f
				}
			}
		);
	}
}//..ScreenSplash
