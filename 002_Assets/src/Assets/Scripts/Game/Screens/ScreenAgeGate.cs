/*
 * Runs an age-check screen: an age-check widget over a dimmed backdrop, with a title, instruction
 * text and a back button. _buildScreen creates the elements and leaves the widget hidden and the
 * button at zero scale. _openScreen slides the widget in from the right and pops the texts and
 * button in, enabling the button only when its pop-in ends. A back click or a released Escape key
 * requests the close flow, but only while the screen is open and on top. A success event on the
 * shared dispatcher picks the next flow from the learn-more flag, which _onCloseComplete clears.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

//--------------------------------------------------------------------------
//  CLASS: ScreenAgeGate
//--------------------------------------------------------------------------
public partial class ScreenAgeGate : ScreenBase
{
    //------------------------------------------------------------------------
    // PROPERTIES
    //------------------------------------------------------------------------

    private SpriteElement _background;

    private TextLocalized _textTitle;
    private TextLocalized _textInstructions;
    private AgeGate _ageGate;
    private ButtonBack _buttonBack;

    //------------------------------------------------------------------------
    // SETUP
    //------------------------------------------------------------------------

    //---------------------------------------------------
    // CONSTRUCTOR
    //---------------------------------------------------
    public ScreenAgeGate( SCREEN pId, Transform pParent )
    : base( pId, pParent )
    {
    }//endconstructor


    //---------------------------------------------------
    // BUILD SCREEN
    //---------------------------------------------------
    protected override void _buildScreen( )
    {
        // Backdrop sprite used to dim what lies behind the screen; it is made fully transparent
        // below so that opening can fade its alpha up to 0.75.
        _background = _elementManager.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.white_square, "Element", 0, 0, 1, 0, 0, 0, 1, 498, 280 ));

        // The x given here is the widget's resting place; _openScreen reads it back as the
        // slide-in target after pushing the widget offscreen.
        _ageGate = _elementManager.addElement<AgeGate>( new AgeGate( _tween, ConstantsApp.STAGE_CENTER_X - 200, 0 ) );
        _buttonBack = _elementManager.addElement<ButtonBack>( new ButtonBack( _tween, -ConstantsApp.STAGE_CENTER_X + 50, 220 ) );

        _background.setColor( 0, 0, 0, 0 );

        _buttonBack.dispatcher.addEventListener( EVENT.CLICK, _handleButtonBackClick );

        // Title and instructions share this x so they form one column, with the title at y -60 and
        // the instructions at y -10.
        float instructionsXPosition = -ConstantsApp.STAGE_CENTER_X + 175f;
        _textTitle = _elementManager.addElement( new TextLocalized( "age_restricted", 300, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, false, instructionsXPosition, -60 ) );
        // Resources.Load returns null for a path it cannot find, and the "as Material" cast then
        // leaves null as well.
        _textTitle.fontMaterial = Resources.Load( "Fonts & Materials/Cocogoose SDF padding orange" , typeof(Material) ) as Material;
        _textTitle.width = 300;
        _textTitle.enableWordWrapping = true;
        _textTitle.alignment = TextAlignmentOptions.Bottom;
        _textInstructions = _elementManager.addElement( new TextLocalized( "enter_numbers", 150, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, false, instructionsXPosition, -10 ) );
        _textInstructions.setColor( 1, 1, 1, 1 );

        // Kept hidden until _openScreen has moved it offscreen, so it never shows at its resting
        // place before sliding in.
        _ageGate.visible = false;

        // Zero scale is the pop-in's starting point, and the button stays disabled until
        // _onScreenInComplete so it cannot be pressed mid-animation.
        _buttonBack.scaleX = _buttonBack.scaleY = 0;
        _buttonBack.disable( );

        // A zero time step applies the settings above to the elements without advancing any
        // animation.
        _elementManager.update( 0.0f );
    }//END _buildScreen


    //---------------------------------------------------
    // DEALLOCATE
    //---------------------------------------------------
    public override void dispose( )
    {
        base.dispose( );

        _background = null;

        _textTitle = null;
        _textInstructions = null;
        _buttonBack = null;
        _ageGate = null;
    }//endmethod

    //------------------------------------------------------------------------
    //
    // EVENT LISTENER SETUP
    //
    //------------------------------------------------------------------------

    //---------------------------------------------------
    // ADD EVENT LISTENERS
    //---------------------------------------------------
    protected override void _addEventListeners( )
    {
        base._addEventListeners( );
        // Success comes from the shared dispatcher, not from the widget; _removeEventListeners
        // must pass this same handler or the listener stays attached.
        SoltaRa.instance.dispatcher.addEventListener( EVENT.AGE_GATE_SUCCESS, _onHandleAgeGateSuccess );
    }//endmethod


    //---------------------------------------------------
    // REMOVE EVENT LISTENERS
    //---------------------------------------------------
    protected override void _removeEventListeners( )
    {
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.AGE_GATE_SUCCESS, _onHandleAgeGateSuccess );
        base._removeEventListeners( );
    }//endmethod

    //------------------------------------------------------------------------
    //
    // UPDATE
    //
    //------------------------------------------------------------------------

    //---------------------------------------------------
    // UPDATE
    //---------------------------------------------------
    public override void update( float dt )
    {
        base.update( dt );
    }//endmethod

    //------------------------------------------------------------------------
    //
    // OPEN / CLOSE
    //
    //------------------------------------------------------------------------

    //------------------------------------------------
    // OPEN SCREEN
    //------------------------------------------------
    protected override void _openScreen( )
    {
        // While the learn-more flag is set, the fade is skipped and the background keeps whatever
        // alpha it already has.
        if( !SoltaRa.instance.getBool( CLOUD.BOOL_AGE_GATE_LEARN_MORE ) ) //fix black flash
        {
            _tween.tween( _background, 0.3f, new Dictionary<string, float>( ) { { "alpha", 0.75f } }, true, EASE.LINEAR );
        }
        // Example: resting x = STAGE_CENTER_X - 200; after the shift it is 3 * STAGE_CENTER_X -
        // 200, and the tween brings it back to resting x over 0.3 s.
        float age_gate_x = _ageGate.x;
        _ageGate.x += ConstantsApp.STAGE_CENTER_X * 2;
        _ageGate.visible = true;

        _tween.tween( _ageGate, 0.3f, new Dictionary<string, float>( ) { { "x", age_gate_x } }, true, EASE.LINEAR );
        WMTweenUtils.easePopIn( _textTitle, _tween );
        WMTweenUtils.easePopIn( _textInstructions, _tween );
        // All three pop-ins start together, but only the back button's carries the callback that
        // finishes the open.
        WMTweenUtils.easePopIn( _buttonBack, _tween ).onComplete( _onScreenInComplete );
    }//endmethod


    private void _onScreenInComplete( )
    {
        // Input is re-enabled before _onOpenComplete, and only after the whole intro has played.
        _buttonBack.enable( );
        _onOpenComplete( );
    }//end method

    //------------------------------------------------
    // OPEN CLOSE SCREEN
    //------------------------------------------------
    protected override void _closeScreen( )
    {
        // Disabling both inputs first stops a second close request or a widget press during the
        // exit animation.
        _buttonBack.disable( );
        _ageGate.disableButtons( );

        _tween.tween( _background, 0.3f, new Dictionary<string, float>( ) { { "alpha", 0 } }, true, EASE.LINEAR );

        // The target is taken from the current x, so the widget always ends two half-stage widths
        // to the right of wherever it was when closing began.
        _tween.tween( _ageGate, 0.3f, new Dictionary<string, float>( ) { { "x", _ageGate.x + ConstantsApp.STAGE_CENTER_X * 2 } }, true, EASE.LINEAR );

        WMTweenUtils.easePopOut( _textTitle, _tween );
        WMTweenUtils.easePopOut( _textInstructions, _tween );
        // The back button's pop-out completion passes control on to _fadeOutBG.
        WMTweenUtils.easePopOut( _buttonBack, _tween ).onComplete( _fadeOutBG );
    }//endmethod

    protected override void _onCloseComplete( params object[] parameters )
    {
        // Clearing the flag means the next open fades the background in, and a later success leads
        // to the update flow unless the flag is set again.
        SoltaRa.instance.setBool( CLOUD.BOOL_AGE_GATE_LEARN_MORE, false );
        // Listeners get AGE_GATE_CLOSED before the base class finishes its close handling.
        SoltaRa.instance.dispatcher.dispatchEvent( new WMEvent( EVENT.AGE_GATE_CLOSED ) );
        base._onCloseComplete( parameters );
    }//endmethod

    //------------------------------------------------------------------------
    //
    // INPUT EVENT HANDLERS
    //
    //------------------------------------------------------------------------

    //----------------------------------------------------
    // HANDLE INPUT EVENT
    //----------------------------------------------------
    protected override void _handleInputEvent( INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer )
    {
        // Input is ignored unless this screen is open and topmost; the base handler is skipped as
        // well in that case.
        if( ( !_isOnTop ) || ( _state != SCREEN_STATE.OPEN ) )
        {
            return;
        }//endif

        // Escape is resolved here before the base class sees the event.
        _resolveInput( inputType, inputPhase );
        base._handleInputEvent( inputType, inputPhase, pointer );
    }//endmethod


    //------------------------------------------------------------------------
    //
    // UTIL FUNCTIONS
    //
    //------------------------------------------------------------------------

    private void _resolveInput( INPUT_TYPE inputType, INPUT_PHASE inputPhase )
    {
        switch( inputType )
        {
            // Only ESC is handled; every other input type falls through the switch without effect.
            case ( INPUT_TYPE.ESC ):
                {
                    _resolveInputPhaseEscape( inputPhase );
                    break;
                }//end case
        }//end switch
    }//endmethod


    private void _resolveInputPhaseEscape( INPUT_PHASE inputPhase )
    {
        switch( inputPhase )
        {
            // ON RELEASE - close window
            case ( INPUT_PHASE.RELEASED ):
                {
                    // Passes null because the handler never reads its event; it still applies its
                    // own open and on-top check.
                    _handleButtonBackClick( null );
                    break;
                }//end case
        }//end switch

    }//endmethod


    //------------------------------------------------------------------------
    //
    // EVENT HANDLERS
    //
    //------------------------------------------------------------------------

    //---------------------------------------------------
    // EVENT: BUTTON
    //---------------------------------------------------
    private void _handleButtonBackClick( WMEvent wmEvent )
    {
        //RETURN - if we're not showing, on top, etc...
        if( ( !_isOnTop ) || ( _state != SCREEN_STATE.OPEN ) )
        {
            return;
        }//endif

        // The screen does not close itself; it requests the close through a flow event.
        ConstantsEvent.dispatchFlowEvent( FLOW.CLOSE_AGE_GATE );
    }//endmethod

    private void _onHandleAgeGateSuccess( WMEvent pEvent )
    {
        // The learn-more flag chooses the browser flow over the update flow; this handler leaves
        // the flag as is, and it is reset only in _onCloseComplete.
        if( SoltaRa.instance.getBool( CLOUD.BOOL_AGE_GATE_LEARN_MORE ) )
        {
            ConstantsEvent.dispatchFlowEvent( FLOW.OPEN_LEARN_MORE_BROWSER );
        }
        else
        {
            ConstantsEvent.dispatchFlowEvent( FLOW.OPEN_UPDATE );
        }
    }

}//endclass
