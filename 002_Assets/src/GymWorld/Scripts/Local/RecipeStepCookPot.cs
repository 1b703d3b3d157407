/// <summary>
/// Gives the cook pot step its inactive and active text strings.
/// </summary>
public class RecipeStepCookPot : RecipeStepBase
{
	public RecipeStepCookPot ()
	{	
	}
	
	public override string textInactive
	{
		get { return "recipe_step_cook_pot_inactive"; }
	}
	
	public override string textActive
	{
		get { return "recipe_step_cook_pot_active"; }
	}
}
