/// <summary>
/// Layout offset of the menus' button rows.
/// </summary>
public static class WMG
{
	/// <summary>
	/// Zero means the button rows get no extra offset.
	/// </summary>
	public const float HEIGHT = 0;
}
