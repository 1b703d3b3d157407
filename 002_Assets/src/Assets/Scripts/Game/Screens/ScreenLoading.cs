/*
 * Shows a loader for a fixed 3 seconds, counted down in update. Each frame until the countdown
 * ends, it writes a progress value to the cloud store. At zero it dispatches CLOSE_LOADING once;
 * closing then waits for the loader's leave animation before reporting completion.
 */
using UnityEngine;

public class ScreenLoading : ScreenBase
{
    private DisplayLoader _loader = null;
    /// <summary>
    /// Starts at the full delay and counts down to 0; it is never reset, so the countdown runs once
    /// per instance.
    /// </summary>
    private float _timer = DEFAULT_DELAY;

    const float DEFAULT_DELAY = 3;

    public ScreenLoading( SCREEN pId, Transform pParent ) : base( pId, pParent )
    {
    }

    public override void dispose()
    {
        base.dispose();
        _loader = null;
    }

    protected override void _buildScreen()
    {
        _loader = _elementManager.addElement<DisplayLoader>( new DisplayLoader( _tween, 0, 25 ) );
    }

    protected override void _openScreen()
    {
        _onOpenComplete();
    }

    protected override void _closeScreen()
    {
        // Close completes only when the loader's leave animation calls back.
        _loader.leave( _onCloseComplete );
    }

    public override void update(float dt)
    {
        base.update( dt );
        
        // Once _timer reaches 0 this block is skipped, so CLOSE_LOADING is sent only once.
        if ( _timer > 0.0f ) {
            _timer -= dt;
    
            if ( _timer <= 0.0f ) {
                _timer = 0.0f;
                ConstantsEvent.dispatchFlowEvent( FLOW.CLOSE_LOADING );
            }
            // The value is (3 - _timer) * 100. For example, with 1.5 s left it is 150, and it
            // reaches 300 on the last step.
            SoltaRa.instance.setFloat( CLOUD.FLOAT_LOAD_PROGRESS, ( DEFAULT_DELAY - _timer ) * 100.0f );
        }
    }

    protected void _onButtonMusicClick( WMEvent pEvent )
    {
        if ( !_isOnTop || _state != SCREEN_STATE.OPEN ) {
            return;
        }

        // Flips the current music mute and saves preferences at once so the change persists.
        SoltaRa.instance.sound.setMuteMusic( !SoltaRa.instance.sound.mutedMusic );
        ConstantsApp.savePreferences();
    }

    protected void _onButtonSoundClick( WMEvent pEvent )
    {
        if ( !_isOnTop || _state != SCREEN_STATE.OPEN ) {
            return;
        }

        SoltaRa.instance.sound.setMuteSfx( !SoltaRa.instance.sound.mutedSfx );
        ConstantsApp.savePreferences();
    }

    private void _onButtonDoneClick( WMEvent pEvent )
    {
        if ( !_isOnTop || _state != SCREEN_STATE.OPEN ) {
            return;
        }
    }

    protected override void _handleInputEvent( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer )
    {
        // Input is used only while on top and fully open; this override never passes input on to
        // the base.
        if ( !_isOnTop || _state != SCREEN_STATE.OPEN ) {
            return;
        }
        switch (pPhase)
        {
           case INPUT_PHASE.START:
           switch (pInput)
           {
              case INPUT_TYPE.ESC:
              break;
           }
           break;
        }
    }
}
