/*
 * A music mute toggle that shows one sprite while music is on and another while it is muted. The
 * sprite is chosen from SoltaRa's mutedMusic flag at construction and again after each click. A
 * click flips the flag, saves preferences, and re-renders the up state. The short constructor
 * supplies the standard app-nav on and off icons.
 */
using UnityEngine;
using TMPro;

public class ButtonNavigationMusic : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonNavigationMusic(WMTweener tween,
                                    float x,
                                    float y,
                                    float z,
                                    ASSET asset,
                                    SPRITE spriteUpOn,
                                    SPRITE spriteUpOff=SPRITE.NONE,
                                    SPRITE spriteOverOn=SPRITE.NONE,
                                    SPRITE spriteOverOff=SPRITE.NONE,
                                    SPRITE spriteDownOn=SPRITE.NONE,
                                    SPRITE spriteDownOff=SPRITE.NONE,
                                    SPRITE spriteDisabledOn=SPRITE.NONE,
                                    SPRITE spriteDisabledOff=SPRITE.NONE
                                ) : base(tween,asset,spriteUpOn,"ButtonNavigationMusic",x,y,z) {
        
        // Only the two up sprites are kept, and _refreshMuteState swaps between them.
        _spriteUpOn = spriteUpOn;
        _spriteUpOff = spriteUpOff;
        
        // The mute state is read before the first _renderUp so the first icon shown matches the
        // current setting.
        _refreshMuteState();
        
        _renderUp();
        
        clickSoundOverride = SOUND.A_select;
    }
    
    public ButtonNavigationMusic(WMTweener tween, float x, float y, float z)
        : this(tween, x, y, z, ASSET.NONE, SPRITE.ui_appnav_music_on_icon, SPRITE.ui_appnav_music_off_icon) {
    }
    
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
    protected override float _customHitHeight { get { return 100f; } }
    
    // Event handlers.
    protected override void _click() {
        base._click();
        
        // Example: mutedMusic false becomes true, savePreferences stores the new value, and then
        // the icon switches to the off sprite.
        SoltaRa.instance.sound.setMuteMusic(!SoltaRa.instance.sound.mutedMusic);
        ConstantsApp.savePreferences();
        
        _refreshMuteState();
        
        // Force to up state graphics.
        _renderUp();
    }

    // ========================================================================= //
    // Private methods.
    // ========================================================================= //
    
    private void _refreshMuteState() {
        // The flag is read live from SoltaRa on each call rather than cached, so the icon follows
        // whatever the sound system currently reports.
        if (SoltaRa.instance.sound.mutedMusic) {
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
