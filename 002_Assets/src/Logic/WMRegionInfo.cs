using System.Globalization;

/// <summary>
/// The device's region, as language_COUNTRY (e.g. "en_US", "en_GB"), or "en" where the device names none.
/// </summary>
public static class WMRegionInfo
{
	public static string CurrentRegionInfo()
	{
		string name = CultureInfo.CurrentCulture.Name;
		return name == string.Empty ? "en" : name.Replace('-', '_');
	}
}
