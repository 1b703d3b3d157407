/// <summary>
/// Gives the pan on stove step its inactive and active text strings.
/// </summary>
public class RecipeStepPanStove : RecipeStepBase
{
	public RecipeStepPanStove ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_pan_stove_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_pan_stove_active"; }
	}
}
