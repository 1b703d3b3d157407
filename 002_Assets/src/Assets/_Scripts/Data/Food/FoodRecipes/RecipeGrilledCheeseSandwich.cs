/*
 * Defines the grilled cheese sandwich as three ordered steps: pan on the stove, fill the pan, then
 * cook on the stove.
 */
using UnityEngine;

public class RecipeGrilledCheeseSandwich : RecipeBase
{
	public RecipeGrilledCheeseSandwich()
	{
		_recipeSteps = new RecipeStepBase[3];
		//0
		_recipeSteps[0] = new RecipeStepPanStove();					// IngredientOnStove
		//1
		_recipeSteps[1] = new RecipeStepPutPan();					// PlacePan
		//2
		_recipeSteps[2] = new RecipeStepCookStove();				// turnCheeseStove
	}
	
	override public void dispose()
	{
		base.dispose();
	}
}
