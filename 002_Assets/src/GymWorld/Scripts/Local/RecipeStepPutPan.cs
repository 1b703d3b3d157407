/// <summary>
/// Gives the put pan step its inactive and active text strings.
/// </summary>
public class RecipeStepPutPan : RecipeStepBase
{
	public RecipeStepPutPan ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_put_pan_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_put_pan_active"; }
	}
}
