/*
 * Builds an empty HUD tray on the UI layer and tracks a private two-value state that starts at
 * NONE. Closing completes at once, with no animation. Setting the state stores it and starts a 0.8
 * s timer, whose callback switches on the stored state; neither case takes any action.
 */
using UnityEngine;

public class ScreenRecipesHud : ScreenBase
{
    public ScreenRecipesHud(SCREEN id, Transform parent) : base(id, parent) { }

    private STATE_HUD_RECIPES _stateRecipesHud;

    public override void dispose ()
    {
        base.dispose ();
        _tray = null;
    }

    private Element _tray;

    protected override void _buildScreen ()
    {
        // The click wall is disabled, as in the music HUD.
        _disableClickWall();

        _tray = _elementManager.addElement(new Element(ASSET.NONE, "Element", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f)) as Element;

        _tray.layer = LayerMask.NameToLayer("UI");

        _elementManager.update(0f);
        _stateRecipesHud = STATE_HUD_RECIPES.NONE;
    }

    protected override void _addEventListeners()
    {

    }

    protected override void _removeEventListeners ()
    {

    }

    protected override void _handleInputEvent( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer )
    {
        if( !_isOnTop ) return;

        base._handleInputEvent (pInput, pPhase, pPointer);
    }

    protected override void _onOpenComplete(params object[] parameters)
    {
        base._onOpenComplete (parameters);
    }

    /// <summary>
    /// This override does not call base, so the base class's screen-open handling does not run for
    /// this screen.
    /// </summary>
    protected override void _onScreenOpen()
    {

    }

    protected override void _closeScreen()
    {

        // The close completes immediately, with no transition.
        _onCloseComplete();
    }

    protected override void _onCloseComplete(params object[] parameters)
    {
        base._onCloseComplete (parameters);
    }

    public override void update (float dt)
    {
        base.update (dt);
    }

    private enum STATE_HUD_RECIPES
    {
        NONE,
        IN_RECIPE,
    }

    private void _setStateRecipesHud(STATE_HUD_RECIPES state)
    {
        _stateRecipesHud = state;

        switch(_stateRecipesHud)
        {
            case STATE_HUD_RECIPES.IN_RECIPE:
                break;
        }

        // The callback reads _stateRecipesHud when the timer fires, so if the state is set again
        // within 0.8 s, both pending callbacks see the latest value.
        _tween.timer(.8f).onComplete(_onStateOpenComplete);
    }

    private void _onStateOpenComplete(params object[] parameters)
    {
        switch(_stateRecipesHud)
        {
            case STATE_HUD_RECIPES.NONE:
                break;
            case STATE_HUD_RECIPES.IN_RECIPE:
                break;
        }
    }
}
