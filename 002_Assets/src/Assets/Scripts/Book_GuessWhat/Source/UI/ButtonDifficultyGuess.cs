/*
 * Four Spine-animated menu buttons that differ only in their class and object names. Each one
 * plays the select sound on click and uses a 300 by 230 hit area. Each plays the menu animation's
 * intro when asked, and click-in and click-out animations on press and release. Release also
 * restores full colour, undoing the half-grey tint that a disabled button gets.
 */
using UnityEngine;

/// <summary>
/// The preschool difficulty button; it is built on the shared ButtonMenuAnimation asset.
/// </summary>
public class ButtonDifficultyPreschool : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

    //_______________________________________ CONSTRUCTOR

    public ButtonDifficultyPreschool(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.ButtonMenuAnimation, "ButtonDifficultyPreschool", x, y, z) {
        clickSoundOverride = SOUND.A_select;
    }

    //_______________________________________ PUBLIC

    public override void dispose(){
        base.dispose();
        _text = null;
    }

    //_______________________________________ GET / SET

    protected override float _customHitWidth {
        get {
            return 300f;
        }
    }

    protected override float _customHitHeight {
        get {
            return 230f;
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

    protected override void _renderDown() {
        setAnimation(0, SPINE_ANIM.ButtonMenuAnimation_click_in, 1f, false, true);
    }

    /// <summary>
    /// Tints to half brightness with full alpha; no animation is played.
    /// </summary>
    protected override void _renderDisabled() {
        setColor(.5f, .5f, .5f, 1f);
    }
}

/// <summary>
/// The toddler difficulty button, identical in behaviour to the preschool one apart from its name.
/// </summary>
public class ButtonDifficultyToddler : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

    //_______________________________________ CONSTRUCTOR

    public ButtonDifficultyToddler(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.ButtonMenuAnimation, "ButtonDifficultyToddler", x, y, z) {
        clickSoundOverride = SOUND.A_select;
    }

    //_______________________________________ PUBLIC

    public override void dispose(){
        base.dispose();
        _text = null;
    }

    //_______________________________________ GET / SET

    protected override float _customHitWidth {
        get {
            return 300f;
        }
    }

    protected override float _customHitHeight {
        get {
            return 230f;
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

    protected override void _renderDown() {
        setAnimation(0, SPINE_ANIM.ButtonMenuAnimation_click_in, 1f, false, true);
    }

    protected override void _renderDisabled() {
        setColor(.5f, .5f, .5f, 1f);
    }
}

/// <summary>
/// The first-use connect button, with the same animation, hit area and disabled tint as the
/// difficulty buttons.
/// </summary>
public class ButtonFirstUseConnect : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

    //_______________________________________ CONSTRUCTOR

    public ButtonFirstUseConnect(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.ButtonMenuAnimation, "ButtonFirstUseConnect", x, y, z) {
        clickSoundOverride = SOUND.A_select;
    }

    //_______________________________________ PUBLIC

    public override void dispose(){
        base.dispose();
        _text = null;
    }

    //_______________________________________ GET / SET

    protected override float _customHitWidth {
        get {
            return 300f;
        }
    }

    protected override float _customHitHeight {
        get {
            return 230f;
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

    protected override void _renderDown() {
        setAnimation(0, SPINE_ANIM.ButtonMenuAnimation_click_in, 1f, false, true);
    }

    protected override void _renderDisabled() {
        setColor(.5f, .5f, .5f, 1f);
    }
}

/// <summary>
/// The first-use learn-more button, with the same behaviour as the connect button.
/// </summary>
public class ButtonFirstUseLearnMore : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

    //_______________________________________ CONSTRUCTOR

    public ButtonFirstUseLearnMore(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.ButtonMenuAnimation, "ButtonFirstUseLearnMore", x, y, z) {
        clickSoundOverride = SOUND.A_select;
    }

    //_______________________________________ PUBLIC

    public override void dispose(){
        base.dispose();
        _text = null;
    }

    //_______________________________________ GET / SET

    protected override float _customHitWidth {
        get {
            return 300f;
        }
    }

    protected override float _customHitHeight {
        get {
            return 230f;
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

    protected override void _renderDown() {
        setAnimation(0, SPINE_ANIM.ButtonMenuAnimation_click_in, 1f, false, true);
    }

    protected override void _renderDisabled() {
        setColor(.5f, .5f, .5f, 1f);
    }
}
