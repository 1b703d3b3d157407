/*
 * A sound toggle that flips both the sound-effect and music mute flags on each click. It picks its
 * on or off icon from the sound-effect flag alone.
 */
using UnityEngine;
using TMPro;

public class ButtonSoundToggle : ButtonBase
{
    public ButtonSoundToggle(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_appnav_music_on_icon, "ButtonSoundToggle", x, y, z)
    {
        _spriteUpOn = SPRITE.ui_appnav_music_on_icon;
        _spriteUpOff = SPRITE.ui_appnav_music_off_icon;
        _refreshMuteState();
        clickSoundOverride = SOUND.A_select;
    }

    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //

    // Event handlers.
    protected override void _click() {
        base._click();
        
        // Each flag is inverted on its own. Example: with sfx muted and music unmuted, a click
        // unmutes sfx and mutes music.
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
        // Only mutedSfx decides the icon; after the click in that example, the on icon shows.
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
