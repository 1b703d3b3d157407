/// <summary>
/// Fills the base preview with the apple sauce number and name strings, start voice clip and a new
/// RecipeAppleSauce.
/// </summary>
public class RecipePreviewAppleSauce : RecipePreviewBase
{
	public RecipePreviewAppleSauce()
	{
		_recipeNumber = "recipe_number_8";
		_recipeName = "recipe_name_apple_sauce";
		_startVO = SOUND.VO_308;
		
		_recipe = new RecipeAppleSauce();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
