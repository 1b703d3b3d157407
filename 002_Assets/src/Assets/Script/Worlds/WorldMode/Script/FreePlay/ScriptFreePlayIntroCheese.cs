/// <summary>
/// Gives the combo-food intro its cheese settings: CHEESE as toy item and food state, the cheese
/// cutting board branch as that resolution and SCRIPT.NONE for the stove; after the base entry step
/// the cheese starts a bounce-scale entry with arguments 0, -30.
/// </summary>
public class ScriptFreePlayIntroCheese : ScriptFreePlayComboFoodIntro
{
	public ScriptFreePlayIntroCheese(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.CHEESE;
		}
	}
	protected override STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.CHEESE;
		}
	}
	protected override SCRIPT _resolutionScriptCuttingBoard
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CHEESE_BRANCH;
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
		hardware.requestCheese().enterBounceScale(0f, -30f, -0.1f, 1f, true);
	}
}
