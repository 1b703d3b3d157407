/*
 * An icon button that leads to the games menu. On click it stops the DEFAULT and WHATS_MISSING
 * voice-over queues, then dispatches RETURN_TO_MENU_GAMES.
 */
using UnityEngine;
using TMPro;

public class ButtonNavigationGamesList : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonNavigationGamesList(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.gameslist_btn, "ButtonNavigationGamesList", x, y, z)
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
    
    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent) {
        // Both queues are stopped before the flow event goes out. The music list and recipe list
        // buttons stop only DEFAULT.
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
        VOManager.instance.stopQueue(VO_QUEUE_ID.WHATS_MISSING);
        ConstantsEvent.dispatchFlowEvent(FLOW.RETURN_TO_MENU_GAMES);
    }
}
