using System;

/// <summary>
/// A line of documentation for a member, read by the project's doc tools.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class AutoDocAttribute : Attribute
{
	public AutoDocAttribute(string pText)
	{
	}
}
