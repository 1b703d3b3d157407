/*
 * Previous button that uses the ui_back sprite mirrored horizontally. When pressed it shrinks to
 * 90% with a short tween and grows back on release. Every input forces it onto layer 5.
 */
using UnityEngine;

public class ButtonMusicPrevious : ButtonBase {

	public ButtonMusicPrevious(WMTweener tween, float x = 0, float y = 0, float z = 0):base(tween, ASSET.NONE, SPRITE.ui_back, "ButtonRecipePrevious", x, y, z, 0, 0, 0, 1, 1, 1) {
		clickSoundOverride = SOUND.A_select;
		// A negative X scale flips the back arrow to point the other way; render applies the new
		// scale at once.
		setOverrideScale(-1, 1, 1);
		render();
	}

	protected override float _customHitWidth {
		get { return 100; }
	}
	protected override float _customHitHeight {
		get { return 100; }
	}

	//_____________________________________________________ OVERRIDE

	protected override void _renderDisabled() {
		setColor(.5f, .5f, .5f, 1f);
	}

	protected override void _renderUp() {
		setColor(1f, 1f, 1f, 1f);
	}

	protected override void _renderDown() {
		// Shrinks to 0.9 over 0.15 seconds with a quadratic ease-out.
		_tweener.tween(this, .15f, new System.Collections.Generic.Dictionary<string, float> {
			{"scaleX", .9f},
			{"scaleY", .9f},
			{"alpha", 1f}
		}, true, EASE.EASE_QUAD_OUT);

	}

	protected override void _renderReturnUp() {
		_tweener.tween(this, .15f, new System.Collections.Generic.Dictionary<string, float> {
			{"scaleX", 1f},
			{"scaleY", 1f},
			{"alpha", 1f}
		}, true, EASE.EASE_QUAD_OUT);

		// Resets the colour after the scale tween starts, so the release restores both size and
		// tint.
		_renderUp();
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer){
		// Sometimes this button gets pushed below the other ones, so keep it on its layer
		if(layer != 5){
			layer = 5;
		}
		base._onEventInput(pInput, pPhase, pPointer);
	}
}
