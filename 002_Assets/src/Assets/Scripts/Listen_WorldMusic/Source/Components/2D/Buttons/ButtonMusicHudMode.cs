/*
 * Music HUD button that switches playback between repeat and shuffle and shows the matching
 * sprite. At construction it reads the stored playback state through SoltaRa.instance and sets its
 * sprite to match. Each toggle moves to the other state, swaps the sprite and writes the new value
 * back under the same key. So the button and the stored setting stay in step.
 */
using UnityEngine;

public class ButtonMusicHudMode : ButtonBase {

	private enum _STATE {REPEAT, SHUFFLE}

	//_______________________________________________ PRIVATE PROPERTIES

	private ButtonMusicHudMode._STATE _state;

	//_______________________________________________ C'TOR

	public ButtonMusicHudMode(WMTweener tween, float x=0, float y=0, float z=0): base(tween, ASSET.NONE, SPRITE.music_repeat, "ButtonMusicHudMode", x, y, z) {
		clickSoundOverride = SOUND.A_select;
		// Syncs the button with the saved playback state. If the stored value is neither REPEAT
		// nor SHUFFLE, _state keeps its default REPEAT, which is the first enum member, and the
		// repeat sprite from the constructor.
		_refresh();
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
	private void _setState(ButtonMusicHudMode._STATE state){

		// The state is stored before the sprite is chosen, so toggle reads the new state the next
		// time.
		_state = state;

		switch(_state){
			case ButtonMusicHudMode._STATE.REPEAT:
				setSprite(SPRITE.music_repeat);
				break;
			case ButtonMusicHudMode._STATE.SHUFFLE:
				setSprite(SPRITE.music_shuffle);
				break;
		}
	}


	//_____________________________________________________ PUBLIC


	// makes you go to the next state
	public void toggle(){
		switch(_state){
			case ButtonMusicHudMode._STATE.REPEAT:
				_setState(ButtonMusicHudMode._STATE.SHUFFLE);
				// The sprite is updated first, then the matching WorldMusic value is saved.
				// Example: pressed while on REPEAT, the button shows shuffle and stores
				// PLAY_BACK_STATE.SHUFFLE cast to int.
				SoltaRa.instance.setInt(CLOUD.INT_PLAY_BACK_STATE, (int)WorldMusic.PLAY_BACK_STATE.SHUFFLE);
				break;
			case ButtonMusicHudMode._STATE.SHUFFLE:
				_setState(ButtonMusicHudMode._STATE.REPEAT);
				SoltaRa.instance.setInt(CLOUD.INT_PLAY_BACK_STATE, (int)WorldMusic.PLAY_BACK_STATE.REPEAT);
				break;
		}
	}

	//_____________________________________________________  PRIVATE

	//refresh to  be accurate to the current state
	private void _refresh(){
		// The saved int is cast to WorldMusic.PLAY_BACK_STATE and mapped to the button's own
		// two-value enum.
		switch((WorldMusic.PLAY_BACK_STATE)SoltaRa.instance.getInt(CLOUD.INT_PLAY_BACK_STATE)){
			case WorldMusic.PLAY_BACK_STATE.REPEAT:
				_setState(ButtonMusicHudMode._STATE.REPEAT);
				break;
			case WorldMusic.PLAY_BACK_STATE.SHUFFLE:
				_setState(ButtonMusicHudMode._STATE.SHUFFLE);
				break;
		}
	}
}//End of class
