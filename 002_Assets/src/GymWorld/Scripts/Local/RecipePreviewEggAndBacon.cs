/// <summary>
/// Fills the base preview with the egg and bacon number and name strings, start voice clip and a
/// new RecipeEggAndBacon.
/// </summary>
public class RecipePreviewEggAndBacon : RecipePreviewBase
{
	public RecipePreviewEggAndBacon()
	{
		_recipeNumber = "recipe_number_7";
		_recipeName = "recipe_name_egg_bacon";
		_startVO = SOUND.VO_341;
		
		_recipe = new RecipeEggAndBacon();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
