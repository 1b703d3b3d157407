/// <summary>
/// Fills the base preview with the hamburger number and name strings, start voice clip and a new
/// RecipeHamburger.
/// </summary>
public class RecipePreviewHamburger : RecipePreviewBase
{
	public RecipePreviewHamburger()
	{
		_recipeNumber = "recipe_number_3";
		_recipeName = "recipe_name_hamburger";
		_startVO = SOUND.VO_307;
		
		_recipe = new RecipeHamburger();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
