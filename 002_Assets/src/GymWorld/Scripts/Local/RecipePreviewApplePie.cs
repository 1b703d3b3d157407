/// <summary>
/// Fills the base preview with the apple pie number and name strings, start voice clip and a new
/// RecipeApplePie.
/// </summary>
public class RecipePreviewApplePie : RecipePreviewBase
{
	public RecipePreviewApplePie()
	{
		_recipeNumber = "recipe_number_2";
		_recipeName = "recipe_name_apple_pie";
		_startVO = SOUND.VO_305;
		
		_recipe = new RecipeApplePie();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
