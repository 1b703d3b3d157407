/// <summary>
/// Gives the combo-food intro its pizza settings: PIZZA as toy item and food state, the pizza
/// cutting board branch as that resolution and SCRIPT.NONE for the stove; after the base entry step
/// the pizza starts a bounce-scale entry with arguments -20, -20.
/// </summary>
public class ScriptFreePlayIntroPizza : ScriptFreePlayComboFoodIntro
{
	public ScriptFreePlayIntroPizza(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.PIZZA;
		}
	}
	protected override STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.PIZZA;
		}
	}
	protected override SCRIPT _resolutionScriptCuttingBoard
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIZZA_BRANCH;
		}
	}
	protected override SCRIPT _resolutionScriptStove
	{
		get
		{
			return SCRIPT.NONE;
		}
	}
	protected override void _tellFoodToEnter(ISubStateElement hardware)
	{
		base._tellFoodToEnter(hardware);
		hardware.requestPizza().enterBounceScale(-20f, -20f, -0.1f, 1f, true);
	}
}
