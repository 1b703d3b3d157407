using System;
using UnityEngine;

public class DisplaySendFilePercent : DisplayBase
{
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
    private float _scale;
}
