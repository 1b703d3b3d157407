/// <summary>
/// Fills the base preview with the tomato sauce number and name strings, start voice clip and a new
/// RecipeTomatoSauce.
/// </summary>
public class RecipePreviewTomatoSauce : RecipePreviewBase
{
	public RecipePreviewTomatoSauce()
	{
		_recipeNumber = "recipe_number_4";
		_recipeName = "recipe_name_tomato_sauce";
		_startVO = SOUND.VO_313;
		
		_recipe = new RecipeTomatoSauce();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
