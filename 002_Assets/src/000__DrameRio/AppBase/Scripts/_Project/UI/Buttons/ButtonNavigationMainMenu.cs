using UnityEngine;
using TMPro;

public class ButtonNavigationMainMenu : ButtonBase
{
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
    protected override float _customHitHeight { get { return 100f; } }
    
    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent) {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
        VOManager.instance.stopQueue(VO_QUEUE_ID.WHATS_MISSING);
        ConstantsEvent.dispatchFlowEvent(FLOW.RETURN_TO_MENU);
    }
}
