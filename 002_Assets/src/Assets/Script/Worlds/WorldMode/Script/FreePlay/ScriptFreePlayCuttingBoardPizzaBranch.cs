/// <summary>
/// Configures the shared combo-food branch for the cutting board with pizza: hardware state
/// CUTTINGBOARD, sender CUTTING_BOARD, food state and toy item PIZZA, and SCRIPT.NONE as its knife
/// interaction script.
/// </summary>
public class ScriptFreePlayCuttingBoardPizzaBranch : ScriptFreePlayComboFoodBase
{
	public ScriptFreePlayCuttingBoardPizzaBranch(WorldMode pWorld) : base(pWorld)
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
			return STATE_FOOD.PIZZA;
		}
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.PIZZA;
		}
	}
	protected override SCRIPT _knifeInteractScript
	{
		get
		{
			return SCRIPT.NONE;
		}
	}
}
