/*
 * Invisible 120 by 120 hit area for the music HUD's next control, which plays the select sound and
 * dims to half grey when disabled.
 */
using UnityEngine;

public class ButtonMusicHudNext : ButtonBase {

	public ButtonMusicHudNext(WMTweener tween, float x = 0, float y = 0, float z = 0): base(tween, ASSET.NONE, SPRITE.NONE, "ButtonMusicHudNext", x, y, z) {
		clickSoundOverride = SOUND.A_select;
	}

	protected override float _customHitWidth {
		get { return 120; }
	}

	protected override float _customHitHeight {
		get { return 120; }
	}

	//_____________________________________________________ OVERRIDE

	protected override void _renderDisabled() {
		setColor(.5f, .5f, .5f, 1f);
	}
}
