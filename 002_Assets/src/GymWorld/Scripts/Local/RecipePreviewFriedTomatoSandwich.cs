/// <summary>
/// Fills the base preview with the fried tomato number and name strings, start voice clip and a new
/// RecipeFriedTomatoSandwich instance.
/// </summary>
public class RecipePreviewFriedTomatoSandwich : RecipePreviewBase
{
	public RecipePreviewFriedTomatoSandwich()
	{
		_recipeNumber = "recipe_number_6";
		_recipeName = "recipe_name_fried_tomato";
		_startVO = SOUND.VO_402;
		
		_recipe = new RecipeFriedTomatoSandwich();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
