/*
 * Defines the hamburger as three ordered steps: pan on the stove, fill the pan, then cook on the
 * stove; base disposal frees them.
 */
using UnityEngine;

public class RecipeHamburger : RecipeBase
{
	public RecipeHamburger()
	{
		_recipeSteps = new RecipeStepBase[3];
		//1
		_recipeSteps[0] = new RecipeStepPanStove();					// IngredientOnStove
		//2
		_recipeSteps[1] = new RecipeStepPutPan();					// PlacePan
		// RecipeRewardList
		_recipeSteps[2] = new RecipeStepCookStove();				// turnBurgerStove, removeBurgerStove
	}
	
	override public void dispose()
	{
		base.dispose();
	}
}
