/*
 * Defines the fried tomato sandwich with the same three stove steps as egg and bacon: pan on
 * stove, fill pan, cook.
 */
using UnityEngine;

public class RecipeFriedTomatoSandwich : RecipeBase
{
	public RecipeFriedTomatoSandwich()
	{
		_recipeSteps = new RecipeStepBase[3];
		// 0
		_recipeSteps[0] = new RecipeStepPanStove();					// IngredientOnStove
		// 1
		_recipeSteps[1] = new RecipeStepPutPan();					// PlacePan
		// 2
		_recipeSteps[2] = new RecipeStepCookStove();				// RecipeRewardList + CookStove
	}
	
	override public void dispose()
	{
		base.dispose();
	}
}
