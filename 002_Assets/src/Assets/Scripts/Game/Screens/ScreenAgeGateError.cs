/*
 * Builds and runs a modal error panel: a full-size backdrop that starts transparent, and a tray
 * holding a background, an error icon, a localized message and an OK button. Opening fades the
 * backdrop to 0.75 alpha while the tray pops in from zero scale. The OK button is enabled only
 * once that pop-in finishes. Clicking OK or releasing Escape dispatches the CLOSE_AGE_GATE_ERROR
 * flow event, and both paths first check that the screen is on top and OPEN.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenAgeGateError : ScreenBase
{
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// PRIVATE VARIABLES
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	private Element _tray;
	private TextLocalized _textMessage;
	private ButtonBase _buttonOk;
	private SpriteElement _background;
	private SpriteElement _messageBackground;
	private SpriteElement _errorIcon;

	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	// PUBLIC FUNCTIONS
	// +++++++++++++++++++++++++++++++++++++++++++++++++++
	public ScreenAgeGateError(SCREEN pId, Transform pParent) : base(pId, pParent)
	{

	}
	
	protected override void _buildScreen()
	{
		// The 498x280 backdrop gets alpha 0 just below, so _openScreen has something to fade up to
		// 0.75.
		_background     = _elementManager.addElement(new SpriteElement(ASSET.NONE, SPRITE.white_square,     "Element",   0f,   0f, 2, 0f, 0f, 0f, 1f, 498f, 280f)) as SpriteElement;
		_tray           = _elementManager.addElement(new Element(ASSET.NONE,                                "Tray",      0f,   0f, 0))                                    as Element;
		_buttonOk       = _tray.addElement(new ButtonBase(_tween, ASSET.NONE, SPRITE.empty_btn, string.Empty, 0f,  70f, -0.1f))                                              as ButtonBase;
		_messageBackground  = _tray.addElement(new SpriteElement(ASSET.NONE, SPRITE.errormsg_bg_small,  "Element",   0f,   0f, 0))                                    as SpriteElement;
		_textMessage    = _tray.addElement(new TextLocalized("age_gate_error", 150f, TMPro.TextContainerAnchors.Middle, TMPro.TextAlignmentOptions.Center, 0, 0f, 0f, false, 0f, 10, -0.1f)) as TextLocalized;
		
		_errorIcon          = _tray.addElement(new SpriteElement(ASSET.NONE, SPRITE.error_icon,  "ErrorIcon",   0f,   -65f, -0.01f))                                    as SpriteElement;

		_background.setColor(0f,0f,0f,0f);
		_textMessage.setColor(0f,0f,0f,1f);
		var textOk = _buttonOk.addElement   (new TextLocalized("ok", 260f, TMPro.TextContainerAnchors.Middle, TMPro.TextAlignmentOptions.Center, 0, 0f, 0f, false, 0f))
			as TextLocalized;
		textOk.setColorInt(132, 204, 3);

		_buttonOk.dispatcher.addEventListener(EVENT.CLICK, _onEventClickOk);
		_buttonOk.setOverrideScale(0.75f, 0.75f, 1);

		// Zero scale is the starting point that easePopIn grows from. The button stays disabled
		// until _onScreenInComplete, so clicks during the pop-in do nothing.
		_tray.scaleX = _tray.scaleY = 0f;
		_buttonOk.disable();
		// A zero-time update applies the collapsed, transparent starting state straight away
		// instead of waiting for the next update call.
		_elementManager.update(0f);
	}

	public override void dispose()
	{
		// References are cleared only after base.dispose has run, so the base can still reach its
		// elements while tearing down.
		base.dispose();
		_background = null;
		_buttonOk = null;
		_errorIcon = null;
		_messageBackground = null;
		_textMessage = null;
		_tray = null;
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
		// The 0.3s fade runs alongside the 0.35s pop-in. Only the pop-in's completion drives
		// _onScreenInComplete.
		_tween.tween(_background, 0.3f, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR);
		WMTweenUtils.easePopIn(_tray, _tween, 0.35f, 1, 0.4f)
			.onComplete(_onScreenInComplete);
	}
	
	private void _onScreenInComplete()
	{
		_buttonOk.enable();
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
		// Input is dropped entirely unless the screen is on top and OPEN, so the base handler is
		// skipped as well.
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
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
				// Releasing Escape reuses the OK handler. It passes null because that handler
				// never reads its event.
				_onEventClickOk(null);
				break;
		}
	}
		
	private void _onEventClickOk(WMEvent wmEvent)
	{
		// Click events reach this handler from the button's own dispatcher, not through
		// _handleInputEvent, so the on-top and OPEN check is repeated here.
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_AGE_GATE_ERROR);
	}
}
