using UnityEngine;
using System;

// it's internal because I wish to hide automatic exceptions for code flow from the user. 
internal class WMInputException : Exception
{ 
	/// <summary>
	/// Adds nothing beyond the message it hands to Exception.
	/// </summary>
	public WMInputException(string pException) 
	: base(pException)
	{ }
}
