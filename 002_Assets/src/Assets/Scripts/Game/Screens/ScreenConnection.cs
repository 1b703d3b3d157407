/*
 * Shows a toy-connection prompt: a transparent backdrop and a Spine connection animation that
 * carries a localized status text and a refresh button. Both are parented under the skeleton's
 * "SkeletonUtility-Root/root" transform. Opening plays the in animation, dispatches
 * CONNECTION_SCREEN_OPENED on the global dispatcher, slides the animation back from its 1000-unit
 * offset to y 0, and fades the backdrop. When the 0.833s fade completes, the refresh button is
 * enabled and the connecting animation starts. While the listeners are registered, a
 * TOY_CONNECTIVITY event with connected set to true updates the text, plays a wiggle, clears the
 * saved first-time-play flag and logs an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenConnection : ScreenBase
{
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// CONSTANTS
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	private const float _TWEEN_IN_TIME 	= 0.833f;
	/// <summary>
	/// Half of the in time, which gives 0.4165s.
	/// </summary>
	private const float _TWEEN_OUT_TIME = _TWEEN_IN_TIME / 2f;
	private const float _START_SCREEN_Y	= 0f;
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// PRIVATE VARIABLES
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	private TextLocalized 							_textConnection;
	private ScreenConnectionAnimation				_animationScreen;
	private ButtonConnectionRefresh					_buttonConnectionRefresh;
	private SpriteElement _background;
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// PUBLIC FUNCTIONS
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	public ScreenConnection(SCREEN pId, Transform pParent) : base(pId, pParent)
	{
		
	}
	
	protected override void _buildScreen()
	{
		_background     = _elementManager.addElement(new SpriteElement(ASSET.NONE, SPRITE.white_square,     "Element",   0f,   0f, 2, 0f, 0f, 0f, 1f, 498f, 280f)) as SpriteElement;
		_background.setColor(0f,0f,0f,0f);
		
		_animationScreen	= _elementManager.addElement(new ScreenConnectionAnimation(0,0,0))							    as ScreenConnectionAnimation;
		// This transform is passed as the parent of the text and the refresh button, so both sit
		// inside the skeleton's hierarchy rather than directly under the animation element.
		Transform parent = _animationScreen.rootTransform.Find("SkeletonUtility-Root/root");
		_textConnection		= _animationScreen.addElement(new TextLocalized("connecting", 200f, TMPro.TextContainerAnchors.Middle, TMPro.TextAlignmentOptions.Center, 0, 0f, 0f, false, 0f, 80, -0.1f), parent)   as TextLocalized;
		_buttonConnectionRefresh  = _animationScreen.addElement(new ButtonConnectionRefresh(_tween, 0, 150, -0.1f), parent)   			        							as ButtonConnectionRefresh;
																
		_buttonConnectionRefresh.dispatcher.addEventListener(EVENT.CLICK, _handleButtonRefreshClicked);	

		// The animation is built at y 0 and then shifted by 1000 here. The 0.3332s tween in
		// _openScreen brings it back to _START_SCREEN_Y.
		_animationScreen.y -= 1000;

		_buttonConnectionRefresh.disable();
		
		// A zero-time update applies the offset, the transparent backdrop and the disabled button
		// straight away.
		_elementManager.update(0f);
	}
	
	public override void dispose()
	{
		base.dispose();
		_textConnection = null;
		_animationScreen = null;
		_buttonConnectionRefresh = null;
		_background = null;
	}

	protected override void _addEventListeners()
	{
		// The connectivity listener lives on the global SoltaRa dispatcher. It must be removed in
		// _removeEventListeners, which keeps the screen from reacting after its listeners are torn
		// down.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.TOY_CONNECTIVITY, _onEventToyConnectivity);
		base._addEventListeners();
	}

	protected override void _removeEventListeners()
	{
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.TOY_CONNECTIVITY, _onEventToyConnectivity);

		base._removeEventListeners();
	}

	private void _onEventToyConnectivity(WMEvent wmEvent)
	{
		bool connected = wmEvent.data.getBool("connected");
		// A disconnected report (connected set to false) changes nothing; the screen keeps its
		// current text and animation.
		if(connected)
		{
			_textConnection.text = "connected";

			// The wiggle goes on track 0, the same track used by the in and connecting animations.
			_animationScreen.setAnimation(0, SPINE_ANIM.ConnectionButton_wiggle, 2, false);

			// The flag is saved at once, so the first-time state is cleared even if the screen
			// never closes normally.
			SaveData.savedGame.firstTimePlay = false;  // they are now connected
			SaveData.Save();

			ConstantsApp.requestAnalytics().LogEvent("ToyConnection");
		}
	}
	
	public override void update(float dt)
	{
		base.update(dt);
	}
	
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// PRIVATE FUNCTIONS
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	protected override void _openScreen()
	{
		_animationScreen.setAnimation(0, SPINE_ANIM.ConnectionScreen_in, 1, false);
		SoltaRa.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.CONNECTION_SCREEN_OPENED));
		// The slide takes 0.3332s and the backdrop fade takes 0.833s. Open completion is tied to
		// the longer fade.
		_tween.tween(_animationScreen, 0.3332f, new Dictionary<string, float>() {{"y", _START_SCREEN_Y}}, true, EASE.LINEAR);
		
		_tween.tween(_background, _TWEEN_IN_TIME, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR)
           .onComplete(_onScreenInComplete);
	}
	
	private void _onScreenInComplete()
	{
		_buttonConnectionRefresh.enable();
		// The connecting animation starts only after the fade, so it follows the
		// ConnectionScreen_in animation started in _openScreen.
		_animationScreen.setAnimation(0, SPINE_ANIM.ConnectionScreen_connecting, 1, true);
		_onOpenComplete();
	}
	
	protected override void _onCloseComplete(params object[] parameters)
	{
		base._onCloseComplete(parameters);
	}
	
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// INPUT HANDLING
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		// Input is ignored unless the screen is on top and OPEN, and the base handler is skipped
		// too.
		if(!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		this._resolveInput(inputType, inputPhase);
		base._handleInputEvent(inputType, inputPhase, pointer);
	}
	
	private void _resolveInput(INPUT_TYPE inputType, INPUT_PHASE inputPhase)
	{
		switch (inputType)
		{
			case INPUT_TYPE.ESC:
				_resolveInputPhaseEscape(inputPhase);
				break;
		}
	}
	
	private void _resolveInputPhaseEscape(INPUT_PHASE inputPhase)
	{
		switch (inputPhase)
		{
			case INPUT_PHASE.EXIT:	// INPUT RELEASE
				break;
		}
	}
	
	private void _handleButtonXClicked(WMEvent wmEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_CONNECTION);
	}
	
	private void _handleButtonRefreshClicked(WMEvent wmEvent)
	{
		if(!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		
	}
}
