/*
 * Free-play menu button on the ButtonMenuAnimation Spine asset. It plays intro, press, release and
 * wiggle clips on track 0 and has a 305 by 235 hit area and the select click sound. Its overridden
 * render hooks turn up into a release clip with the colour reset to white, down into a press clip
 * and disabled into half-brightness grey.
 */
using UnityEngine;

public class ButtonMenuFreePlay : SpineAnimatedButton {

    // Private properties
    private TextLocalized _text;

    //_______________________________________ CONSTRUCTOR

    public ButtonMenuFreePlay(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.ButtonMenuAnimation, "ButtonMenuFreePlay", x, y, z) {
        clickSoundOverride = SOUND.A_select;
    }

    //_______________________________________ PUBLIC

    public override void dispose() {
        base.dispose();
        _text = null;
    }

    //_______________________________________ GET / SET

    protected override float _customHitWidth {
        get {
            return 305f;
        }
    }

    protected override float _customHitHeight {
        get {
            return 235f;
        }
    }

    //_______________________________________ ANIM

    public void doIntroAnimation() {
        setAnimation(0, SPINE_ANIM.ButtonMenuAnimation_in, 1f, false, true);
    }

    //_______________________________________ PRIVATE

    protected override void _renderUp() {
        setAnimation(0, SPINE_ANIM.ButtonMenuAnimation_click_out, 1f, false, true);
        setColor(1f, 1f, 1f, 1f);
    }

    protected override void _renderDisabled() {
        setColor(.5f, .5f, .5f, 1f);
    }

    protected override void _renderDown() {
        // Returning to the setup pose makes the press clip start from rest, whatever clip was
        // playing before.
        setToSetupPose();
        setAnimation(0, SPINE_ANIM.ButtonMenuAnimation_click_in, 1f, false, true);
    }

    //_______________________________________ ANIM

    public void wiggle() {
        setAnimation(0, SPINE_ANIM.ButtonGamesAnimation_wiggle, 1f, false, true);
    }
} //End of class
