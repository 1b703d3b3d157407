/*
 * Runs the first-use start screen. A tray holds a transparent backdrop, a Spine logo, a
 * word-wrapped info text and Connect and Learn More buttons, and a music button sits outside the
 * tray. _resetAllObjects parks the logo and both buttons 1000 units off their targets, collapses
 * the music button and hides the text. _tweenInObjects then staggers them back and returns its
 * last start time, which callers pad by 0.5s before a completion timer. Connect leads to the
 * connection flow or to the splash flow, depending on whether the kitchen toy is connected. Learn
 * More hides everything and then opens the age gate, and AGE_GATE_CLOSED replays the intro and
 * re-enables the buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenFirstUse : ScreenBase
{
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// CONSTANTS
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	private const float _LOGO_Y			= -160f;
	private const float _START_TEXT_Y 	= -75f;
	private const float _START_CONNECT_Y= 100f;
	private const float _START_LEARN_MORE_Y = 100f;
	
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// PRIVATE VARIABLES
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	private Element 				_tray;
	private SpriteElement 			_alphaBG;
	private SpineAnimatedElement 	_ixsaLixLogo;
	private TextLocalized 			_textInformation;
	private ButtonFirstUseConnect 	_buttonConnect;
	private ButtonFirstUseLearnMore _buttonLearnMore;
	private ButtonNavigationMusic	_buttonMusic;
	
	// ++++++++++++++++++++++++++++++++++++++++++++++++++++
	// PUBLIC FUNCTIONS
	// ++++++++++++++++++++++++++++++++++++++++++++++++++++
	public ScreenFirstUse(SCREEN id, Transform parent) : base(id, parent)
	{
		
	}

	public override void dispose()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
		base.dispose();
		
		_tray				= null;
		_ixsaLixLogo 	= null;
		_textInformation 	= null;
		_buttonConnect 		= null;
		_buttonLearnMore 	= null;
	}
	
	protected override void _buildScreen()
	{
		_tray 				= _elementManager.addElement(new Element(ASSET.NONE, "Element", 0f, 0, 0))	 								as Element;
				
		_alphaBG			= _tray.addElement(new SpriteElement(ASSET.NONE, SPRITE.white_square, "Element", 0f, 0f, 1, 0f, 0f, 0f, 1f, 498f, 280f)) 				as SpriteElement;
		_alphaBG.setColor(0f, 0f, 0f, 0f);
				
		_ixsaLixLogo = _tray.addElement(new SpineAnimatedElement(ASSET.StartIxsaLix, "LT_logo", 0, _LOGO_Y, 0, 0, 0, 0, 1, 0, 0,0)) as SpineAnimatedElement;
		_textInformation 	= _tray.addElement(new TextLocalized("first_use_info", 150f, TMPro.TextContainerAnchors.Middle, TMPro.TextAlignmentOptions.Center, 0, 0f, 0f, false, 0f, _START_TEXT_Y)) as TextLocalized;

		// A 600-unit width with word wrapping makes the info text break across lines instead of
		// running as one line.
		_textInformation.width = 600;
		_textInformation.enableWordWrapping = true;
		
		_buttonConnect 		= _tray.addElement(new ButtonFirstUseConnect(_tween, -190f, _START_CONNECT_Y, 0f)) as ButtonFirstUseConnect;
		_buttonConnect.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonConnect);
		
		_buttonLearnMore 		= _tray.addElement(new ButtonFirstUseLearnMore(_tween, 190f, _START_LEARN_MORE_Y, 0f)) as ButtonFirstUseLearnMore;
		_buttonLearnMore.dispatcher.addEventListener(EVENT.CLICK, _handleClickButtonLearnMore);
		
		// The music button is added to the element manager, not the tray, at STAGE_CENTER_X - 50
		// horizontally and y -220.
		_buttonMusic = _elementManager.addElement(new ButtonNavigationMusic(_tween, 
		                                                                    ConstantsApp.STAGE_CENTER_X - 50f, 
		                                                                    -220f, 
		                                                                    -3f)) as ButtonNavigationMusic;
		_buttonMusic.setOverrideScale(.75f, .75f, 1f);
		
		// The reset puts every element in its pre-intro state before the buttons are disabled and
		// the zero-time update applies it.
		_resetAllObjects();

		_buttonConnect.disable();
		_buttonLearnMore.disable();
		_buttonMusic.disable();
		
		_elementManager.update(0f);
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SoltaRa.instance.dispatcher.addEventListener(EVENT.AGE_GATE_CLOSED, _onHandleAgeGateClosed);
	}

	protected override void _removeEventListeners()
	{
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.AGE_GATE_CLOSED, _onHandleAgeGateClosed);
		base._removeEventListeners();
	}
	
	protected override void _openScreen()
	{
		// Example: _tweenInObjects returns 0.35, so _onOpenComplete fires after 0.85s. The text
		// fade starts at 1.15s and ends at 1.65s, after open completion.
		_tween.timer(_tweenInObjects() + 0.5f).onComplete(_onOpenComplete);
	}
	
	protected override void _onOpenComplete(params object[] parameters)
	{
		base._onOpenComplete(parameters);
	}
	
	// ++++++++++++++++++++++++++++++++++++++++++++++++++++
	// PRIVATE FUNCTIONS
	// ++++++++++++++++++++++++++++++++++++++++++++++++++++
	// SCREEN IN FUNCTIONS
	private void _startLogoAnimation(params object[] parameters)
	{
		_ixsaLixLogo.setAnimation(0, SPINE_ANIM.StartIxsaLix_animation, 1, false);
	}
	
	private void _startButtonConnectAnimation(params object[] parameters)
	{
		_buttonConnect.doIntroAnimation();
	}
	
	private void _startButtonLearnMoreAnimation(params object[] parameters)
	{
		_buttonLearnMore.doIntroAnimation();
	}

	protected override void _onScreenOpen()
	{
		_buttonConnect.enable();
		_buttonLearnMore.enable();
		_buttonMusic.enable();
	}

	// SCREEN OUT FUNCTIONS
	protected override void _closeScreen()
	{
		// The buttons are disabled before the out tweens so no click can start a flow mid-close.
		_buttonConnect.disable();
		_buttonLearnMore.disable();
		_buttonMusic.disable();
		
		_tween.tween(_textInformation, 0.2f, new Dictionary<string, float>() {{"y", -1075f}}, true, EASE.EASE_QUAD_IN);
		
		WMTweenUtils.easePopOutAlpha(_ixsaLixLogo,  	_tween, 1,0);
		WMTweenUtils.easePopOutAlpha(_buttonConnect, 		_tween, 1,0);
		WMTweenUtils.easeBounceOut(_buttonMusic,		    _tween);
		// The completion step is hooked to the Learn More pop-out alone.
		WMTweenUtils.easePopOutAlpha(_buttonLearnMore, 		_tween, 1,0).onComplete(_fadeOutBG);
	}

	protected override void _onCloseComplete(params object[] parameters)
	{
		base._onCloseComplete(parameters);
	}
	
	// INPUT HANDLING
	private void _handleClickButtonConnect(WMEvent wmEvent)
	{
		if (_state != SCREEN_STATE.OPEN) return;
		// Without a kitchen connection the connection flow opens. With one, first-time play is
		// cleared and saved, and the splash flow opens instead. Either way all three buttons are
		// disabled.
		if (!ToyManager.instance.isKitchenConnected)
		{
			ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_CONNECTION);
		}
		else
		{
			SaveData.savedGame.firstTimePlay = false;  // they are connected
			SaveData.Save();
			ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_SPLASH);
		}
		_buttonConnect.disable();
		_buttonLearnMore.disable();
		_buttonMusic.disable();
	}
	
	private void _handleClickButtonLearnMore(WMEvent wmEvent)
	{
		if (_state != SCREEN_STATE.OPEN) return;
		_hideAllElementsToAgeGate();
	}

	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		base._handleInputEvent(inputType, inputPhase, pointer);
	}
	
	private void _onHandleAgeGateClosed(WMEvent pEvent)
	{
		_showAllElementsFromAgeGate();
	}

	private void _showAllElementsFromAgeGate()
	{
		// The reset moves the logo and buttons relative to their current y. This works because the
		// hide path changes only the text's y, leaving the others at their targets.
		_resetAllObjects();

		float lastTweenPosition = _tweenInObjects();
		lastTweenPosition += 0.5f;

		// This uses the same 0.5s padding as _openScreen, but it re-enables the buttons instead of
		// calling _onOpenComplete again.
		_tween.timer(lastTweenPosition).onComplete(_onShowAllComplete);
	}

	private void _hideAllElementsToAgeGate()
	{
		_buttonConnect.disable();
		_buttonLearnMore.disable();
		_buttonMusic.disable();
		
		// This is the same exit as _closeScreen, except completion opens the age gate instead of
		// fading the backdrop.
		_tween.tween(_textInformation, 0.2f, new Dictionary<string, float>() {{"y", -1075f}}, true, EASE.EASE_QUAD_IN);
		
		WMTweenUtils.easePopOutAlpha(_ixsaLixLogo, _tween, 1,0);
		WMTweenUtils.easePopOutAlpha(_buttonConnect, _tween, 1,0);
		WMTweenUtils.easeBounceOut(_buttonMusic,_tween);
		WMTweenUtils.easePopOutAlpha(_buttonLearnMore, _tween, 1,0).onComplete(_onHideAllComplete);
	}

	private void _onHideAllComplete(params object[] pParams)
	{
		ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_AGE_GATE);
	}

	private void _onShowAllComplete(params object[] pParams)
	{
		_buttonConnect.enable();
		_buttonLearnMore.enable();
		_buttonMusic.enable();
	}

	private float _tweenInObjects()
	{
		_startLogoAnimation();

		// The two button intro animations start 0.05s and 0.1s after the logo animation.
		_tween.timer(0.05f).onComplete(_startButtonConnectAnimation);
		_tween.timer(0.1f).onComplete(_startButtonLearnMoreAnimation);
		
		// Start times are staggered by 0.05s: logo 0.15, Connect 0.20, Learn More 0.25, music
		// pop-in 0.30. The returned value is 0.35.
		float lastTweenPosition = 0.15f;
		_tween.tween(_ixsaLixLogo, 0.2f, new Dictionary<string, float>() {{"y", _LOGO_Y}}, true, EASE.EASE_LINEAR, lastTweenPosition, "intro_logo");
		lastTweenPosition += 0.05f;

		_tween.tween(_buttonConnect, 0.2f, new Dictionary<string, float>() {{"y", _START_CONNECT_Y}}, true, EASE.EASE_LINEAR, lastTweenPosition, "intro_1");
		lastTweenPosition += 0.05f;

		_tween.tween(_buttonLearnMore, 0.2f, new Dictionary<string, float>() {{"y", _START_LEARN_MORE_Y}}, true, EASE.EASE_LINEAR, lastTweenPosition, "intro_2");
		lastTweenPosition += 0.05f;

		var buttonMusicTweenDelay = lastTweenPosition;
		WMTweenUtils.easePopIn(_buttonMusic, _tween, 0.35f, 1, 0.4f, buttonMusicTweenDelay);
		lastTweenPosition += 0.05f;

		// The text fade starts 0.8s after the last slot (0.35 + 0.8 = 1.15s) and lasts 0.5s.
		_tween.tween(_textInformation, 0.5f, new Dictionary<string, float>() {{"alpha", 1}}, true, EASE.EASE_LINEAR, lastTweenPosition + 0.8f, "intro_text");
		
		return lastTweenPosition; // This is the last inserted time in the tween
	}
	
	private void _resetAllObjects()
	{
		// The relative offset assumes each element sits at its target y. The intro tweens move
		// them back to _LOGO_Y, _START_CONNECT_Y and _START_LEARN_MORE_Y.
		_ixsaLixLogo.y 		-= 1000;
		_buttonConnect.y 		-= 1000;
		_buttonLearnMore.y 		-= 1000;
		
		_ixsaLixLogo.scaleX 	= 1;
		_ixsaLixLogo.scaleY 	= 1;
		_buttonConnect.scaleX 		= 1;
		_buttonConnect.scaleY 		= 1;
		_buttonLearnMore.scaleX 		= 1;
		_buttonLearnMore.scaleY 		= 1;
		// Zero scale is the starting point for the music button's easePopIn. Scale and alpha are
		// restored on the others because the hide path pops them out.
		_buttonMusic.scaleX			= 0;
		_buttonMusic.scaleY			= 0;

		// The text's y is set absolutely because the hide tween moves it to -1075. Its alpha of 0
		// is the start of the intro fade.
		_textInformation.y			= _START_TEXT_Y;
		_textInformation.alpha		= 0;
		_ixsaLixLogo.alpha		= 1;
		_buttonConnect.alpha		= 1;
		_buttonMusic.alpha			= 1;
		_buttonLearnMore.alpha		= 1;
	}
}
