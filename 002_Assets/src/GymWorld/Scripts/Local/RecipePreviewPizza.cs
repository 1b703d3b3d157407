/// <summary>
/// Fills the base preview with the pizza number and name strings, start voice clip and a new
/// RecipePizza.
/// </summary>
public class RecipePreviewPizza : RecipePreviewBase
{
	public RecipePreviewPizza()
	{
		_recipeNumber = "recipe_number_9";
		_recipeName = "recipe_name_pizza";
		_startVO = SOUND.VO_303;
		
		_recipe = new RecipePizza();	
	}
	
	public override void dispose ()
	{
		base.dispose ();
	}
}
