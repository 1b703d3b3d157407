/*
 * Shows a privacy policy in a web view component that is attached to the screen's root object. The
 * page sits over a background that starts black and transparent and fades to 0.75 alpha on open.
 * When that fade ends, the close button is enabled and the open is reported as complete. A
 * localized status message stays invisible unless a privacy-policy failure event arrives, which
 * fades it in. Both the close button and an Escape key-down dispatch the same close flow event,
 * and only while the screen is on top and fully open.
 */
using UnityEngine;

public class ScreenPrivacyPolicy : ScreenBase
{
	/// <summary>
	/// The in-time is shared by the close button pop-in, the background fade and the status message
	/// fade.
	/// </summary>
	const float 	_TWEEN_IN_TIME					= .6f;
	const float		_TWEEN_OUT_TIME					= .4f;

	private TextLocalized _textStatus;
	private ButtonX _buttonX;
    private SpriteElement _background;
	private WebViewManager _webViewManager;

	public ScreenPrivacyPolicy(SCREEN pId, Transform pParent)
		: base(pId, pParent)
	{
	}

	protected override void _buildScreen()
	{
		// The URL is a static field, assigned before the component is added to the root.
		WebViewManager.url = "http://www.toyco.example/en-us/section/privacy";
		_webViewManager = _elementManager.root.AddComponent<WebViewManager>();

		_background =  _elementManager.addElement(
			new SpriteElement(
				ASSET.NONE,
				SPRITE.white_square,
				"Element",
				0, 0, 2,
				0f, 0f, 0f, 1, 498f, 280f,
				0
			)
		) as SpriteElement;

        // RGBA (0,0,0,0) is fully transparent black; the open tween later raises only the alpha,
        // to 0.75.
        _background.setColor(0, 0, 0,0);
		_textStatus = _elementManager.addElement(
			new TextLocalized(
				"pp_message",
				200,
				TMPro.TextContainerAnchors.Middle,
				TMPro.TextAlignmentOptions.Center,
				0,
				0,
				0,
				false,
				0,
				220f,
				z: -0.1f
			)
		) as TextLocalized;
        // The status text stays hidden; only _handlePrivacyPolicyFailed fades it to 1.
        _textStatus.alpha = 0;
        _buttonX = _elementManager.addElement(new ButtonX(_tween, -ConstantsApp.STAGE_CENTER_X + 100, 220, z:-.1f)) as ButtonX;
        _buttonX.dispatcher.addEventListener(EVENT.CLICK, _handleButtonXClicked);
        // The button stays disabled until _onScreenInComplete, after the background fade has
        // finished.
        _buttonX.disable();

		_elementManager.update(0);
	}

	public override void dispose()
	{
        // The web view manager is disposed before the base teardown and nulled after it.
        _webViewManager.dispose();
		base.dispose();

		_textStatus = null;
		_buttonX = null;
        _background = null;
		_webViewManager = null;
	}

	protected override void _addEventListeners()
	{
        // The failure listener is added here and removed in _removeEventListeners, so a failure is
        // only shown while listeners are registered.
        SoltaRa.instance.dispatcher.addEventListener(EVENT.PRIVACY_POLCITY_FAILED, _handlePrivacyPolicyFailed);
        base._addEventListeners();
	}

	protected override void _removeEventListeners()
    {
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.PRIVACY_POLCITY_FAILED, _handlePrivacyPolicyFailed);
        base._removeEventListeners();
	}

	public override void update(float dt)
	{
		base.update(dt);
	}

	protected override void _openScreen()
	{
        WMTweenUtils.easePopIn(_buttonX, _tween, 1, 1, _TWEEN_IN_TIME, 0);
        // The end of the background fade, not the button pop-in, drives open completion.
        _tween.tween(_background, _TWEEN_IN_TIME, new System.Collections.Generic.Dictionary<string, float> { { "alpha", 0.75f } }, true, EASE.LINEAR).onComplete(_onScreenInComplete);
	}

    private void _onScreenInComplete() {
        _buttonX.enable();
        _onOpenComplete();
    }

	protected override void _onCloseComplete(params object[] parameters)
	{
		base._onCloseComplete(parameters);
	}

	protected override void _handleInputEvent (INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		// Both checks are needed: the screen must be on top and fully OPEN, so Escape does nothing
		// during the open animation.
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;

		_resolveInput (inputType, inputPhase);

		base._handleInputEvent (inputType, inputPhase, pointer);
	}

	private void _resolveInput( INPUT_TYPE inputType, INPUT_PHASE inputPhase )
	{
		switch( inputType )
		{
			case INPUT_TYPE.ESC:
				_resolveInputPhaseEscape (inputPhase);
				break;
		}
	}

	private void _resolveInputPhaseEscape( INPUT_PHASE inputPhase )
	{
		switch( inputPhase )
		{
			case INPUT_PHASE.DOWN:
                // Only key-down closes the screen; other Escape phases are ignored.
                ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_PRIVACY_POLICY);
				break;
		}
	}

    private void _handleButtonXClicked(WMEvent wmEvent)
    {
        // Click events arrive through the button's dispatcher, not _handleInputEvent, so the same
        // guard is repeated here.
        if (!_isOnTop || _state != SCREEN_STATE.OPEN) return;

        ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_PRIVACY_POLICY);
    }
	private void _handlePrivacyPolicyFailed(WMEvent wmEvent)
	{
        _tween.tween(_textStatus, _TWEEN_IN_TIME, new System.Collections.Generic.Dictionary<string, float> { { "alpha", 1f } }, true, EASE.LINEAR);
	}
}
