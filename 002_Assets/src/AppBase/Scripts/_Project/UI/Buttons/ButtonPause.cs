/*
 * A pause icon button on the music_pause sprite with a 100 by 100 hit area and the select click
 * sound. It registers no click listener itself.
 */
using UnityEngine;
using TMPro;

public class ButtonPause : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonPause(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.music_pause, "ButtonPause", x, y, z)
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
