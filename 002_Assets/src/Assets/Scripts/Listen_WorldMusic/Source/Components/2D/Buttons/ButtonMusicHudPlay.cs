/*
 * Music HUD play/pause control with a 120 by 120 hit area, a select click sound and a grey
 * disabled tint. It tracks a pause or play state that toggle flips. Its constructor sets the state
 * to PAUSE.
 */
using UnityEngine;

public class ButtonMusicHudPlay : ButtonBase {

	private enum _STATE {PAUSE, PLAY}

	//_______________________________________________ PRIVATE PROPERTIES

	private ButtonMusicHudPlay._STATE _state;

	//_______________________________________________ C'TOR

	public ButtonMusicHudPlay(WMTweener tween, float x = 0, float y = 0, float z = 0): base(tween, ASSET.NONE, SPRITE.NONE, "ButtonMusicHudPlay", x, y, z) {
		clickSoundOverride = SOUND.A_select;
		_setState(ButtonMusicHudPlay._STATE.PAUSE);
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

	// sets state
	private void _setState(ButtonMusicHudPlay._STATE state){
		_state = state;
		switch(_state){
			case ButtonMusicHudPlay._STATE.PAUSE:
				setSprite(SPRITE.NONE);
				break;
			case ButtonMusicHudPlay._STATE.PLAY:
				setSprite(SPRITE.NONE);
				break;
		}
	}

	//________________________________ PUBLIC

	public void toggle(){
		switch(_state){
			case ButtonMusicHudPlay._STATE.PAUSE:
				_setState(ButtonMusicHudPlay._STATE.PLAY);
				break;
			case ButtonMusicHudPlay._STATE.PLAY:
				_setState(ButtonMusicHudPlay._STATE.PAUSE);
				break;
		}
	}
}
