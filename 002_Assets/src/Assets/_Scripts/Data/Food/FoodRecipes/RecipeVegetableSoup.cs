/*
 * Defines vegetable soup as three ordered steps: place on the cutting board, wash the vegetables,
 * then cook in a pot.
 */
using UnityEngine;

public class RecipeVegetableSoup : RecipeBase
{
	public RecipeVegetableSoup()
	{
		_recipeSteps = new RecipeStepBase[3];
		//0
		_recipeSteps[0] = new RecipeStepPlaceCuttingboard();		// PutIngredients
		//1
		_recipeSteps[1] = new RecipeStepWashIt();					// Wash Veggies
		//2
		_recipeSteps[2] = new RecipeStepCookPot();					// RecipeRewardList + CookIngredients
	}
	
	override public void dispose()
	{
		base.dispose();
	}
}
