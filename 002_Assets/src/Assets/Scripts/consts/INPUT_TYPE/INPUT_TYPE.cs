public enum INPUT_TYPE
{
	CLICK,
	ESC,
	MOUSE,
	MOUSER,
	SPACE,
	TOUCH,
	mouse,
}
