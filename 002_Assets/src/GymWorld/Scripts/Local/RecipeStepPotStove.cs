/// <summary>
/// Gives the pot on stove step its inactive and active text strings.
/// </summary>
public class RecipeStepPotStove : RecipeStepBase
{
	public RecipeStepPotStove ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_pot_stove_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_pot_stove_active"; }
	}
}
