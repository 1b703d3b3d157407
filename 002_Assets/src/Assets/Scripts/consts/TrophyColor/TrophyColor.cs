/// <summary>
/// Five trophy colors; Gold, being first, is the default value.
/// </summary>
public enum TrophyColor
{
	Gold,
	Bronze,
	Blue,
	Purple,
	Green,
}
