/// <summary>
/// Gives the bake oven step its inactive and active text strings for display.
/// </summary>
public class RecipeStepBakeOven : RecipeStepBase
{
	public RecipeStepBakeOven ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_bake_oven_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_bake_oven_active"; }
	}
}
