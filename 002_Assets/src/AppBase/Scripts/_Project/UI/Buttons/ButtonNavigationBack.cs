/*
 * A back button that returns to the area the app came from. It takes a snapshot of Main's
 * previousWorldTransitionState when it is built. On click it maps that snapshot to an ENTER_ flow
 * event, and any other state falls back to RETURN_TO_MENU.
 */
using UnityEngine;
using TMPro;

public class ButtonNavigationBack : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonNavigationBack(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.NONE, SPRITE.ui_appnav_back, "ButtonNavigationBack", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;
        dispatcher.addEventListener(EVENT.CLICK, _handleButtonClick);

        // The state is read once here, so later changes to Main's state are not seen by this
        // button.
        _previousWorldTransitionState = Main.instance.previousWorldTransitionState;
    }

    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
	protected override float _customHitHeight { get { return 100f; } }

    // Event handlers.
    private void _handleButtonClick(WMEvent wmEvent)
    {
        FLOW flow = FLOW.NONE;

        // Example: a snapshot of TO_MUSIC dispatches ENTER_MUSIC, while NONE or any unlisted state
        // dispatches RETURN_TO_MENU.
        switch (_previousWorldTransitionState)
        {
            case Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY:
                flow = FLOW.ENTER_FREE_PLAY;
                break;
            case Main.WORLD_TRANSITION_STATE.TO_GAMES:
                flow = FLOW.ENTER_GAMES;
                break;
            case Main.WORLD_TRANSITION_STATE.TO_MUSIC:
                flow = FLOW.ENTER_MUSIC;
                break;
            case Main.WORLD_TRANSITION_STATE.TO_RECIPES:
                flow = FLOW.ENTER_RECIPES;
                break;
            default:
                flow = FLOW.RETURN_TO_MENU;
                break;
        }

        ConstantsEvent.dispatchFlowEvent(flow);

        // Clearing the snapshot means a second click on this button hits the default case and goes
        // to the menu.
        _previousWorldTransitionState = Main.WORLD_TRANSITION_STATE.NONE;
    }

	private Main.WORLD_TRANSITION_STATE _previousWorldTransitionState;

}
