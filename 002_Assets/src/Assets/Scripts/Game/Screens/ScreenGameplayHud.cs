/*
 * Runs the in-game HUD as two sliding trays of navigation buttons plus a countdown display. The
 * top tray holds most buttons, the bottom tray holds the skip button, and the optional pause
 * button sits outside both. _buildScreen reads the world transition state once from the cloud
 * store. It builds every element at zero scale, disabled, with the trays pushed 1000 units
 * off-screen. _openScreen slides the trays in, pops the buttons and picks which are visible for
 * that state, and _onScreenOpen enables the matching set. Global dispatcher events then show or
 * hide the timer, the skip button and the top tray while the screen is up.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenGameplayHud : ScreenBase {
	
	/// <summary>
	/// Y the top tray slides to when HIDE_TRAY_TOP arrives; also the offset of the decorative
	/// background inside the top tray.
	/// </summary>
	private const float _TRAY_TOP_OFF_Y = -286;
    private const float _TRAY_TOP_ON_Y = 0;
    private const float _MUSIC_MUTE_TRAY_X = 100;
    /// <summary>
    /// Set 50 units below the stage-centre x; the music button moves here in the app-intro state,
    /// where it is shown at 0.75 scale.
    /// </summary>
    private float _MUSIC_MUTE_NO_TRAY_X = ConstantsApp.STAGE_CENTER_X - 50;
	
	private SpriteElement			_trayTop;
	private SpriteElement			_trayBottom;
	private ButtonNavigationMainMenu	_buttonNavMainMenu;
	private ButtonNavigationRewardZone	_buttonNavRewardZone;
	private ButtonNavigationMusic	_buttonNavMusic;
	private ButtonNavigationBack	_buttonNavBack;
    private ButtonNavigationSkip _buttonNavSkip;
    private ButtonNavigationRecipeList _buttonNavRecipeList;
	private ButtonNavigationMusicList _buttonNavMusicList;
    private ButtonNavigationGamesList _buttonNavGamesList;
    private ButtonPause _buttonPause;
    private DisplayTimer _displayTimer;
    /// <summary>
    /// Read once in _buildScreen and reused by the open, enable and tray-event handlers, so it
    /// reflects the state at build time.
    /// </summary>
    private Main.WORLD_TRANSITION_STATE _worldTransitionState;
    
    public ScreenGameplayHud( SCREEN id, Transform parent) : base(id, parent)
    {
    }

    /// <summary>
    /// Drops the HUD's element references after the base class has disposed the screen.
    /// </summary>
    public override void dispose()
    {
        base.dispose();
		
		_buttonPause = null;
		_buttonNavMainMenu = null;
		_buttonNavRewardZone = null;
		_buttonNavSkip = null;
		_buttonNavBack = null;
		_displayTimer = null;
		_trayTop = null;
		_trayBottom = null;
    }

    protected override void _buildScreen()
    {
        _disableClickWall();
		
		// The stored int is cast straight to the enum.
		_worldTransitionState = (Main.WORLD_TRANSITION_STATE)SoltaRa.instance.getInt( CLOUD.INT_WORLD_TRANSITION_STATE );
		
		// Only TO_APP_INTRO drops the decorative tray background; every other state keeps it.
		bool addDecorativeElements = true;
		switch( _worldTransitionState ) {
			case Main.WORLD_TRANSITION_STATE.TO_APP_INTRO:
			addDecorativeElements = false;
			break;
		}

        // Both trays are empty sprites at the origin used as containers: buttons are added as
        // their children, so tweening a tray's y moves all its buttons together.
        _trayTop = _elementManager.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.NONE, "Element", 0, 0, 0, 0f, 0f, 0, 1, 0, 0, 0 ) );
		_trayBottom = _elementManager.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.NONE, "Element", 0, 0, 0, 0f, 0f, 0, 1, 0, 0, 0 ) );
		if( addDecorativeElements ) {
			// Added as a child of the top tray so it slides with the buttons.
			_trayTop.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.ui_bg_overhead, "Element", 0, _TRAY_TOP_OFF_Y, -2, 0f, 0f, 0, 1, 0, 0, 0 ) );
		}
		
		// Several buttons share one spot: RewardZone and Back both use (200, -220), and the three
		// list buttons all use (-300, -220). For each state that _openScreen handles, its
		// visibility switch leaves at most one button showing in each shared spot.
		_buttonNavMainMenu = _trayTop.addElement<ButtonNavigationMainMenu>( new ButtonNavigationMainMenu( _tween, 300, -220, -3 ) );
		_buttonNavRewardZone = _trayTop.addElement<ButtonNavigationRewardZone>( new ButtonNavigationRewardZone( _tween, 200, -220, -3 ) );
		_buttonNavBack = _trayTop.addElement<ButtonNavigationBack>( new ButtonNavigationBack( _tween, 200, -220, -3 ) );
        _buttonNavMusic = _trayTop.addElement<ButtonNavigationMusic>( new ButtonNavigationMusic( _tween, _MUSIC_MUTE_TRAY_X, -220, -3, ASSET.NONE, SPRITE.ui_appnav_music_on_icon, SPRITE.ui_appnav_music_off_icon, SPRITE.NONE, SPRITE.NONE, SPRITE.NONE, SPRITE.NONE, SPRITE.NONE, SPRITE.NONE ) );
        // The only button on the bottom tray, so hiding the top tray never hides skip.
        _buttonNavSkip = _trayBottom.addElement<ButtonNavigationSkip>( new ButtonNavigationSkip( _tween, ConstantsApp.STAGE_CENTER_X - _MUSIC_MUTE_TRAY_X, 220, -3 ) );
		_buttonNavRecipeList = _trayTop.addElement<ButtonNavigationRecipeList>( new ButtonNavigationRecipeList( _tween, -300, -220, -3 ) );
		_buttonNavMusicList = _trayTop.addElement<ButtonNavigationMusicList>( new ButtonNavigationMusicList( _tween, -300, -220, -3 ) );
        _buttonNavGamesList = _trayTop.addElement<ButtonNavigationGamesList>( new ButtonNavigationGamesList( _tween, -300, -220, -3 ) );
		_displayTimer = _trayTop.addElement<DisplayTimer>( new DisplayTimer( _tween, -150, -220 ) );

        // Only added when pausing is enabled; otherwise _buttonPause stays null, which is why the
        // input and close code check it for null. Being outside the trays, it does not slide with
        // them.
        if ( ConstantsApp.OPTION_ENABLE_PAUSE ) {
            _buttonPause = _elementManager.addElement<ButtonPause>( new ButtonPause( _tween, ConstantsApp.STAGE_CENTER_X - 60 , -230, 0 ) );
            // Listener on the button's own dispatcher, separate from the global event listeners
            // below.
            _buttonPause.dispatcher.addEventListener( EVENT.CLICK, _handleButtonClickPause );
        }
        
		// Zero scale lets WMTweenUtils.easePopIn in _openScreen grow each element in; the pause
		// button is not zeroed and is not in the pop-in list.
		_buttonNavMainMenu.scaleX = _buttonNavMainMenu.scaleY = 0;
		_buttonNavRewardZone.scaleX = _buttonNavRewardZone.scaleY = 0;
        _buttonNavMusic.scaleX = _buttonNavMusic.scaleY = 0;
        _displayTimer.scaleX = _displayTimer.scaleY = 0;
        _buttonNavSkip.scaleX =  _buttonNavSkip.scaleY = 0;
        _buttonNavBack.scaleX = _buttonNavBack.scaleY = 0;
        _buttonNavGamesList.scaleY = _buttonNavGamesList.scaleX = 0;
		_buttonNavMusicList.scaleY = _buttonNavMusicList.scaleX = 0;
        _buttonNavRecipeList.scaleY = _buttonNavRecipeList.scaleX = 0;
		// Every tray button starts disabled; _onScreenOpen enables only those that fit the
		// transition state.
		_buttonNavMainMenu.disable();
		_buttonNavRewardZone.disable();
        _buttonNavMusic.disable();
        _buttonNavSkip.disable();
        _buttonNavBack.disable();
        _buttonNavRecipeList.disable();
        _buttonNavMusicList.disable();
        _buttonNavGamesList.disable();

        _trayBottom.layer = LayerMask.NameToLayer( "UI" );
        _trayTop.layer = LayerMask.NameToLayer( "UI" );
        // The top tray goes to y -1000 and the bottom to +1000, so the tweens to y 0 in
        // _openScreen slide them in from opposite sides.
        _trayTop.y -= 1000;
        _trayBottom.y += 1000;

        update( 0 );
    }

    protected override void _addEventListeners()
    {
        base._addEventListeners();

        // Each listener here is removed in _removeEventListeners with the same handler, keeping
        // the two lists paired.
        SoltaRa.instance.dispatcher.addEventListener( EVENT.SHOW_HUD_TIMER, _onEventShowHudTimer );
        SoltaRa.instance.dispatcher.addEventListener( EVENT.HIDE_HUD_TIMER, _onEventHideHudTimer );
        SoltaRa.instance.dispatcher.addEventListener( EVENT.SHOW_SKIP, _onEventShowSkip );
        SoltaRa.instance.dispatcher.addEventListener( EVENT.HIDE_SKIP, _onEventHideSkip );
        SoltaRa.instance.dispatcher.addEventListener( EVENT.SHOW_TRAY_TOP, _onEventShowTrayTop );
        SoltaRa.instance.dispatcher.addEventListener( EVENT.HIDE_TRAY_TOP, _onEventHideTrayTop );
        SoltaRa.instance.dispatcher.addEventListener( EVENT.ENABLE_SKIP, _onEventEnableSkip );
        SoltaRa.instance.dispatcher.addEventListener( EVENT.DISABLE_SKIP, _onEventDisableSkip );
    }
    
    protected override void _removeEventListeners()
    {
        base._removeEventListeners();

        SoltaRa.instance.dispatcher.removeEventListener( EVENT.SHOW_HUD_TIMER, _onEventShowHudTimer );
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.HIDE_HUD_TIMER, _onEventHideHudTimer );
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.SHOW_SKIP, _onEventShowSkip );
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.HIDE_SKIP, _onEventHideSkip );
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.SHOW_TRAY_TOP, _onEventShowTrayTop );
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.HIDE_TRAY_TOP, _onEventHideTrayTop );
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.ENABLE_SKIP, _onEventEnableSkip );
        SoltaRa.instance.dispatcher.removeEventListener( EVENT.DISABLE_SKIP, _onEventDisableSkip );
    }

    protected override void _onViewportResize()
    {
    }
    
    /// <summary>
    /// Input is passed to the base only while this screen is on top and the pointer is not over the
    /// pause button.
    /// </summary>
    protected override void _handleInputEvent( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer )
    {
        if ( !_isOnTop ) {
            return;
        }

        if ( _buttonPause != null && _buttonPause.containsInput ) {
            return;
        }

        switch (pPhase)
        {
           case INPUT_PHASE.START:
           break;
        }

        base._handleInputEvent( pInput, pPhase, pPointer );
    }

    private void _handleButtonClickPause( WMEvent wmEvent )
    {
        // Clicks count only while this screen is on top and fully open.
        if ( !_isOnTop || _state != SCREEN_STATE.OPEN ) {
            return;
        }
    }
    
    protected override void _openScreen()
    {
        // Both trays slide from their off-screen build positions to y 0 over 0.2 s.
        _tween.tween( _trayTop, 0.2f, new Dictionary<string, float>() { {"y", 0 } }, true, EASE.EASE_QUAD_OUT );
		_tween.tween( _trayBottom, 0.2f, new Dictionary<string, float>() { {"y", 0 } }, true, EASE.EASE_QUAD_OUT );
		
		WMTweenUtils.easePopIn( _buttonNavMainMenu, _tween );
		WMTweenUtils.easePopIn( _buttonNavRewardZone, _tween );
		WMTweenUtils.easePopIn( _buttonNavMusic, _tween );
		WMTweenUtils.easePopIn( _displayTimer, _tween );
		WMTweenUtils.easePopIn( _buttonNavSkip, _tween );
        WMTweenUtils.easePopIn( _buttonNavBack, _tween );
        WMTweenUtils.easePopIn( _buttonNavGamesList, _tween );
		WMTweenUtils.easePopIn( _buttonNavRecipeList, _tween );
		WMTweenUtils.easePopIn( _buttonNavMusicList, _tween );

        // Picks which buttons stay visible for this transition state. States not listed here keep
        // every button visible.
        switch ( _worldTransitionState ) {
            case Main.WORLD_TRANSITION_STATE.TO_APP_INTRO: {
                _buttonNavMainMenu.visible = false;
                _buttonNavRewardZone.visible = false;
                _buttonNavBack.visible = false;
                _displayTimer.visible = false;
                _buttonNavRecipeList.visible = false;
                _buttonNavMusicList.visible = false;
                _buttonNavGamesList.visible = false;
                _buttonNavMusic.visible = true;
                // The intro hides everything on the top tray except music, which shrinks to 0.75
                // and moves to _MUSIC_MUTE_NO_TRAY_X.
                _buttonNavMusic.setOverrideScale( 0.75f, 0.75f );
                _buttonNavMusic.x = _MUSIC_MUTE_NO_TRAY_X;
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY: {
                _buttonNavSkip.visible = false;
                _displayTimer.visible = false;
                _buttonNavBack.visible = false;
                _buttonNavRecipeList.visible = false;
                _buttonNavMusicList.visible = false;
                _buttonNavGamesList.visible = false;
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_GAMES: {
                // For the PLANT game the whole top tray is hidden and skip is kept; for any other
                // game the tray stays and skip is hidden.
                ScreenMenuGames.GAME_TYPE selectedGame = (ScreenMenuGames.GAME_TYPE)SoltaRa.instance.getInt( CLOUD.INT_SELECTED_GAME );
                if ( selectedGame == ScreenMenuGames.GAME_TYPE.PLANT ) {
                    _trayTop.visible = false;
                } else {
                    _buttonNavSkip.visible = false;
                }
                _displayTimer.visible = false;
                _buttonNavBack.visible = false;
                _buttonNavRecipeList.visible = false;
                _buttonNavMusicList.visible = false;
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_MUSIC: {
                _buttonNavSkip.visible = false;
                _displayTimer.visible = false;
                _buttonNavBack.visible = false;
                _buttonNavRecipeList.visible = false;
                _buttonNavGamesList.visible = false;
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_RECIPES: {
                _buttonNavSkip.visible = false;
                _displayTimer.visible = false;
                _buttonNavBack.visible = false;
				_buttonNavMusicList.visible = false;
                _buttonNavGamesList.visible = false;
            }
            break;
            // Trophies swaps RewardZone for Back in the shared (200, -220) spot.
            case Main.WORLD_TRANSITION_STATE.TO_TROPHIES: {
                _buttonNavSkip.visible = false;
                _buttonNavRewardZone.visible = false;
                _buttonNavBack.visible = true;
                _displayTimer.visible = false;
                _buttonNavRecipeList.visible = false;
                _buttonNavMusicList.visible = false;
               _buttonNavGamesList.visible = false;
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_MENUS:
			case Main.WORLD_TRANSITION_STATE.TO_MENUS_ON_DISCONNECT:
			case Main.WORLD_TRANSITION_STATE.TO_MENU_GAMES:
			case Main.WORLD_TRANSITION_STATE.TO_MENU_MUSIC:
			case Main.WORLD_TRANSITION_STATE.TO_MENU_RECIPES: {
                _buttonNavSkip.visible = false;
                _displayTimer.visible = false;
                _buttonNavBack.visible = false;
                _buttonNavRecipeList.visible = false;
                _buttonNavMusicList.visible = false;
                _buttonNavGamesList.visible = false;
                
                // Menu states put the music button back at its tray x and full scale.
                _buttonNavMusic.x = _MUSIC_MUTE_TRAY_X;
				_buttonNavMusic.setOverrideScale( 1, 1 );
            }
            break;
        }

        // Opening is reported complete after 0.6 s, well after the 0.2 s tray slide has finished.
        _tween.timer( 0.6f ).onComplete( _onOpenComplete );
    }

    /// <summary>
    /// Enables the buttons for the current state. The enabled set matches what _openScreen left
    /// visible, so hidden buttons stay disabled.
    /// </summary>
    protected override void _onScreenOpen()
    {
        switch ( _worldTransitionState ) {
            case Main.WORLD_TRANSITION_STATE.TO_APP_INTRO: {
                _buttonNavSkip.enable();
				_buttonNavMusic.enable();
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY: {
				_buttonNavMainMenu.enable();
				_buttonNavRewardZone.enable();
                _buttonNavMusic.enable();
            }
            break;
            case Main.WORLD_TRANSITION_STATE.TO_GAMES: {
                ScreenMenuGames.GAME_TYPE selectedGame = (ScreenMenuGames.GAME_TYPE)SoltaRa.instance.getInt( CLOUD.INT_SELECTED_GAME );
                // For PLANT only skip becomes usable, matching the hidden top tray.
                if ( selectedGame == ScreenMenuGames.GAME_TYPE.PLANT ) {
					_buttonNavSkip.enable();
                } else {
				    _buttonNavMainMenu.enable();
				    _buttonNavRewardZone.enable();
                    _buttonNavMusic.enable();
                    _buttonNavGamesList.enable();
                }
            }
            break;
            case Main.WORLD_TRANSITION_STATE.TO_MUSIC: {
				_buttonNavMainMenu.enable();
				_buttonNavRewardZone.enable();
                _buttonNavMusic.enable();
                _buttonNavMusicList.enable();
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_RECIPES: {
				_buttonNavMainMenu.enable();
				_buttonNavRewardZone.enable();
                _buttonNavMusic.enable();
				_buttonNavRecipeList.enable();
            }
            break;
            case Main.WORLD_TRANSITION_STATE.TO_TROPHIES: {
                _buttonNavMainMenu.enable();
                _buttonNavMusic.enable();
                _buttonNavBack.enable();
            }
            break;
			case Main.WORLD_TRANSITION_STATE.TO_MENUS:
			case Main.WORLD_TRANSITION_STATE.TO_MENUS_ON_DISCONNECT:
			case Main.WORLD_TRANSITION_STATE.TO_MENU_GAMES:
			case Main.WORLD_TRANSITION_STATE.TO_MENU_MUSIC:
			case Main.WORLD_TRANSITION_STATE.TO_MENU_RECIPES: {
				_buttonNavMainMenu.enable();
				_buttonNavRewardZone.enable();
                _buttonNavMusic.enable();
            }
            break;
        }
    }

    /// <summary>
    /// Disables every button, including pause when present, then reports the close complete at once
    /// with no exit animation.
    /// </summary>
    protected override void _closeScreen()
    {
		_buttonNavMainMenu.disable();
		_buttonNavRewardZone.disable();
        _buttonNavSkip.disable();
        _buttonNavMusic.disable();
        _buttonNavBack.disable();
        _buttonNavMusicList.disable();
        _buttonNavRecipeList.disable();
        _buttonNavGamesList.disable();
        if ( _buttonPause != null ) {
            _buttonPause.disable();
        }
        _onCloseComplete();
    }
	
	private void _onEventShowHudTimer( WMEvent wmEvent ) {
        // Resets to zero scale before growing to full over 0.2 s, so a repeated SHOW_HUD_TIMER
        // restarts the pop from zero.
        _displayTimer.scaleX = _displayTimer.scaleY = 0;
		_displayTimer.visible = true;
        _tween.tween( _displayTimer, 0.2f, new Dictionary<string, float>() { {"scaleX", 1 }, {"scaleY", 1 } }, true, EASE.EASE_QUAD, 0 );
    }
	
	private void _onEventHideHudTimer( WMEvent wmEvent ) {
        // The shrink tween's completion handler hides the timer afterwards.
        _tween.tween( _displayTimer, 0.2f, new Dictionary<string, float>() { {"scaleX", 0 }, {"scaleY", 0 } }, true, EASE.EASE_QUAD, 0 ).onComplete( _onHideHudTimerComplete );
    }
	
	private void _onHideHudTimerComplete(params object[] parameters) {
		_displayTimer.visible = false;
		// Left at zero scale so the next show grows from nothing.
		_displayTimer.scaleX = _displayTimer.scaleY = 0;
	}

    private void _onEventShowSkip( WMEvent wmEvent ) {
		// Enabled before the grow tween, so skip is clickable while it scales up.
		_buttonNavSkip.enable();
        _buttonNavSkip.scaleX = _buttonNavSkip.scaleY = 0;
		_buttonNavSkip.visible = true;
        _tween.tween( _buttonNavSkip, 0.2f, new Dictionary<string, float>() { {"scaleX", 1 }, {"scaleY", 1 } }, true, EASE.EASE_QUAD, 0 );
    }
	
	private void _onEventHideSkip( WMEvent wmEvent ) {
		// Disabled before shrinking, so skip cannot be pressed during the 0.2 s hide.
		_buttonNavSkip.disable();
        _tween.tween( _buttonNavSkip, 0.2f, new Dictionary<string, float>() { {"scaleX", 0 }, {"scaleY", 0 } }, true, EASE.EASE_QUAD, 0 ).onComplete( _onHideSkipComplete );
    }
	
	private void _onHideSkipComplete(params object[] parameters) {
		_buttonNavSkip.visible = false;
		_buttonNavSkip.scaleX = _buttonNavSkip.scaleY = 0;
	}

	/// <summary>
	/// Changes only whether skip responds; its visibility and scale stay as they are.
	/// </summary>
	private void _onEventEnableSkip( WMEvent wmEvent ) {
		_buttonNavSkip.enable();
    }

	private void _onEventDisableSkip( WMEvent wmEvent ) {
		_buttonNavSkip.disable();
    }
	
	/// <summary>
	/// Makes the top tray visible and enables the three common buttons. It also enables the list
	/// button for the current state (games, recipes or music) and slides the tray back to y 0.
	/// </summary>
	private void _onEventShowTrayTop( WMEvent wmEvent ) {
        _trayTop.visible = true;
        _buttonNavMainMenu.enable();
        _buttonNavRewardZone.enable();
        _buttonNavMusic.enable();
        switch ( _worldTransitionState ) {
			case Main.WORLD_TRANSITION_STATE.TO_GAMES:
				_buttonNavGamesList.enable();
				break;
			case Main.WORLD_TRANSITION_STATE.TO_RECIPES:
				_buttonNavRecipeList.enable();
				break;
			case Main.WORLD_TRANSITION_STATE.TO_MUSIC:
				_buttonNavMusicList.enable();
				break;
			default:
				break;
		}
        _tween.tween( _trayTop, 0.2f, new Dictionary<string, float>() { { "y", 0 } }, true, EASE.EASE_QUAD_OUT, 0 );
    }

	/// <summary>
	/// Mirrors _onEventShowTrayTop: it disables the same buttons and slides the tray to
	/// _TRAY_TOP_OFF_Y. It leaves the tray visible.
	/// </summary>
	private void _onEventHideTrayTop( WMEvent wmEvent ) {
        _buttonNavMainMenu.disable();
        _buttonNavRewardZone.disable();
        _buttonNavMusic.disable();
        switch ( _worldTransitionState ) {
			case Main.WORLD_TRANSITION_STATE.TO_GAMES:
				_buttonNavGamesList.disable();
				break;
			case Main.WORLD_TRANSITION_STATE.TO_RECIPES:
				_buttonNavRecipeList.disable();
				break;
			case Main.WORLD_TRANSITION_STATE.TO_MUSIC:
				_buttonNavMusicList.disable();
				break;
			default:
				break;
		}
        _tween.tween( _trayTop, 0.2f, new Dictionary<string, float>() { { "y", _TRAY_TOP_OFF_Y } }, true, EASE.EASE_QUAD_OUT, 0 );
    }
}
