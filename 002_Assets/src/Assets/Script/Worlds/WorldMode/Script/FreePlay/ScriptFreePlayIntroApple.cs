/// <summary>
/// Gives the combo-food intro its apple settings: APPLE as toy item and food state, the apple
/// cutting board branch as that resolution and SCRIPT.NONE for the stove; after the base entry step
/// the apple starts a bounce-scale entry with arguments 0, -25.
/// </summary>
public class ScriptFreePlayIntroApple : ScriptFreePlayComboFoodIntro
{
	public ScriptFreePlayIntroApple(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.APPLE;
		}
	}
	protected override STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.APPLE;
		}
	}
	protected override SCRIPT _resolutionScriptCuttingBoard
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_BRANCH;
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
		hardware.requestApple().enterBounceScale(0f, -25f, -0.1f, 1f, true);
	}
}
