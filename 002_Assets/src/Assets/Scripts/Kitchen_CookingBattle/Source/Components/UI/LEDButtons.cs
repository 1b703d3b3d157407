/*
 * Two text buttons that switch a stove LED on the toy on and off. Each click flips a local flag
 * and commits a brightness of 1.0 or 0 for its LED name. It then pushes the LED states to the toy
 * and swaps the label's localization key between turn-on and turn-off. The flag starts false, so
 * the first click turns the LED on.
 */
using UnityEngine;

/// <summary>
/// Drives the LED named Stove2 and uses the led_stove2 text keys.
/// </summary>
public class ButtonLEDCutting : ButtonBase {

    // Private properties
    private bool _flagLEDOn;
    private TextLocalized _text;

    public ButtonLEDCutting(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.empty_btn, "ButtonLEDCutting", x, y, z) {
        // The label starts on the turn-on key to match the initial off flag.
        _text = addElement<TextLocalized>(new TextLocalized("led_stove2_turn_on", 150));
        dispatcher.addEventListener(EVENT.CLICK, _handleButtonClick);
    }

    //_______________________________________ PUBLIC

    public override void dispose(){
        base.dispose();
        _text = null;
    }

    //_______________________________________ GET / SET

    protected override float _customHitWidth {
        get {
            return 266f;
        }
    }

    protected override float _customHitHeight {
        get {
            return 51f;
        }
    }

    //_______________________________________ PRIVATE

    private void _handleButtonClick(WMEvent wmEvent) {
        // Change the LED to the opposite setting
        _flagLEDOn = !_flagLEDOn;

        // Full brightness is 1.0 and off is 0; commitLEDState only records the value until
        // pushLEDStates sends it.
        if (_flagLEDOn) {
            ToyManager.instance.commitLEDState("Stove2", 1.0);
        } else {
            ToyManager.instance.commitLEDState("Stove2", 0);
        }
        // LEDs won't set unless we call this
        ToyManager.instance.pushLEDStates();

        _refreshText();
    }


    /// <summary>
    /// The label shows the action the next click will take, so an LED that is on shows the turn-off
    /// key.
    /// </summary>
    private void _refreshText() {

        if (_flagLEDOn) {
            _text.text = "led_stove2_turn_off";
        }
        else {
            _text.text = "led_stove2_turn_on";
        }

    }

}

/// <summary>
/// The same toggle for the LED named Stove1, with the led_stove1 text keys.
/// </summary>
public class ButtonLEDStove : ButtonBase {

    // Private properties
    private bool _flagLEDOn;
    private TextLocalized _text;

    public ButtonLEDStove(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.empty_btn, "ButtonLEDStove", x, y, z) {
        _text = addElement<TextLocalized>(new TextLocalized("led_stove1_turn_on", 150));
        dispatcher.addEventListener(EVENT.CLICK, _handleButtonClick);
    }

    //_______________________________________ PUBLIC

    public override void dispose(){
        base.dispose();
        _text = null;
    }

    //_______________________________________ GET / SET

    protected override float _customHitWidth {
        get {
            return 266f;
        }
    }

    protected override float _customHitHeight {
        get {
            return 51f;
        }
    }

    //_______________________________________ PRIVATE

    private void _handleButtonClick(WMEvent wmEvent) {
        // Change the LED to the opposite setting
        _flagLEDOn = !_flagLEDOn;

        // The flag is flipped before this check, so this branch sees the new state.
        if (_flagLEDOn) {
            ToyManager.instance.commitLEDState("Stove1", 1.0);
        } else {
            ToyManager.instance.commitLEDState("Stove1", 0);
        }
        // LEDs won't set unless we call this
        ToyManager.instance.pushLEDStates();

        _refreshText();
    }


    private void _refreshText() {

        if (_flagLEDOn) {
            _text.text = "led_stove1_turn_off";
        }
        else {
            _text.text = "led_stove1_turn_on";
        }

    }
}
