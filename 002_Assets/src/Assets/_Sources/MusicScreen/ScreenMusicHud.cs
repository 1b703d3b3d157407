/*
 * Builds a music HUD made of two empty sprite trays, with the mode, previous and next buttons
 * parented to the bottom tray. At build time the buttons start at zero scale and disabled, and the
 * trays are pushed 1000 units away from y 0. Opening slides both trays back to y 0 and pops the
 * buttons in, then a fixed timer reports the open as complete, after which the buttons are
 * enabled. Closing disables the buttons and completes at once, with no animation. Previous and
 * next clicks go out as global music events, while a mode click only toggles the mode button.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenMusicHud : ScreenBase
{
    //-----------------------------------------------------
    // CONSTANTS

private const float _TRAY_TOP_OFF_Y = -286f;
/// <summary>
/// Rest y that both trays tween to on open, which undoes the ±1000 offsets applied in _buildScreen.
/// </summary>
private const float _TRAY_TOP_ON_Y = 0f;

 
    //-----------------------------------------------------
    // DISPLAY OBJECTS

	private SpriteElement _trayTop;
    /// <summary>
    /// _trayBottom parents all three buttons, so moving it carries them along; _trayTop gets no
    /// children in this code.
    /// </summary>
    private SpriteElement _trayBottom;
    private ButtonMusicHudMode _buttonMusicMode;
    private ButtonMusicHudPrevious _buttonMusicPrevious;
    private ButtonMusicHudNext _buttonMusicNext;

    //-----------------------------------------------------
    // CONSTRUCTOR

	public ScreenMusicHud(SCREEN id, Transform parent) : base(id, parent){}

    //-----------------------------------------------------
    // GENERATED DISPLAY

    public override void dispose ()
    {
        // Base teardown runs first; the fields are only cleared afterwards, so the base dispose
        // still runs while these elements are referenced.
        base.dispose ();

		_trayTop = null;
		_trayBottom = null;
		_buttonMusicMode = null;
		_buttonMusicPrevious = null;
		_buttonMusicNext = null;
    }

    // Override to generate display objects
    protected override void _buildScreen ()
    {
		_disableClickWall();

		_trayTop = _elementManager.addElement(
			new SpriteElement(
				ASSET.NONE,
				SPRITE.NONE,
				"Element",
				0f, 0f, 0f,
				0, 0,
				0f, 1f, 0f, 0f,
				0f
			)
		) as SpriteElement;

        _trayBottom = _elementManager.addElement(
			new SpriteElement(
				ASSET.NONE,
				SPRITE.NONE,
				"Element",
				0f, 0f, 0f,
				0, 0,
				0f, 1f, 0f, 0f,
				0f
			)
		) as SpriteElement;

        // Buttons sit in a row at y 200, 120 units apart: previous at STAGE_CENTER_X - 340, next
        // at -220 and mode at -100.
        _buttonMusicMode = new ButtonMusicHudMode(_tween,
			ConstantsApp.STAGE_CENTER_X - 100,
			200,
			0
		);
        _buttonMusicMode.dispatcher.addEventListener(EVENT.CLICK, _onEventClickButtonMode);

        _trayBottom.addElement(_buttonMusicMode);
        // Zero scale hides the button until easePopIn in _openScreen grows it to 1, and disabling
        // it blocks clicks until _onScreenOpen.
        _buttonMusicMode.scaleX = _buttonMusicMode.scaleY = 0;
        _buttonMusicMode.disable();

        _buttonMusicPrevious = new ButtonMusicHudPrevious(_tween, ConstantsApp.STAGE_CENTER_X - 340, 200, 0);
        _buttonMusicNext = new ButtonMusicHudNext(_tween, ConstantsApp.STAGE_CENTER_X - 220, 200, 0);
        _buttonMusicPrevious.dispatcher.addEventListener(EVENT.CLICK, _onEventClickButtonPrevious);
        _buttonMusicNext.dispatcher.addEventListener(EVENT.CLICK, _onEventClickButtonNext);

        _trayBottom.addElement(_buttonMusicPrevious);
        _trayBottom.addElement(_buttonMusicNext);
        _buttonMusicPrevious.scaleX = _buttonMusicPrevious.scaleY = 0;
        _buttonMusicNext.scaleX = _buttonMusicNext.scaleY = 0;
        _buttonMusicPrevious.disable();
        _buttonMusicNext.disable();

        _trayBottom.layer = LayerMask.NameToLayer("UI");
        _trayTop.layer = LayerMask.NameToLayer("UI");

		// The top tray goes to -1000 and the bottom tray to +1000; the open tweens bring both back
		// to _TRAY_TOP_ON_Y (0).
		_trayTop.y -= 1000;
		_trayBottom.y += 1000;

        // A zero-time update applies the starting positions and scales before the screen first
        // opens.
        update(0f);
    }

    //-----------------------------------------------------
    // EVENT HANDLERS

    protected override void _addEventListeners()
    {
        base._addEventListeners ();
    }

    protected override void _removeEventListeners()
    {
        base._removeEventListeners ();
    }

    protected override void _onViewportResize()
    {

    }

	 protected override void _handleInputEvent( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer )
	 {
	 	// Input is dropped while another screen is on top, so clicks cannot reach this HUD's
	 	// buttons underneath it.
	 	if( !_isOnTop ) return;
	 	
	 	base._handleInputEvent (pInput, pPhase, pPointer);
	 }

    //-----------------------------------------------------
    // UI TRANSITIONS

    // Override to start display for screen opening
    protected override void _openScreen()
    {
        // The trays take 0.2 s to slide in, much shorter than the 0.6 s open timer below.
        _tween.tween(_trayTop, .2f, new Dictionary<string, float> { { "y", _TRAY_TOP_ON_Y } }, true, EASE.EASE_QUAD_OUT);
        _tween.tween(_trayBottom, .2f, new Dictionary<string, float> { { "y", _TRAY_TOP_ON_Y } }, true, EASE.EASE_QUAD_OUT);

		WMTweenUtils.easePopIn( _buttonMusicMode, _tween, 1, 1, 0.4f, 0.6f );
		WMTweenUtils.easePopIn( _buttonMusicPrevious, _tween, 1, 1, 0.4f, 0.6f );
		WMTweenUtils.easePopIn( _buttonMusicNext, _tween, 1, 1, 0.4f, 0.6f );

        // Open completion comes from this fixed 0.6 s timer, not from the end of any tween.
        _tween.timer(0.6f).onComplete(_onOpenComplete);
    }

    protected override void _onScreenOpen()
    {
		// The buttons are enabled only here, after the open sequence, so a half-scaled button
		// cannot be clicked.
		_buttonMusicMode.enable();
		_buttonMusicPrevious.enable();
		_buttonMusicNext.enable();

        base._onScreenOpen();
    }

    // Override to start display for screen closing
    protected override void _closeScreen()
    {
        // The buttons are disabled before the close completes, so no click is handled during or
        // after closing.
        _disableButtons();

		_onCloseComplete();
    }

    private void _disableButtons()
    {
		_buttonMusicMode.disable();
		_buttonMusicPrevious.disable();
		_buttonMusicNext.disable();
    }

    private void _onEventClickButtonMode(WMEvent wmEvent)
    {
        // Mode clicks change only the button's own state and send no global event, unlike previous
        // and next.
        _buttonMusicMode.toggle();
    }

    private void _onEventClickButtonPrevious(WMEvent wmEvent)
    {
        // Track changes go out through ConstantsEvent; this HUD keeps no playlist state of its
        // own.
        ConstantsEvent.musicPrevious();
    }

    private void _onEventClickButtonPlay(WMEvent wmEvent)
    {
    }

    private void _onEventClickButtonNext(WMEvent wmEvent)
    {
        ConstantsEvent.musicNext();
    }
}
