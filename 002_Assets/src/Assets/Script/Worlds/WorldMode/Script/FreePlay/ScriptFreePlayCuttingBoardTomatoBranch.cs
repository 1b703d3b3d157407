/// <summary>
/// Configures the shared combo-food branch for the cutting board with tomato: hardware
/// CUTTINGBOARD, sender CUTTING_BOARD, food state and toy item TOMATO, and
/// SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_KNIFE as its knife interaction script.
/// </summary>
public class ScriptFreePlayCuttingBoardTomatoBranch : ScriptFreePlayComboFoodBase
{
	public ScriptFreePlayCuttingBoardTomatoBranch(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override STATE_HARDWARE _stateHardware
	{
		get
		{
			return STATE_HARDWARE.CUTTINGBOARD;
		}
	}
	protected override TOY_SENDER _senderHardware
	{
		get
		{
			return TOY_SENDER.CUTTING_BOARD;
		}
	}
	protected override STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.TOMATO;
		}
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.TOMATO;
		}
	}
	protected override SCRIPT _knifeInteractScript
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_KNIFE;
		}
	}
}
