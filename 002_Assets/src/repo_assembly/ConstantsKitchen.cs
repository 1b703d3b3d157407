using System;

/// <summary>
/// Maps the toy's RFID items to the kitchen's foods and cookware, by name.
/// </summary>
public static class ConstantsKitchen
{
	public static STATE_FOOD getStateFoodFromToyItem(TOY_ITEM pItem)
	{
		STATE_FOOD food;
		return Enum.TryParse(pItem.ToString(), out food) ? food : STATE_FOOD.NONE;
	}

	public static TOY_ITEM getToyItemFromStateFood(STATE_FOOD pFood)
	{
		TOY_ITEM item;
		return Enum.TryParse(pFood.ToString(), out item) ? item : TOY_ITEM.NONE;
	}

	public static STATE_COOKWARE getStateCookwareFromToyItem(TOY_ITEM pItem)
	{
		STATE_COOKWARE cookware;
		return Enum.TryParse(pItem.ToString(), out cookware) ? cookware : STATE_COOKWARE.NONE;
	}

	public static bool isToyItemFood(TOY_ITEM pItem)
	{
		return getStateFoodFromToyItem(pItem) != STATE_FOOD.NONE;
	}
}
