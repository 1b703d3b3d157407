/*
 * Implements the wire primitives that the generated messages call. A varint carries 7 bits per
 * byte, lowest group first, with the high bit set on every byte except the last. Strings and bytes
 * are a varint length followed by that many bytes. ReadKey and SkipKey let message parsers decode
 * fields they do not know and step over them.
 */
using System;
using System.IO;
using System.Text;

namespace SilentOrbit.ProtocolBuffers
{
	/// <summary>
	/// Reads and writes the protocol buffers wire format that the generated message classes call:
	/// base-128 varints, keys, length-delimited bytes and strings, and skipping of unknown fields.
	/// </summary>
	public static class ProtocolParser
	{
		/// <summary>
		/// Reused buffers for nested messages
		/// </summary>
		public static MemoryStreamStack Stack = new AllocationStack();

		public static string ReadString(Stream stream)
		{
			return Encoding.UTF8.GetString(ReadBytes(stream));
		}

		public static byte[] ReadBytes(Stream stream)
		{
			int length = (int)ReadUInt32(stream);
			byte[] buffer = new byte[length];
			int read = 0;
			// Read may return fewer bytes than asked for, so the loop repeats until length is
			// reached. A 0 means the stream ended early: with length 5 and only 3 bytes available,
			// the second read returns 0 and the error is "Expected 2 got 3".
			while (read < length)
			{
				int r = stream.Read(buffer, read, length - read);
				if (r == 0)
					throw new ProtocolBufferException("Expected " + (length - read) + " got " + read);
				read += r;
			}
			return buffer;
		}

		public static void WriteBytes(Stream stream, byte[] val)
		{
			WriteUInt32(stream, (uint)val.Length);
			stream.Write(val, 0, val.Length);
		}

		public static bool ReadBool(Stream stream)
		{
			int b = stream.ReadByte();
			if (b < 0)
				throw new EndOfStreamException();
			if (b > 1)
				throw new ProtocolBufferException("Invalid boolean value");
			return b == 1;
		}

		public static void WriteBool(Stream stream, bool val)
		{
			stream.WriteByte(val ? (byte)1 : (byte)0);
		}

		public static uint ReadUInt32(Stream stream)
		{
			return (uint)ReadUInt64(stream);
		}

		public static void WriteUInt32(Stream stream, uint val)
		{
			WriteUInt64(stream, val);
		}

		public static ulong ReadUInt64(Stream stream)
		{
			ulong val = 0;
			// Reads at most ten bytes (shifts 0 through 63); if the tenth byte still has its
			// continuation bit set, it throws.
			for (int shift = 0; shift < 70; shift += 7)
			{
				int b = stream.ReadByte();
				if (b < 0)
					throw new EndOfStreamException();
				// For example, bytes 0xAC 0x02 give 0x2C | 2 << 7 = 44 + 256 = 300.
				val |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
					return val;
			}
			throw new ProtocolBufferException("Got larger VarInt than 64 bit unsigned");
		}

		public static void WriteUInt64(Stream stream, ulong val)
		{
			// Emits low 7-bit groups with the continuation bit until the value fits in 7 bits; 300
			// becomes 0xAC 0x02, and 0 becomes the single byte 0x00.
			while (val > 0x7F)
			{
				stream.WriteByte((byte)((val & 0x7F) | 0x80));
				val >>= 7;
			}
			stream.WriteByte((byte)val);
		}

		/// <summary>
		/// The generated code has already read the key's first byte
		/// </summary>
		public static Key ReadKey(byte firstByte, Stream stream)
		{
			// A first byte below 0x80 is the whole key. Otherwise its low 7 bits are the lowest
			// group and the varint that follows holds the higher groups, shifted up by 7.
			if (firstByte < 0x80)
				return new Key((uint)firstByte);
			uint rest = ReadUInt32(stream);
			return new Key((rest << 7) | (uint)(firstByte & 0x7F));
		}

		public static void SkipKey(Stream stream, Key key)
		{
			// A length-delimited field's bytes are read and dropped. Any wire type not listed here
			// throws.
			switch (key.WireType)
			{
				case Wire.Fixed32:
					Skip(stream, 4);
					return;
				case Wire.Fixed64:
					Skip(stream, 8);
					return;
				case Wire.LengthDelimited:
					ReadBytes(stream);
					return;
				case Wire.Varint:
					ReadUInt64(stream);
					return;
				default:
					throw new ProtocolBufferException("Unknown wire type: " + key.WireType);
			}
		}

		private static void Skip(Stream stream, int count)
		{
			for (int i = 0; i < count; i++)
				if (stream.ReadByte() < 0)
					throw new EndOfStreamException();
		}
	}
}
