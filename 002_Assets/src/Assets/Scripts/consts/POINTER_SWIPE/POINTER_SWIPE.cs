/// <summary>
/// Swipe directions, with NONE first so a default value reads NONE.
/// </summary>
public enum POINTER_SWIPE
{
	NONE,
	DOWN,
	LEFT,
	RIGHT,
	UP,
}
