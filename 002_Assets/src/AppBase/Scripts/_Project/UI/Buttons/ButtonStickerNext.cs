/*
 * A sticker next button on the ui_back sprite with a 100 by 100 hit area, drawn at half brightness
 * when disabled.
 */
using UnityEngine;


public class ButtonStickerNext : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonStickerNext(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_back, "ButtonStickerNext", x, y, z, 0f, 0f, 0f, 1f, 1f, 1f)
    {
        clickSoundOverride = SOUND.A_select;
    }
    
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //

    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
    protected override float _customHitHeight { get { return 100f; } }

	/// <summary>
	/// Only the disabled look is overridden here; the other states use ButtonBase's rendering.
	/// </summary>
	protected override void _renderDisabled() {
		setColor(0.5f, 0.5f, 0.5f, 1f);
	}
}
