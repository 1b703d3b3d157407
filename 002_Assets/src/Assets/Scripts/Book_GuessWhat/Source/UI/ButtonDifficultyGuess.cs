using UnityEngine;

public class ButtonDifficultyPreschool : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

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

public class ButtonDifficultyToddler : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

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

public class ButtonFirstUseConnect : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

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

public class ButtonFirstUseLearnMore : SpineAnimatedButton {
    // Private properties
    private TextLocalized _text;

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
