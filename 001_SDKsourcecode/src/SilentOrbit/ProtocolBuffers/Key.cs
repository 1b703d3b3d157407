namespace SilentOrbit.ProtocolBuffers
{
	/// <summary>
	/// A field key: the field number and its wire type
	/// </summary>
	public class Key
	{
		public uint Field { get; set; }

		public Wire WireType { get; set; }

		public Key(uint value)
		{
			// The low 3 bits are the wire type and the rest is the field number: 26 gives field 3,
			// wire type 2.
			Field = value >> 3;
			WireType = (Wire)(value & 7);
		}
	}
}
