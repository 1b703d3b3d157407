/// <summary>
/// Menu kinds numbered from 1, so FREE_PLAY is 1 and RECIPES 4.
/// </summary>
public enum MENU_TYPE
{
	FREE_PLAY = 1,
	GAMES,
	MUSIC,
	RECIPES,
}
