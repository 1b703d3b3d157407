using UnityEngine;
using TMPro;

public class ButtonNavigationSkip : ButtonBase
{
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 112f; } }
    protected override float _customHitHeight { get { return 71f; } }
    
    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent) {
        VOManager.instance.stopQueue(VO_QUEUE_ID.INTRO_GAMES_PLANT);
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
        ConstantsEvent.fireEvent(EVENT.SKIP);
    }
}
