/*
 * A text button for an update flow: a blank button sprite carrying a word-wrapped green localized
 * label. setState moves between the check, download and install steps. Each state sets the label
 * key, the font size, whether the button is enabled, and the tint. Busy states disable the button
 * and darken it to 25%, while states that wait for a tap enable it at full colour.
 */
using UnityEngine;
using TMPro;

public class ButtonUpdate : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonUpdate(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.empty_btn, "ButtonUpdate", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;
        
        // The label starts on the blank key until setState is called.
        _text = addElement(new TextLocalized("blank", 150f));
        // The label is green, RGB 132, 204, 3 at full alpha, and wraps within a width of 200.
        _text.setColorInt(132, 204, 3, 255);
        _text.width = 200;
        _text.enableWordWrapping = true;
    }
    
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
    protected override float _customHitHeight { get { return 100f; } }

    // ========================================================================= //
    // Public methods.
    // ========================================================================= //

    public void setState(STATE state) {
        // The state is stored before the switch. NONE has no case, so it changes only _state.
        _state = state;
        
        switch (_state) {
            case (STATE.CHECK):
                // Each case that sets a key turns localization on first, so the text is looked up
                // as a key.
                _text.doLocalization = true;
                _text.text = "check_for_updates";
                _text.fontSize = 150f;
                enable();
                setColor(1f, 1f, 1f, 1f);
                break;
            case (STATE.CHECKING):
                _text.doLocalization = true;
                _text.text = "checking_wait";
                _text.fontSize = 150f;
                disable();
                setColor(0.25f, 0.25f, 0.25f, 1f);
                break;
            case (STATE.NO_UPDATES):
                _text.doLocalization = true;
                _text.text = "no_new_updates";
                _text.fontSize = 150f;
                enable();
                setColor(1f, 1f, 1f, 1f);
                break;
            case (STATE.DOWNLOAD_FIRMWARE):
                _text.doLocalization = true;
                _text.text = "download_firmware";
                _text.fontSize = 150f;
                enable();
                setColor(1f, 1f, 1f, 1f);
                break;
            case (STATE.DOWNLOADING):
                // DOWNLOADING sets the blank key without touching doLocalization or fontSize, so
                // it keeps what the previous state left.
                _text.text = "blank";
                disable();
                setColor(0.25f, 0.25f, 0.25f, 1f);
                break;
            case (STATE.INSTALL_NOW):
                _text.doLocalization = true;
                _text.text = "install_now";
                _text.fontSize = 150f;
                enable();
                setColor(1f, 1f, 1f, 1f);
                break;
            case (STATE.INSTALLING):
                // INSTALLING leaves the label as the previous state set it; for example, coming
                // from INSTALL_NOW, the label stays install_now.
                disable();
                setColor(0.25f, 0.25f, 0.25f, 1f);
                break;
            case (STATE.OK):
                _text.doLocalization = true;
                _text.text = "ok";
                // OK uses a font size of 260 instead of the 150 used by every other keyed state.
                _text.fontSize = 260f;
                enable();
                setColor(1f, 1f, 1f, 1f);
                break;
        }
    }

    public override void update(float dt)
    {   
        base.update(dt);
    }

    // ========================================================================= //
    // Internal properties.
    // ========================================================================= //
    
    private STATE _state;
    
    private TextLocalized _text;
    
    // ========================================================================= //
    // Nested types.
    // ========================================================================= //
    
    public enum STATE {
        /// <summary>
        /// NONE is the default value of _state before setState is ever called.
        /// </summary>
        NONE,
        CHECK,
        CHECKING,
        NO_UPDATES,
        DOWNLOAD_FIRMWARE,
        DOWNLOADING,
        INSTALL_NOW,
        INSTALLING,
        OK
    };
}
