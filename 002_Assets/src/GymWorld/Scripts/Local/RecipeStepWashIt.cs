/// <summary>
/// Gives the wash step its inactive and active text strings for display.
/// </summary>
public class RecipeStepWashIt : RecipeStepBase
{
	public RecipeStepWashIt ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_wash_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_wash_active"; }
	}
}
