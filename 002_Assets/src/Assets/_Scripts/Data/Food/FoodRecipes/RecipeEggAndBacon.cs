/*
 * Defines egg and bacon as three ordered steps: pan on the stove, fill the pan, then cook on the
 * stove.
 */
using UnityEngine;

public class RecipeEggAndBacon : RecipeBase
{
	public RecipeEggAndBacon()
	{
		_recipeSteps = new RecipeStepBase[3];
		//1
		_recipeSteps[0] = new RecipeStepPanStove();					// IngredientOnStove
		//2
		_recipeSteps[1] = new RecipeStepPutPan();					// PlacePan
		// RecipeRewardList
		_recipeSteps[2] = new RecipeStepCookStove();				// Cook on Stove
	}
	
	override public void dispose()
	{
		base.dispose();
	}
}
