/*
 * An icon button that dispatches the OPEN_REWARD_STICKER flow on each click. It is drawn at full
 * colour when up and at half brightness when disabled, with a 100 by 100 hit area.
 */
using UnityEngine;
using TMPro;

public class ButtonNavigationDebugStickers : ButtonBase
{
    public ButtonNavigationDebugStickers(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_appnav_rewardzone_icon, "ButtonNavigationDebugStickers", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;
        dispatcher.addEventListener(EVENT.CLICK, _handleButtonClick);
    }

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
    
    /// <summary>
    /// The disabled state tints RGB to 0.5 with full alpha, and _renderUp sets it back to 1, so
    /// re-enabling restores the normal look.
    /// </summary>
    protected override void _renderDisabled() {
        setColor(0.5f, 0.5f, 0.5f, 1f);
    }
    
    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent) {
        // There are no checks before the dispatch, so every click sends the flow event.
        ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_REWARD_STICKER);
    }
}
