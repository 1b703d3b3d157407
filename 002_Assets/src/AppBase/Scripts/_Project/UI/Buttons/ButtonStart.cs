/*
 * A Spine-animated start button on the StartPlayButton asset, with a 188 by 195 hit area and the
 * select click sound.
 */
using UnityEngine;
using TMPro;

public class ButtonStart : SpineAnimatedButton
{
    public ButtonStart(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.StartPlayButton, "ButtonStart", x, y, z)
    {
		clickSoundOverride = SOUND.A_select;
    }

    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 188f; } }
	protected override float _customHitHeight { get { return 195f; } }
}
