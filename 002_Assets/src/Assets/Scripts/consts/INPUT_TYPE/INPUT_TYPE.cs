/// <summary>
/// Input kinds; mouse, CLICK and TOUCH are aliases sharing MOUSE's value.
/// </summary>
public enum INPUT_TYPE
{
	MOUSE,
	MOUSER,
	ESC,
	SPACE,
	mouse = MOUSE,
	CLICK = MOUSE,
	TOUCH = MOUSE,
}
