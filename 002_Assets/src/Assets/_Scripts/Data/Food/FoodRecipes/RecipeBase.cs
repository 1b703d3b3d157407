/*
 * Holds a recipe's ordered step array, filled by subclass constructors; dispose frees each step,
 * then nulls the array so repeat calls do nothing.
 */
using UnityEngine;

public class RecipeBase
{
	protected RecipeStepBase[] _recipeSteps;
	
	public RecipeBase()
	{
	}
	
	virtual public void dispose()
	{
		if(_recipeSteps != null)
		{
			foreach(RecipeStepBase pStep in _recipeSteps)
			{
				pStep.dispose();
			}
			_recipeSteps = null;
		}
	}
	
	public RecipeStepBase[] getRecipeSteps()
	{
		return _recipeSteps;
	}
}
