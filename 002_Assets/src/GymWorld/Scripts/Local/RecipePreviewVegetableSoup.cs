/// <summary>
/// Fills the base preview with the vegetable soup number and name strings, start voice clip and a
/// new RecipeVegetableSoup.
/// </summary>
public class RecipePreviewVegetableSoup : RecipePreviewBase
{
	public RecipePreviewVegetableSoup()
	{
		_recipeNumber = "recipe_number_1";
		_recipeName = "recipe_name_vegetable_soup";
		_startVO = SOUND.VO_306;
		
		_recipe = new RecipeVegetableSoup();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
