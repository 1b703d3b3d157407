/// <summary>
/// How many songs and recipes the menus list.
/// </summary>
public static class WMCheck
{
	/// <summary>
	/// These are compile-time constants, so other assemblies keep the old value until they are
	/// rebuilt.
	/// </summary>
	public const int MUSIC_COUNT = 9;
	public const int RECIPE_COUNT = 9;
}
