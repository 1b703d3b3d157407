/*
 * Thin wrappers over XmlDocument.LoadXml, Enum.Parse and Enum.GetValues; malformed XML or an
 * unknown enum name throws from those calls.
 */
using System;
using System.Xml;

/// <summary>
/// Small helpers: XML documents and enums.
/// </summary>
public static class WMUtils
{
	public static XmlDocument createXml(string pXml)
	{
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(pXml);
		return xml;
	}

	public static T stringToEnum<T>(string pValue, bool pIgnoreCase)
	{
		return (T)Enum.Parse(typeof(T), pValue, pIgnoreCase);
	}

	public static T[] getEnumArray<T>()
	{
		return (T[])Enum.GetValues(typeof(T));
	}
}
