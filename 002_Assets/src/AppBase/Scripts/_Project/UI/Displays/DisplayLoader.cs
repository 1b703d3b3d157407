using System;

using System.Collections.Generic;
using UnityEngine;

public class DisplayLoader : DisplayBase
{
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
            _bar.scaleX = Math.Min(_progress / 100f * _barScaleMax, _barScaleMax);
        }

		if (_lastProgress < 100f && _progress >= 100f) {
			_loadingPot.boil();
			_loadingPot.shake();
		}
    }

	// ========================================================================= //
    // Public methods.
    // ========================================================================= //
	
	public void leave(WMTweenDef.TweenCompleteDelegate onComplete) {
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

    private float _lastProgress;
    private float _progress;
    private float _barScaleMax;
}
