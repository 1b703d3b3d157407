using System.Collections.Generic;

/// <summary>
/// A piece of kitchen hardware that holds foods and utensils (the cutting board, the stove).
/// </summary>
public interface ISubStateElement
{
	HardwareStateInformation previousState { get; }
	HardwareStateInformation currentState { get; }
	HardwareStateInformation primedState { get; }
	List<Food> getActiveFoods(TOY_ITEM toyItem);
	AppleFood requestApple();
	BroccoliFood requestBroccoli();
	BurgerFood requestBurger();
	CarrotFood requestCarrot();
	CheeseFood requestCheese();
	CornFood requestCorn();
	EggFood requestEgg();
	PieFood requestPie();
	PizzaFood requestPizza();
	TomatoFood requestTomato();
	KnifeUtensil requestKnife();
	SpatulaUtensil requestSpatula();
	PanCookware requestPan();
	PotCookware requestPot();
}
