/*
 * Builds a loading display from a top tray holding an animated pot and a bottom tray holding a
 * three-layer progress bar. Each refresh reads the float load-progress value from the global
 * instance, scales the bar fill to match, and makes the pot boil and shake when progress first
 * crosses 100. leave slides the two trays apart and reports completion through the top tray's
 * tween.
 */
using System;

using System.Collections.Generic;
using UnityEngine;

public class DisplayLoader : DisplayBase
{
    // ========================================================================= //
    // Constructor.
    // ========================================================================= //

    public DisplayLoader(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.NONE, "DisplayLoader", x, y, z) {
        _trayTop = addElement(new Element(ASSET.NONE, "TrayTop"));
        _trayBottom = addElement(new Element(ASSET.NONE, "TrayBottom"));

        // The pot is a child of the top tray, so it slides away with that tray in leave; it starts
        // its entry animation at once.
        _loadingPot = _trayTop.addElement(new LoadingPot(_tween, "LoadingPot", 0, -50f, 0));
        _loadingPot.enter();

        // All three bar layers share y 200 inside the bottom tray; z values of 0, -0.1 and -0.2
        // stack the fill between the background and the top frame.
        _trayBottom.addElement(new SpriteElement(ASSET.NONE, SPRITE.ui_loadingbar_bg, "LoadingBarBackground", 0, _BAR_ORIGIN_Y, 0));
        _bar = _trayBottom.addElement(new SpriteElement(ASSET.NONE, SPRITE.ui_loadingbar_loader, "LoadingBar", 0, _BAR_ORIGIN_Y, -0.1f));
        _trayBottom.addElement(new SpriteElement(ASSET.NONE, SPRITE.ui_loadingbar_top, "LoadingBarTop", 0, _BAR_ORIGIN_Y, -0.2f));

        // The fill's starting scale counts as full width, and progress from 0 to 100 maps onto 0
        // up to this value.
        _barScaleMax = _bar.scaleX;

        _refresh();
    }

    // ========================================================================= //
    // Overrides.
    // ========================================================================= //

    public override void dispose() {
        base.dispose();

        _bar = null;
        _loadingPot = null;
        _trayTop = null;
        _trayBottom = null;
    }

    protected override CLOUD _updateValue() {
        return CLOUD.FLOAT_LOAD_PROGRESS;
    }
    
    protected override void _refresh() {
        _lastProgress = _progress;

        _progress = SoltaRa.instance.getFloat(_updateValue());

        if (_bar != null) {
            // Example: with _barScaleMax 2, progress 50 gives scaleX 1, and progress 130 would
            // give 2.6, which the Min clamps to 2.
            _bar.scaleX = Math.Min(_progress / 100f * _barScaleMax, _barScaleMax);
        }

		// Only the crossing from below 100 to 100 or above triggers the pot, so later refreshes at
		// 100 do not repeat it; because _progress starts at 0, a value already at 100 fires on the
		// first refresh.
		if (_lastProgress < 100f && _progress >= 100f) {
			_loadingPot.boil();
			_loadingPot.shake();
		}
    }

	// ========================================================================= //
    // Public methods.
    // ========================================================================= //
	
	public void leave(WMTweenDef.TweenCompleteDelegate onComplete) {
		// Both trays use the same 0.35 second ease-in, to y -380 and y 380, so attaching
		// onComplete to the top tray's tween alone fires the callback once, when both have
		// finished.
		_tween.tween(_trayTop, _LOAD_LEAVE_TIME, new Dictionary<string, float> { { "y", -380f } }, true, EASE.EASE_IN).onComplete(onComplete);
		_tween.tween(_trayBottom, _LOAD_LEAVE_TIME, new Dictionary<string, float> { { "y", 380f } }, true, EASE.EASE_IN);
	}
	
    // ========================================================================= //
    // Private constants.
    // ========================================================================= //

    private const float _LOAD_LEAVE_TIME = 0.35f;
	private const float _BAR_ORIGIN_Y = 200f;

    // ========================================================================= //
    // Private properties.
    // ========================================================================= //
    
	private Element _trayTop;
	private Element _trayBottom;
	private Element _bar;
	private LoadingPot _loadingPot;

    /// <summary>
    /// Holds the value from the previous refresh, used only for the crossing check.
    /// </summary>
    private float _lastProgress;
    private float _progress;
    private float _barScaleMax;
}
