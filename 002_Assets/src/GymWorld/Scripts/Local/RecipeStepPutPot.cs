/// <summary>
/// Gives the put pot step its inactive and active text strings.
/// </summary>
public class RecipeStepPutPot : RecipeStepBase
{
	public RecipeStepPutPot ()
	{	
	}	
	
	public override string textInactive
	{
		get { return "recipe_step_put_pot_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_put_pot_active"; }
	}
}
