public enum SCREEN_STATE
{
	OPEN,
}
