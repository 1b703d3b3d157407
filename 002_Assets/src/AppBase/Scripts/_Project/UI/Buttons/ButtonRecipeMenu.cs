/*
 * Implements a Spine-animated recipe menu button that remembers which recipe type it stands for.
 * The intro, outro and wiggle actions each play a named clip on track 0. The render-state
 * overrides swap to press and release clips as the base class moves between the down and up
 * states. After every render, the root transform's scale is rebuilt from the element scale times
 * the override scale. Callers read type to learn which recipe category the button represents.
 */
using UnityEngine;
using TMPro;

public class ButtonRecipeMenu : SpineAnimatedButton
{
    // ========================================================================= //
    // Constructor & destructor.
    // ========================================================================= //

    public ButtonRecipeMenu(WMTweener tween, ScreenMenuRecipes.RECIPE_TYPE type, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.RecipeMenuButton, "ButtonRecipeMenu", x, y, z) {
        clickSoundOverride = SOUND.A_select;

        // The type is fixed at construction and exposed read-only through the type property.
        _type = type;
    }

    // ========================================================================= //
    // Exposed methods.
    // ========================================================================= //
    
    public override void dispose() {
        // Nothing extra is owned here, so disposal only delegates to the base class.
        base.dispose();
    }
    
    // ========================================================================= //
    // Exposed properties.
    // ========================================================================= //

    public ScreenMenuRecipes.RECIPE_TYPE type { get { return _type; } }
    
    // ========================================================================= //
    // Exposed actions.
    // ========================================================================= //
    
    public void doIntroAnimation(params object[] pParam) {
        // The params signature accepts any arguments and ignores them; only track 0 is used, so
        // each clip replaces the one before it.
        setAnimation(0, SPINE_ANIM.RecipeMenuButton_in);
    }
    
    public void doOutroAnimation(params object[] pParam) {
        setAnimation(0, SPINE_ANIM.RecipeMenuButton_out);
    }
    
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 140f; } }
    /// <summary>
    /// The hit area is a fixed 140 by 140 square, whatever size the Spine asset draws.
    /// </summary>
    protected override float _customHitHeight { get { return 140f; } }

    // Render state methods.
    protected override void _renderUp() {
        // Releasing plays the click-out clip on track 0, which replaces the click-in clip started
        // in the down state.
        setAnimation(0, SPINE_ANIM.RecipeMenuButton_click_out);
        
        // Always show color on up state.
        setColor(1f, 1f, 1f, 1f);
    }

    protected override void _renderDisabled() {
        setColor(0.5f, 0.5f, 0.5f, 1f);
    }
    
    protected override void _renderDown() {
        // Force to setup pose.
        setToSetupPose();

        // Resetting to the setup pose first clears bone state left by an intro, wiggle or release
        // clip, so the press animation starts from a neutral pose.
        setAnimation(0, SPINE_ANIM.RecipeMenuButton_click_in);
    }

    /// <summary>
    /// Example: with scaleX 1.2 and _overrideScaleX 0.5, the root localScale x becomes 0.6; the y
    /// and z axes are combined the same way.
    /// </summary>
    protected override void _postRender() {
        // Menu buttons need their end scale applied to the root transform.
        _rootTransform.localScale = new Vector3(scaleX * _overrideScaleX, scaleY * _overrideScaleY, scaleZ * _overrideScaleZ);
    }
    
    // ========================================================================= //
    // Internal actions.
    // ========================================================================= //
    
    public void wiggle() {
        // Wiggle also plays on track 0, so it interrupts any intro, outro or press clip in
        // progress.
        setAnimation(0, SPINE_ANIM.RecipeMenuButton_wiggle);
    }

    // ========================================================================= //
    // Internal properties.
    // ========================================================================= //

    private ScreenMenuRecipes.RECIPE_TYPE _type;
}
