/*
 * Shows one recipe as a two-page book on a background sprite. The constructor turns a recipe
 * number into a preview object and builds a content container with left and right page children.
 * It then switches the state to RECIPE, which fills the left page with the number, the name and
 * one step row per recipe step, and fades the container in. The page content sits under its own
 * container, so its alpha can be tweened or zeroed without touching the background. Callers can
 * hide content instantly, fade it back in, or read the current recipe through the preview.
 */
using System.Collections.Generic;

using UnityEngine;

public class RecipeBook : SpriteElement
{
    /// Represents the elements that can be displayed in the RecipeBook.
    private enum STATE_RECIPE_BOOK
    {
        NONE,
        RECIPE
    }

    /// <summary>
    /// Read only by the back-button handler, which forwards to the world's handleBackButton.
    /// </summary>
    private WorldRecipes _world;

    /// Shows the current state of the RecipeBook.
    private STATE_RECIPE_BOOK _stateRecipeBook;

    /// Object handling all tweens of RecipeBook.
    private WMTweener _tweener;
    /// The current recipe showing in the RecipeBook.
    private RecipePreviewBase _recipe;

    /// The list containing all the RecipeSteps for the current recipe.
    public List<RecipeStep> recipeSteps;

    /// The parent element to contain all page contents.
    /// This element allows us to fade in the page content without affecting the RecipeBook background.
    private Element _contentContainer;
    /// The left page of the recipe.
    /// Contains the number, title, and steps.
    private Element _leftPageContent;
    /// The right page of the recipe.
    /// Contains the visual preview of the finished product.
    private Element _rightPageContent;

    /// Current recipe number (used for getting the current recipe).
    private int _currentRecipeNumber;

    /// Timer used to delay certain actions.
    private float _timer;

    /// <summary>
    /// Numbers 1 to 9 each select one preview class. The container and pages must exist before the
    /// final state change, because entering RECIPE writes into them.
    /// </summary>
    public RecipeBook(WMTweener tweener,
        WorldRecipes world,
        int recipe,
        string id = "RecipeBook",
        float x = 0, float y = 0, float z = 0,
        float rotX = 0, float rotY = 0, float rotZ = 0,
        float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
        : base(ASSET.NONE, SPRITE.ui_recipe_bg, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _world = world;

        _currentRecipeNumber = recipe;
        switch (_currentRecipeNumber)
        {
            case 1:
                _recipe = new RecipePreviewVegetableSoup();
                break;
            case 2:
                _recipe = new RecipePreviewApplePie();
                break;
            case 3:
                _recipe = new RecipePreviewHamburger();
                break;
            case 4:
                _recipe = new RecipePreviewTomatoSauce();
                break;
            case 5:
                _recipe = new RecipePreviewGrilledCheeseSandwich();
                break;
            case 6:
                _recipe = new RecipePreviewFriedTomatoSandwich();
                break;
            case 7:
                _recipe = new RecipePreviewEggAndBacon();
                break;
            case 8:
                _recipe = new RecipePreviewAppleSauce();
                break;
            case 9:
                _recipe = new RecipePreviewPizza();
                break;
        }

        // Starting at NONE means the RECIPE call at the end passes the equality guard in
        // _setStateRecipeBook and actually builds the page.
        _stateRecipeBook = STATE_RECIPE_BOOK.NONE;

        _timer = 0;

        _tweener = tweener;
        // Both pages are children of this container, so fading its alpha fades the pages together.
        _contentContainer = addElement<Element>(new Element(ASSET.NONE, "contentContainer"));
        _leftPageContent = _contentContainer.addElement<Element>(new Element(ASSET.NONE, "leftPage", -200, 0));
        _rightPageContent = _contentContainer.addElement<Element>(new Element(ASSET.NONE, "rightPage", 100, 0));

        _setStateRecipeBook(STATE_RECIPE_BOOK.RECIPE);
    }

    /// Returns the Left Page element.
    public Element leftPage
    {
        get { return _leftPageContent; }
        set { _leftPageContent = value; }
    }

    /// Returns the Right Page element.
    public Element rightPage
    {
        get { return _rightPageContent; }
        set { _rightPageContent = value; }
    }

    /// <summary>
    /// Tweens on this element are stopped before base disposal. Step rows are flagged with doDelete
    /// rather than removed here, and then the list is dropped.
    /// </summary>
    public override void dispose()
    {
        _tweener.stop(this);
        base.dispose();

        _tweener = null;
        _contentContainer = null;
        _leftPageContent = null;
        _rightPageContent = null;
        _recipe = null;

        if (recipeSteps != null)
        {
            foreach (RecipeStep rs in recipeSteps)
            {
                rs.doDelete = true;
            }
            recipeSteps.Clear();
            recipeSteps = null;
        }
    }

    /// <summary>
    /// Returns early when the state is unchanged, so setting RECIPE twice does not rebuild the
    /// page. Entering RECIPE builds the content and starts a 1-second timer.
    /// </summary>
    private void _setStateRecipeBook(STATE_RECIPE_BOOK pState)
    {
        if (_stateRecipeBook == pState)
        {
            return;
        }

        _stateRecipeBook = pState;
        switch (_stateRecipeBook)
        {
            case STATE_RECIPE_BOOK.RECIPE:
                _showCurrentRecipe();
                _timer = 1f;
                break;

            case STATE_RECIPE_BOOK.NONE:
                break;
        }
    }

    /// <summary>
    /// Counts _timer down by dt, and the state switch runs once on the frame it crosses zero. For
    /// example, 1 second with frames of 0.4 reads 0.6, then 0.2, then -0.2, and the switch runs on
    /// that third frame.
    /// </summary>
    public override void update(float dt)
    {
        base.update(dt);

        if (_timer > 0)
        {
            _timer -= dt;
            if (_timer <= 0)
            {
                switch (_stateRecipeBook)
                {
                    case STATE_RECIPE_BOOK.RECIPE:
                        break;

                    case STATE_RECIPE_BOOK.NONE:
                        break;
                }
            }
        }
    }

    /// Resets all elements in the page contents to display fresh.
    private void _resetPageContents()
    {
        // Stops tweens on the old container before flagging it for deletion. A new container and
        // fresh pages then replace all three fields.
        _tweener.stop(_contentContainer);
        _contentContainer.doDelete = true;
        _contentContainer.update(2);
        _contentContainer = addElement<Element>(new Element(ASSET.NONE, "contentContainer"));
        _leftPageContent = _contentContainer.addElement<Element>(new Element(ASSET.NONE, "leftPage", -200, 0));
        _rightPageContent = _contentContainer.addElement<Element>(new Element(ASSET.NONE, "rightPage", 200, 0));
    }

    private void _showCurrentRecipe()
    {
        // Hidden first so the text and rows built below stay invisible until the fade at the end.
        _contentContainer.alpha = 0;

        // AddElement Recipe Number
        TextLocalized text = _leftPageContent.addElement<TextLocalized>(
            new TextLocalized(
                _recipe.getRecipeNumber(),
                210, // spacing
                TMPro.TextContainerAnchors.Middle, TMPro.TextAlignmentOptions.Center,
                0, 0, 2, false,
                -120, -190));
        // Modify text properties to be left aligned
        text.anchor = TMPro.TextContainerAnchors.Left;
        // The material is loaded by path from a Resources folder. The `as Material` cast yields
        // null if the asset loaded is not a Material.
        text.alignment = TMPro.TextAlignmentOptions.Left;
        text.fontMaterial = Resources.Load("Fonts & Materials/Cocogoose SDF padding purple", typeof(Material)) as Material;

        // AddElement Recipe Name
        text = new TextLocalized(
                _recipe.getRecipeName(),
                460, // spacing
                TMPro.TextContainerAnchors.Middle, TMPro.TextAlignmentOptions.Center,
                0, 0, 3, false,
                -120, 0);
        // The name's y is -130 when its text contains a newline or the recipe is 5 or 6, and -145
        // otherwise. For example, a one-line name for recipe 3 gets -145.
        if (text.text.Contains("\n") || _currentRecipeNumber == 5 || _currentRecipeNumber == 6)
        {
            text.y = -130;
        }
        else
        {
            text.y = -145;
        }
        // Added only after its y has been chosen. Alignment, line spacing and material are set on
        // the same object afterwards.
        _leftPageContent.addElement<TextLocalized>(text);
        // Modify text properties to be left aligned
        text.anchor = TMPro.TextContainerAnchors.Left;
        text.alignment = TMPro.TextAlignmentOptions.Left;
        text.lineSpacing = -20;
        text.fontMaterial = Resources.Load("Fonts & Materials/Cocogoose SDF padding purple", typeof(Material)) as Material;
        text = null;

        // Rows from an earlier build are flagged for deletion and the list is replaced, so a
        // rebuild does not stack old rows under new ones.
        if (recipeSteps != null)
        {
            foreach (RecipeStep rs in recipeSteps)
            {
                rs.doDelete = true;
            }
            recipeSteps.Clear();
            recipeSteps = null;
        }
        recipeSteps = new List<RecipeStep>();
        // Rows start at y -50 and step down by 50, so three steps sit at -50, 0 and 50.
        float y = -50;
        foreach (RecipeStepBase recipeStep in _recipe.getRecipeSteps())
        {
            recipeSteps.Add(_leftPageContent.addElement<RecipeStep>(new RecipeStep(recipeStep.textInactive, recipeStep.textActive, 200, _tweener, ASSET.NONE, "RecipeStep", -115, y)));
            y += 50;
        }

        // Fades the container from the 0 set at the top to 1 over 0.35 s with a quad-out ease.
        _tweener.tween(_contentContainer, 0.35f, new Dictionary<string, float> { { "alpha", 1f } }, true, EASE.EASE_QUAD_OUT);
    }

    private void _handleClickButtonRecipeBack(WMEvent pEvent)
    {
        _world.handleBackButton();
    }

    /// <summary>
    /// Sets alpha at once with no tween. performContentAlphaIn is the counterpart that fades back
    /// to 1.
    /// </summary>
    public void hideContent()
    {
        _contentContainer.alpha = 0;
    }

    private void _hideAndClearContent()
    {
        // Fades out over 0.2 s and only then runs _clearContent, so the pages are not swapped
        // while still visible.
        _tweener.tween(_contentContainer, 0.2f, new Dictionary<string, float> { { "alpha", 0 } }).onComplete(_clearContent);
    }

    /// <summary>
    /// Has a params signature so it can serve as the onComplete callback. It flags both pages for
    /// deletion and adds empty ones under the same container, which stays at alpha 0 until faded
    /// in.
    /// </summary>
    private void _clearContent(params object[] p)
    {
        _leftPageContent.doDelete = true;
        _rightPageContent.doDelete = true;

        // Create new pages
        _leftPageContent = _contentContainer.addElement<Element>(new Element(ASSET.NONE, "leftPage", -200, 0));
        _rightPageContent = _contentContainer.addElement<Element>(new Element(ASSET.NONE, "rightPage", 200, 0));
    }

    public void performContentAlphaIn()
    {
        _tweener.tween(_contentContainer, 0.35f, new Dictionary<string, float> { { "alpha", 1f } });
    }

    /// <summary>
    /// Delegates to the preview chosen in the constructor.
    /// </summary>
    public RecipeBase getCurrentRecipe()
    {
        return _recipe.getRecipe();
    }
}
