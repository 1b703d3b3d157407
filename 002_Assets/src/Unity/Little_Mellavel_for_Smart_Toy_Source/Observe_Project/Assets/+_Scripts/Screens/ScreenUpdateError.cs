/*
 * Shows a modal update-error message: a dimmed full-screen backdrop with a tray holding a
 * localized message, an error icon, a message panel and an OK button. _buildScreen creates the
 * elements with the tray at zero scale, the backdrop transparent and the button disabled.
 * _openScreen fades the backdrop and pops the tray in, and the button is enabled and the open
 * reported only when that finishes. Both an OK click and an Escape press go through
 * _onEventClickOk, which dispatches the close-update-error flow event only while this screen is on
 * top and open.
 */
using TMPro;
using UnityEngine;

public class ScreenUpdateError : ScreenBase
{
	//************************************* PRIVATE VARS *************************************

	private Element _tray;
	private TextLocalized _textMessage;
	private ButtonBase _buttonOk;
	private SpriteElement _background;
	private SpriteElement _messageBackground;
	private SpriteElement _errorIcon;

	//************************************* CONSTRUCTORS *************************************

	public ScreenUpdateError(SCREEN pId, Transform pParent) : base(pId, pParent)
	{

	}

	//************************************* PUBLIC METHODS *************************************

	protected override void _buildScreen()
	{
		_background					= _elementManager.addElement<SpriteElement>		(new SpriteElement			(ASSET.NONE, SPRITE.white_square, "Element", 0, 0, 2, 0, 0, 0, 1, 498, 280, 0));

		_tray						= _elementManager.addElement<Element>			(new Element				(ASSET.NONE, "Tray", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
		_buttonOk					= _tray.addElement<ButtonBase>					(new ButtonBase				(_tween, ASSET.NONE, SPRITE.empty_btn, string.Empty, 0, 95, -0.1f, 0, 0, 0, 1, 0, 0, 0));

		_messageBackground			= _tray.addElement<SpriteElement>				(new SpriteElement			(ASSET.NONE, SPRITE.errormsg_bg_large, "Element", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));

		_textMessage				= _tray.addElement<TextLocalized>				(new TextLocalized			("update_error", 150, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, true, 0, 10, -0.1f, 0, 0, 0, 1, 0, 0, 0));
		
		_errorIcon					= _tray.addElement<SpriteElement>				(new SpriteElement			(ASSET.NONE, SPRITE.error_icon, "ErrorIcon", 0, -90, -0.1f, 0, 0, 0, 1, 0, 0, 0));

		// Alpha 0 is the starting point for the 0.3-second fade to 0.75 in _openScreen.
		_background.setColor(0, 0, 0, 0);
		_textMessage.setColor(0, 0, 0, 1);

		_buttonOk.addElement<TextLocalized>	(new TextLocalized("ok", 260, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0)).setColorInt(132, 204, 3, 255);
		_buttonOk.dispatcher.addEventListener(EVENT.CLICK, _onEventClickOk);
		_buttonOk.setOverrideScale(0.75f, 0.75f, 1.0f);

		_textMessage.width				= 400;

		// The tray starts at zero scale, so its contents stay hidden until the pop-in in
		// _openScreen.
		_tray.scaleX					= 0;
		_tray.scaleY					= 0;

		// The button stays disabled until _onScreenInComplete, so clicks during the pop-in cannot
		// close the screen early.
		_buttonOk.disable();

		_elementManager.update(0);
	}

	public override void dispose()
	{
		base.dispose();

		_background						= null;
		_buttonOk						= null;
		_errorIcon						= null;
		_messageBackground				= null;
		_textMessage					= null;
		_tray							= null;
	}

	public override void update(float dt)
	{
		base.update(dt);
	}

	//************************************* OPEN/CLOSE *************************************

	protected override void _openScreen()
	{
		_tween.tween(_background, 0.3f, new System.Collections.Generic.Dictionary<string, float>{{"alpha", 0.75f}}, true, EASE.LINEAR, 0);
		WMTweenUtils.easePopIn(_tray, _tween, 0.35f, 1.0f, 0.4f).onComplete(_onScreenInComplete);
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

	//************************************* INPUT EVENTS *************************************

	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		// Input is ignored unless this screen is topmost and fully open, and Escape is handled
		// here before the base handler sees the event.
		if (!_isOnTop)
		{
			return;
		}

		// Want our code to run pre any event system

		if (_state != SCREEN_STATE.OPEN)
		{
			return;
		}

		_resolveInput(inputType, inputPhase);

		base._handleInputEvent(inputType, inputPhase, pointer);
	}

	private void _resolveInput(INPUT_TYPE inputType, INPUT_PHASE inputPhase)
	{
		switch (inputType)
		{
			case INPUT_TYPE.ESC:	_resolveInputPhaseEscape(inputPhase);	break;
		}
	}

	//************************************* INPUT PHASES *************************************

	private void _resolveInputPhaseEscape(INPUT_PHASE inputPhase)
	{
		switch (inputPhase)
		{
			case INPUT_PHASE.BEGIN:
				// Escape acts like pressing OK; passing null is fine because the handler never
				// reads the event.
				_onEventClickOk(null);
				break;
		}
	}

	//************************************* EVENTS *************************************

	private void _onEventClickOk(WMEvent wmEvent)
	{
		// These checks repeat the input guards because a button click reaches this method through
		// the dispatcher, not through _handleInputEvent.
		if (!_isOnTop)
		{
			return;
		}

		if (_state != SCREEN_STATE.OPEN)
		{
			return;
		}

		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_UPDATE_ERROR);
	}
}
