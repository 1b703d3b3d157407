/*
 * A back button on the ui_back sprite with a 100 by 100 hit area and the select click sound. It
 * registers no click listener itself.
 */
using UnityEngine;

public class ButtonRecipeBack : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor
    // ========================================================================= //

    public ButtonRecipeBack(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_back, "ButtonRecipeBack", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;
    }
    
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //

    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
    protected override float _customHitHeight { get { return 100f; } }
}
