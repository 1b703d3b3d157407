/*
 * Defines the apple pie recipe as three ordered steps: pan, oven bake, then cutting board, with
 * disposal left to the base class.
 */
using UnityEngine;

public class RecipeApplePie : RecipeBase
{
	public RecipeApplePie()
	{
		_recipeSteps = new RecipeStepBase[3];
		//0
		_recipeSteps[0] = new RecipeStepPutPan();						// IngredientOnPan
		//1
		_recipeSteps[1] = new RecipeStepBakeOven();						// PlacePan
		//2																// RecipeRewardList
		_recipeSteps[2] = new RecipeStepPlaceCuttingboard();			// PlaceCuttingboard
	}
	
	override public void dispose()
	{
		base.dispose();
	}
}
