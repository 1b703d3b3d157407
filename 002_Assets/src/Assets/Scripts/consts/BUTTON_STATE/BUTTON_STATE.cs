/// <summary>
/// A button's four pointer states: click, down, over and up.
/// </summary>
public enum BUTTON_STATE
{
	CLICK,
	DOWN,
	OVER,
	UP,
}
