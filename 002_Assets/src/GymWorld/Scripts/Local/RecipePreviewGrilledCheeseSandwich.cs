/// <summary>
/// Fills the base preview with the grilled cheese number and name strings, start voice clip and a
/// new RecipeGrilledCheeseSandwich instance.
/// </summary>
public class RecipePreviewGrilledCheeseSandwich : RecipePreviewBase
{
	public RecipePreviewGrilledCheeseSandwich()
	{
		_recipeNumber = "recipe_number_5";
		_recipeName = "recipe_name_grilled_cheese";
		_startVO = SOUND.VO_401;
		
		_recipe = new RecipeGrilledCheeseSandwich();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
