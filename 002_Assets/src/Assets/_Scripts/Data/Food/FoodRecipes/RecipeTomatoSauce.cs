/*
 * Defines tomato sauce with a pot instead of a pan: pot on the stove, fill the pot, then cook on
 * the stove.
 */
using UnityEngine;

public class RecipeTomatoSauce : RecipeBase
{
	public RecipeTomatoSauce()
	{
		_recipeSteps = new RecipeStepBase[3];
		//0
		_recipeSteps[0] = new RecipeStepPotStove();					// IngredientOnStove
		//1
		_recipeSteps[1] = new RecipeStepPutPot();					// PlacePot
		// 2														// RecipeRewardList
		_recipeSteps[2] = new RecipeStepCookStove();				// Cook on Stove
	}
	
	override public void dispose()
	{
		base.dispose();
	}
}
