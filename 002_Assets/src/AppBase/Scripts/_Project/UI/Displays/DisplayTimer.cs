/*
 * A timer icon with a text overlay that shows FLOAT_HUD_TIMER seconds as minutes and zero-padded
 * seconds. It is refreshed by matching UPDATE_DISPLAY events.
 */
using UnityEngine;
using System;

public class DisplayTimer : DisplayBase
{
    // ========================================================================= //
    // Constructor.
    // ========================================================================= //

    public DisplayTimer(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_appnav_timer_icon, "DisplayTimer", x, y, z) {
        _text = addElement(new TextBase(string.Empty, 200f, z: -0.1f));

        // This refresh fills the text, which was still null when DisplayBase's constructor made
        // its refresh.
        _refresh();
    }

    // ========================================================================= //
    // Overrides.
    // ========================================================================= //

    public override void dispose() {
        base.dispose();
        
        _text = null;
    }

    protected override void _refresh() {
        _seconds = SoltaRa.instance.getFloat(_updateValue());

        // Seconds are rounded up before formatting. Example: 75.2 becomes 76 and shows as 1:16,
        // and 0.1 shows as 0:01.
        _time = new TimeSpan(0, 0, Mathf.CeilToInt(_seconds));

        if (_text != null) {
            _text.text = string.Format("{0:0}:{1:00}", _time.Minutes, _time.Seconds);
        }
    }

    protected override CLOUD _updateValue() {
        return CLOUD.FLOAT_HUD_TIMER;
    }

    // ========================================================================= //
    // Private properties.
    // ========================================================================= //

    private TextBase _text;
    private TimeSpan _time;
    private float _seconds;
}
