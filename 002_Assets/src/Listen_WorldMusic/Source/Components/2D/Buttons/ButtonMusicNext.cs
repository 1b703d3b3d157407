/*
 * Next button that uses the ui_back sprite and a 100 by 100 hit area. It tints to half grey when
 * disabled and back to white when released.
 */
using UnityEngine;

public class ButtonMusicNext : ButtonBase {

	public ButtonMusicNext(WMTweener tween, float x = 0, float y = 0, float z = 0):base(tween, ASSET.NONE, SPRITE.ui_back, "ButtonRecipeNext", x, y, z, 0, 0, 0, 1, 1, 1) {
		clickSoundOverride = SOUND.A_select;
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
}
