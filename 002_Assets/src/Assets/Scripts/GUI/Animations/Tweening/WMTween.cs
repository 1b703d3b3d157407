/// <summary>
/// Names of tweenable properties.
/// </summary>
public static class WMTween
{
	public const string ALPHA = "alpha";
}
