using UnityEngine;
using TMPro;

/// <summary>
/// Skip button with a wide, short hit area of 112 by 71 instead of the 100 by 100 used by the other
/// navigation buttons.
/// </summary>
public class ButtonNavigationSkip : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonNavigationSkip(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_appnav_skip, "ButtonNavigationSkip", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;
        dispatcher.addEventListener(EVENT.CLICK, _handleButtonClick);
    }

    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 112f; } }
    protected override float _customHitHeight { get { return 71f; } }
    
    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent) {
        // Stops the plant games intro queue and the default queue before firing SKIP, so narration
        // does not run on past the skip.
        VOManager.instance.stopQueue(VO_QUEUE_ID.INTRO_GAMES_PLANT);
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
        ConstantsEvent.fireEvent(EVENT.SKIP);
    }
}
