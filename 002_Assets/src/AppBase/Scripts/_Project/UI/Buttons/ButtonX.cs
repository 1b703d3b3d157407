/*
 * A close button that reuses the Spine ConnectionButton asset with the cs_close_btn skin, a 188 by
 * 195 hit area and the select click sound.
 */
using UnityEngine;
using TMPro;

public class ButtonX : SpineAnimatedButton
{
    public ButtonX(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.ConnectionButton, "ButtonX", x, y, z)
    {
		clickSoundOverride = SOUND.A_select;
        setSkin("cs_close_btn");
    }

    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 188f; } }
	protected override float _customHitHeight { get { return 195f; } }
}
