/// <summary>
/// Gives the place cutting board step its inactive and active text strings.
/// </summary>
public class RecipeStepPlaceCuttingboard : RecipeStepBase
{
	public RecipeStepPlaceCuttingboard ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_place_cb_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_place_cb_active"; }
	}
}
