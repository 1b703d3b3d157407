/*
 * A large recipe card button on the ui_recipe_bg sprite, with a 761 by 515 hit area and the select
 * click sound. No click listener is registered here.
 */
using UnityEngine;

public class ButtonRecipeSelect : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor
    // ========================================================================= //

    public ButtonRecipeSelect(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_recipe_bg, "ButtonRecipeSelect", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;
    }
    
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //

    // Overrides.
    protected override float _customHitWidth { get { return 761f; } }
    protected override float _customHitHeight { get { return 515f; } }
}
