using UnityEngine;
using TMPro;

public class ButtonSoundToggle : ButtonBase
{
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //

    // Event handlers.
    protected override void _click() {
        base._click();
        
        SoltaRa.instance.sound.setMuteSfx(!SoltaRa.instance.sound.mutedSfx);
        
        SoltaRa.instance.sound.setMuteMusic(!SoltaRa.instance.sound.mutedMusic);
        
        _refreshMuteState();
        
        // Force to up state graphics.
        _renderUp();
    }

    // ========================================================================= //
    // Private methods.
    // ========================================================================= //
    
    private void _refreshMuteState() {
        if (SoltaRa.instance.sound.mutedSfx) {
            setSprite(_spriteUpOff);
        } else {
            setSprite(_spriteUpOn);
        }
    }
    
    // ========================================================================= //
    // Private properties.
    // ========================================================================= //

    private SPRITE _spriteUpOn;
    private SPRITE _spriteUpOff;
}
