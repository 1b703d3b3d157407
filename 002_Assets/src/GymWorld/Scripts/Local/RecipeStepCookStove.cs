/// <summary>
/// Gives the stove on step its inactive and active text strings for display.
/// </summary>
public class RecipeStepCookStove : RecipeStepBase
{
	public RecipeStepCookStove ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_stove_on_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_stove_on_active"; }
	}
}
