/// <summary>
/// Gives the combo-food intro its burger settings: BURGER as toy item and food state, the hamburger
/// cutting board branch as that resolution and SCRIPT.NONE for the stove; after the base entry step
/// the burger starts a bounce-scale entry with arguments 0, 0.
/// </summary>
public class ScriptFreePlayIntroHamburger : ScriptFreePlayComboFoodIntro
{
	public ScriptFreePlayIntroHamburger(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.BURGER;
		}
	}
	protected override STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.BURGER;
		}
	}
	protected override SCRIPT _resolutionScriptCuttingBoard
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_HAMBURGER_BRANCH;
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
		hardware.requestBurger().enterBounceScale(0f, 0f, -0.1f, 1f, true);
	}
}
