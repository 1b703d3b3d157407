/// <summary>
/// Gives the combo-food intro its corn settings: CORN as toy item and food state, the corn cutting
/// board branch as that resolution and SCRIPT.NONE for the stove; after the base entry step the
/// corn starts a bounce-scale entry with arguments 0, 0.
/// </summary>
public class ScriptFreePlayIntroCorn : ScriptFreePlayComboFoodIntro
{
	public ScriptFreePlayIntroCorn(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.CORN;
		}
	}
	protected override STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.CORN;
		}
	}
	protected override SCRIPT _resolutionScriptCuttingBoard
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CORN_BRANCH;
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
		hardware.requestCorn().enterBounceScale(0f, 0f, -0.1f, 1f, true);
	}
}
