/*
 * Shows a navigation button that opens the trophies flow when clicked, and fades a glow sprite in
 * or out depending on whether the saved game reports new trophies. The glow check runs once during
 * construction. It runs again each time a CHECK_TROPHIES event reaches the global dispatcher,
 * while that listener is registered through the base class add and remove hooks. A click silences
 * two voice-over queues before it dispatches the flow event.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ButtonNavigationRewardZone : ButtonBase
{
    // ========================================================================= //
    // Constructor.
    // ========================================================================= //

    public ButtonNavigationRewardZone(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_appnav_rewardzone_icon, "ButtonNavigationRewardZone", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;
        dispatcher.addEventListener(EVENT.CLICK, _handleButtonClick);

        // The glow sits slightly behind at z 0.1 and starts fully transparent, so the first check
        // fades it in from zero instead of showing it at once.
        _glow = addElement(new SpriteElement(ASSET.NONE, SPRITE.ui_button_glow, "Glow", 0, 0, 0.1f));
        _glow.alpha = 0;
        // Passing null works here because the handler never reads its event argument.
        _checkForNewTrophies(null);
    }

    // ========================================================================= //
    // Destructor.
    // ========================================================================= //

    public override void dispose() {
        // The glow tween is stopped before base disposal, so a running fade does not act on a
        // torn-down element; _glow is cleared only afterwards, so the stop call still has a
        // target.
        _tweener.stop(_glow);
        base.dispose();
        _glow = null;
    }

    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
    protected override float _customHitHeight { get { return 100f; } }
    
    protected override void _addEventListeners() {
        base._addEventListeners();
        // This handler is paired with the removal below, so trophy checks update the glow only
        // while the base class keeps listeners active.
        SoltaRa.instance.dispatcher.addEventListener(EVENT.CHECK_TROPHIES, _checkForNewTrophies);
    }
    
    protected override void _removeEventListeners() {
        base._removeEventListeners();
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHECK_TROPHIES, _checkForNewTrophies);
    }
    
    // Render state methods.
    protected override void _renderUp() {
        // Always show color on up state.
        setColor(1f, 1f, 1f, 1f);
    }
    
    /// <summary>
    /// The disabled state halves the RGB channels and keeps full alpha, so the icon looks dimmed
    /// rather than faded.
    /// </summary>
    protected override void _renderDisabled() {
        setColor(0.5f, 0.5f, 0.5f, 1f);
    }
    
    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent) {
        // Both voice-over queues are stopped before the trophies flow opens.
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
        VOManager.instance.stopQueue(VO_QUEUE_ID.WHATS_MISSING);
        ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_TROPHIES);
    }
    
    // SoltaRaEvent handlers.
    private void _checkForNewTrophies(WMEvent wmEvent) {
        // Both branches run the same 0.2 second quad-eased tween and differ only in the target
        // alpha, 1 or 0, so repeated events simply retarget the fade.
        if (SaveData.savedGame.hasNewTrophies) {
            _tweener.tween (_glow, 0.2f, new Dictionary<string, float> { { "alpha", 1f } }, true, EASE.EASE_QUAD);
        } else {
            _tweener.tween (_glow, 0.2f, new Dictionary<string, float> { { "alpha", 0f } }, true, EASE.EASE_QUAD);
        }
    }
    
    // ========================================================================= //
    // Internal properties.
    // ========================================================================= //
    
    // Glow element.
    private SpriteElement _glow;
}
