namespace Com.Pritelix.Platform.Creator.Protocol
{
	/// <summary>
	/// The version of the Creator simulator protocol that this SDK speaks
	/// </summary>
	public class ProtocolVersion
	{
		public string Current
		{
			// Fixed text, the same for every instance; nothing here parses it as a number.
			get { return "2.24"; }
		}
	}
}
