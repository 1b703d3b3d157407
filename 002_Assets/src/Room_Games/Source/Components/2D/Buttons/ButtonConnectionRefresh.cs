/*
 * Refresh button for the disconnected state that shows the cs_disconnected_refresh_btn skin. It
 * plays the select sound and uses a 188 by 195 hit area.
 */
using UnityEngine;

public class ButtonConnectionRefresh : SpineAnimatedButton {

  //______________________________________________ C'TOR

  public ButtonConnectionRefresh(WMTweener tween, float x = 0, float y = 0, float z = 0):base(tween, ASSET.ConnectionButton, "ButtonConnectionRefresh", x, y, z) {
    clickSoundOverride = SOUND.A_select;
    setSkin("cs_disconnected_refresh_btn");
  }

  protected override float _customHitWidth {
    get { return 188; }
  }

  protected override float _customHitHeight {
    get { return 195; }
  }
} // End of class
