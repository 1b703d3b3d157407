/*
 * Builds a per-region table of localized strings, each entry holding text, a font name, a font
 * scale and X/Y offsets, from every XML text resource in the localization folder, and answers
 * lookups by id against the active region. The constructor picks the starting region from the
 * system language. English gives "en" for region info "en" or "en_US" and "uk" for any other.
 * French gives "fr", and every other language stays "en". parseLocalization has to run before any
 * getter, because the getters index the active region directly and throw KeyNotFoundException if
 * that region was never loaded.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

public class WMLocalization
{
	/// <summary>
	/// Maps a region code to a table of entries keyed by string id; only _parseXml adds to it.
	/// </summary>
	private Dictionary<string, Dictionary<string, WMLocalizationData>> _localization;
	private string _region;

	#region constructor
	public WMLocalization()
	{
		_localization = new Dictionary<string, Dictionary<string, WMLocalizationData>>();
		_region = "en";

		switch (Application.systemLanguage)
		{ 	
            case SystemLanguage.English : 
                switch (WMRegionInfo.CurrentRegionInfo())
                { 
                    case "en" : 
                    case "en_US" : { }break;

                    // An English system language with any other region info, e.g. "en_GB", selects
                    // "uk".
                    default : { _region = "uk"; }break;
                }
			break; 
			case SystemLanguage.French : { _region = "fr"; }break;
		}
	}
	#endregion

	#region parsing
	public void parseLocalization()
	{
		// Each returned string is parsed as one XML document; a second file declaring the same
		// region makes Dictionary.Add throw ArgumentException.
		string[] workR = SoltaRa.instance.assets.loadResourceTextFolder("Data/xml/localization");
		for (int i = 0; i < workR.Length; i++)
		{ 
			_parseXml(WMUtils.createXml(workR[i]));
		}
	}
	private void _parseXml(XmlDocument pXml)
	{
		XmlNode str = pXml.SelectSingleNode("strings");
		// The root element must be "strings" with a "region" attribute, otherwise this
		// dereferences null.
		string region = str.Attributes.GetNamedItem("region").InnerText;

		Dictionary<string, WMLocalizationData> strLib = new Dictionary<string, WMLocalizationData>();
		_localization.Add(region, strLib);

		foreach (XmlNode node in str.SelectNodes("string")) 
		{
			string id = node.Attributes.GetNamedItem("id").InnerText;
			
			// All five attributes are required; the floats are parsed with the invariant culture,
			// so "1.5" reads the same under any system locale. A repeated id within one file
			// throws on Add.
			strLib.Add(id, new WMLocalizationData(id, node.InnerText, 
				node.Attributes.GetNamedItem("fontName").InnerText,
				float.Parse(node.Attributes.GetNamedItem("fontScale").InnerText, CultureInfo.InvariantCulture),
				float.Parse(node.Attributes.GetNamedItem("offsetX").InnerText, CultureInfo.InvariantCulture),
				float.Parse(node.Attributes.GetNamedItem("offsetY").InnerText, CultureInfo.InvariantCulture)));
		}
	}
	#endregion

	#region public API
	public void setRegion(string pRegion)
	{ 
		if (_localization.ContainsKey(pRegion))
		_region = pRegion;
		else
		{
			Debug.Log("[WMLocalization] No localization available for region \""+ pRegion + "\"");
			// The "en" fallback is not checked either, so lookups still throw if no "en" file was
			// parsed.
			_region = "en";
		}
	}

	public WMLocalizationData getLocalizationData(string pId)
	{
		// An empty id is redirected to the "empty_default" entry, while a null id makes
		// ContainsKey throw ArgumentNullException.
		if (pId == string.Empty)
			pId = "empty_default";

		if (_localization[_region].ContainsKey(pId))
			return _localization[_region][pId];

		Debug.Log("[WMLocalization] ERROR: No localization data for : '" + pId + "'");
		return null;
	}

    public bool hasLocalizationData(string pId)
    {
        // Unlike the getters, there is no empty-id redirection here, so "" is looked up as is.
        return _localization[_region].ContainsKey(pId);
    }

	public FONT getLocalizationFont(string pId)
	{
		if (pId == string.Empty)
			pId = "empty_default";

		if (_localization[_region].ContainsKey(pId))
			return _localization[_region][pId].font;

		Debug.Log("[WMLocalization] ERROR: No localization data for : '" + pId + "'");
		return FONT.NONE;
	}
	
	public string getLocalizationString(string pId)
	{
		if (pId == string.Empty)
			pId = "empty_default";

		if (_localization[_region].ContainsKey(pId))
			return _localization[_region][pId].data;
		
		Debug.Log("[WMLocalization] ERROR: No localization data for : '" + pId + "'");
		return string.Empty;
	}
	#endregion
}
