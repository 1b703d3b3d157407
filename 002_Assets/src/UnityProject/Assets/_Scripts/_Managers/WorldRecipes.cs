/*
 * Runs the recipe mode of the world. On init it queues background music and fades the music out.
 * It then creates a RecipeBook for the saved recipe selection and hands control to that recipe's
 * script. It also reacts to the HUD timer finishing by playing the oven sound and hiding the
 * timer.
 */
using UnityEngine;

public class WorldRecipes : WorldMode
{
    public RecipeBook recipeBook;
    public WorldRecipes() {}

    protected override SCRIPT _defaultScript
    {
        get
        {
            return(SCRIPT.SCRIPT_RECIPES_MENU_START);
        }
    }
    public override void dispose()
    {
        base.dispose();
        recipeBook = null;
    }
    protected override void _initWorld()
    {
        base._initWorld();

        SoltaRa.instance.sound.queueMusic(SOUND.background_music);
        SoltaRa.instance.sound.fadeOutMusic(1.0f);

        // The saved recipe is stored as an int. The enum value is passed to the RecipeBook as that
        // int and is also used to choose the script below.
        ScreenMenuRecipes.RECIPE_TYPE pType = (ScreenMenuRecipes.RECIPE_TYPE)SoltaRa.instance.getInt(CLOUD.INT_SELECTED_RECIPE);
        recipeBook = _elementManager.addElement<RecipeBook>(
                                     new RecipeBook(_tween, this,(int)pType,"RecipeBook",0.0f,30.0f,1.0f));

        // A selection that matches no case queues no recipe script, so the start script is left
        // running.
        switch(pType)
        {
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_01:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_VEGETABLE_SOUP);
                break;
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_02:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_APPLE_PIE);
                break;
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_03:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_HAMBURGER);
                break;	
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_04:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_TOMATO_SAUCE);
                break;
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_05:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_GRILLED_CHEESE_SANDWICH);
                break;
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_06:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_FRIED_TOMATO_SANDWICH);
                break;
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_07:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_EGG_BACON);
                break;
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_08:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_APPLE_SAUCE);
                break;
            case ScreenMenuRecipes.RECIPE_TYPE.RECIPE_09:
                queueRecipeScript(SCRIPT.SCRIPT_RECIPE_PIZZA);
                break;
        }
    }
    protected override void _addEventListeners()
    {
        base._addEventListeners();
        SoltaRa.instance.dispatcher.addEventListener(EVENT.HUD_TIMER_COMPLETE,_onEventHudTimerComplete);
    }
    protected override void _removeEventListeners()
    {
        base._removeEventListeners();
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.HUD_TIMER_COMPLETE,_onEventHudTimerComplete);
    }
    public override void update(float dt)
    {
        base.update(dt);
    }
    /// <summary>
    /// Queues the recipe's script and then completes the running script. This requires _script to
    /// be a ScriptRecipesMenuStart, because otherwise the as cast yields null.
    /// </summary>
    public void queueRecipeScript(SCRIPT script)
    {
        queueScript(script);
        (_script as ScriptRecipesMenuStart).setScriptComplete();
    }

    public void handleBackButton()
    {
        ConstantsEvent.dispatchFlowEvent(FLOW.RETURN_TO_MENU_RECIPES);
    }
    /// <summary>
    /// Runs when the HUD timer fires its complete event. It rings the oven sound, switches the
    /// timer off and then dispatches the event that hides the HUD timer.
    /// </summary>
    protected void _onEventHudTimerComplete(WMEvent wmEvent)
    {
        ConstantsLocalization.playSound(SOUND.A_oven_ring);
        setTimerOff();
        ConstantsEvent.fireEvent(EVENT.HIDE_HUD_TIMER);
    }
}
