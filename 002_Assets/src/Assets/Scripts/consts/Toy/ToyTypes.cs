using Spine;

public enum TOY_ACTION : int
{
	ENTER,
	LEAVE,
	CUSTOM
}

// a toy event is a specific messsage sent by a toy
// for example, a stove may send messages about
// them being cold, heated, on, or off

public enum TOY_EVENT : int
{
	NONE,
	ATTACHED,
	DETACHED,
	STOVE_HEAT_OFF,
	STOVE_HEAT_MED,
	STOVE_HEAT_HIGH,
	ON,
	OFF,
	OPEN,
	CLOSED
}

public enum TOY_ITEM : int
{
	NONE,
	POT,
	PAN,
	KNIFE,
	SPATULA,
	TOMATO,
	APPLE,
	CARROT,
	CORN,
	BROCCOLI,
	EGG,
	CHEESE,
	PIZZA,
	BURGER,
	PIE
}

public enum TOY_SENDER : int
{
	NONE,
	STOVE_TOP,
	CUTTING_BOARD,
	FAUCET,
	OVEN_DOOR,
	STOVE_SWITCH
}
