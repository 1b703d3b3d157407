/// <summary>
/// Gives the combo-food intro its pie settings: PIE as toy item and food state, the pie cutting
/// board branch as that resolution and SCRIPT.NONE for the stove; after the base entry step the pie
/// starts a bounce-scale entry with arguments -20, -55.
/// </summary>
public class ScriptFreePlayIntroPie : ScriptFreePlayComboFoodIntro
{
	public ScriptFreePlayIntroPie(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.PIE;
		}
	}
	protected override STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.PIE;
		}
	}
	protected override SCRIPT _resolutionScriptCuttingBoard
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIE_BRANCH;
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
		hardware.requestPie().enterBounceScale(-20f, -55f, -0.1f, 1f, true);
	}
}
