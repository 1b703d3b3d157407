/*
 * A next-reward arrow that reuses the ui_back sprite, flipped by a -1 X override scale. Pressing
 * tweens the scale to 0.9 over 0.15 s with quad ease-out, and releasing tweens it back to 1. The
 * disabled state is drawn at half brightness.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonRewardNext : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonRewardNext(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_back, "ButtonRewardNext", x, y, z, 0f, 0f, 0f, 1f, 1f, 1f)
    {
        clickSoundOverride = SOUND.A_select;

        // The override is set before render() so that the render uses the flipped X scale.
        setOverrideScale(-1f, 1f, 1f);
        render();
    }

    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //

    // Overrides.
    protected override float _customHitWidth { get { return 200f; } }
    protected override float _customHitHeight { get { return 200f; } }

	protected override void _renderDisabled() {
		setColor(0.5f, 0.5f, 0.5f, 1f);
	}

	protected override void _renderUp() {
		// Always show color on up state.
		setColor(1f, 1f, 1f, 1f);
	}
	
	protected override void _renderDown() {
		// Alpha is tweened to 1 as well, so a partly faded button becomes opaque when pressed.
		_tweener.tween(this, 0.15f, new Dictionary<string, float>() { { "scaleX", 0.9f }, { "scaleY", 0.9f }, { "alpha", 1f } }, true, EASE.EASE_QUAD_OUT);
	}
	
	protected override void _renderReturnUp() {
		// The scale goes back to 1 while _renderUp restores full colour.
		_tweener.tween(this, 0.15f, new Dictionary<string, float>() { { "scaleX", 1f }, { "scaleY", 1f }, { "alpha", 1f } }, true, EASE.EASE_QUAD_OUT);

		_renderUp();
	}
}
