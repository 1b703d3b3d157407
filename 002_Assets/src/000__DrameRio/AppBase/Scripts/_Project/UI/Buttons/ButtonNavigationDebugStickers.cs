using UnityEngine;
using TMPro;

public class ButtonNavigationDebugStickers : ButtonBase
{
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
    protected override float _customHitHeight { get { return 100f; } }
    
    // Render state methods.
    protected override void _renderUp() {
        // Always show color on up state.
        setColor(1f, 1f, 1f, 1f);
    }
    
    protected override void _renderDisabled() {
        setColor(0.5f, 0.5f, 0.5f, 1f);
    }
    
    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent) {
        ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_REWARD_STICKER);
    }
}
