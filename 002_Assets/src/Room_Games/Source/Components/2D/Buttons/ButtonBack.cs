/*
 * Back button drawn with the ui_back sprite that plays the select sound and uses a fixed 100 by
 * 100 hit area.
 */
using UnityEngine;

public class ButtonBack : ButtonBase {


  public ButtonBack(WMTweener tween, float x = 0, float y = 0, float z = 0):base(tween, ASSET.NONE, SPRITE.ui_back, "ButtonBack", x, y, z) {
    clickSoundOverride = SOUND.A_select;
  }

  protected override float _customHitWidth {
    get { return 100; }
  }
  protected override float _customHitHeight {
    get { return 100; }
  }
} // End of class
