/*
 * Displays a file-send percentage as localized text. Each refresh reads an integer from the global
 * instance and substitutes it into the localized "percent" template in place of every <v> token.
 * The same localization entry supplies the template, the font and a scale that sizes the text at
 * 200 times that scale.
 */
using System;
using UnityEngine;

public class DisplaySendFilePercent : DisplayBase
{
    // ========================================================================= //
    // Constructor.
    // ========================================================================= //

    public DisplaySendFilePercent(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.NONE, "DisplaySendFilePercent", x, y, z) {
        // The localization entry is read once, so the template, font and scale stay fixed for the
        // life of this display.
        _localizationData = SoltaRa.instance.localization.getLocalizationData(_LOCALIZED_TEXT_ID);
        _scale = _localizationData.scale;

        // The text starts empty and gets its first value from the refresh that follows.
        _text = addElement(new TextBase(string.Empty, 200f * _scale, font: _localizationData.font));

        _refresh();
    }

    // ========================================================================= //
    // Overrides.
    // ========================================================================= //

    public override void dispose() {
        base.dispose();
        
        _text = null;
        _localizationData = null;
    }
    
    protected override void _refresh() {
        _percent = SoltaRa.instance.getInt(_updateValue());

        // The null check lets a refresh that arrives after dispose has cleared _text do nothing
        // instead of failing.
        if (_text != null) {
            _text.text = _getLocalizedPercentText(_percent);
        }
    }

    protected override CLOUD _updateValue() {
        return CLOUD.INT_PERCENT_SEND_FILE;
    }
    
    // ========================================================================= //
    // Private methods.
    // ========================================================================= //

    string _getLocalizedPercentText(int percent) {
        string localizedText = _localizationData.data;

        // Example: a template of "<v>%" with _percent 42 becomes "42%"; the substituted value is
        // the _percent field set just before in _refresh.
        localizedText = localizedText.Replace("<v>", (_percent).ToString());
        return localizedText;
    }

    // ========================================================================= //
    // Private constants.
    // ========================================================================= //
    
    private const string _LOCALIZED_TEXT_ID = "percent";
    
    // ========================================================================= //
    // Private properties.
    // ========================================================================= //

    private TextBase _text;

    private WMLocalizationData _localizationData;

    private int _percent;
    /// <summary>
    /// The scale is used only to size the text when it is created.
    /// </summary>
    private float _scale;
}
