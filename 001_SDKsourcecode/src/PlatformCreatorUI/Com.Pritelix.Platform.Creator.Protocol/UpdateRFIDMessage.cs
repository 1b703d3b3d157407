/*
 * Holds an RFID update (alias, RFID, tag and a type value) and converts it to and from protocol
 * buffer bytes. The Deserialize overloads lead into one of two loops. One reads until the stream
 * ends; the other stops at a byte limit measured from the current position. Serialize writes all
 * four fields in field order and rejects null strings. SerializeToBytes and
 * SerializeLengthDelimited build on Serialize, and the latter adds a length prefix that
 * DeserializeLengthDelimited reads back.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace Com.Pritelix.Platform.Creator.Protocol
{
	/// <summary>
	/// Values default to null strings and the enum's zero value until they are set or read.
	/// </summary>
	[global::System.Serializable]
	public class UpdateRFIDMessage
	{
		string _Alias;
		string _Rfid;
		string _Tag;
		UpdateRFIDType _Type;
		

		public string Alias
		{
			get { return _Alias; }
			set { _Alias = value; }
		}
		

		public string Rfid
		{
			get { return _Rfid; }
			set { _Rfid = value; }
		}
		

		public string Tag
		{
			get { return _Tag; }
			set { _Tag = value; }
		}
		

		public UpdateRFIDType Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		

		public static UpdateRFIDMessage Deserialize(Stream stream)
		{
			UpdateRFIDMessage instance = new UpdateRFIDMessage();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static UpdateRFIDMessage DeserializeLengthDelimited(Stream stream)
		{
			UpdateRFIDMessage instance = new UpdateRFIDMessage();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UpdateRFIDMessage DeserializeLength(Stream stream, int length)
		{
			UpdateRFIDMessage instance = new UpdateRFIDMessage();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UpdateRFIDMessage Deserialize(byte[] buffer)
		{
			UpdateRFIDMessage instance = new UpdateRFIDMessage();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}
		
		public static UpdateRFIDMessage Deserialize(byte[] buffer, UpdateRFIDMessage instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads until ReadByte returns -1, so everything left in the stream is treated as one
		/// message. Fields that never appear keep their current values, and a repeated field
		/// overwrites the earlier one. Each key byte is (field number &lt;&lt; 3) | wire type; for
		/// example, 26 is 3&lt;&lt;3 | 2, the length-delimited Tag.
		/// </summary>
		public static UpdateRFIDMessage Deserialize(Stream stream, UpdateRFIDMessage instance)
		{
			while (true)
			{
				int i = stream.ReadByte();
				switch (i)
				{
					case -1:
						return instance;
						
				case 10:
					instance.Alias = ProtocolParser.ReadString(stream);
					continue;
				case 18:
					instance.Rfid = ProtocolParser.ReadString(stream);
					continue;
				case 26:
					instance.Tag = ProtocolParser.ReadString(stream);
					continue;
				case 32:
					// Wire type 0: the varint is cast to the enum without checking that it names a
					// defined member.
					instance.Type = (UpdateRFIDType)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				// Any other byte starts a key that may span several varint bytes. The key is
				// decoded in full and its payload skipped, so unknown fields are passed over
				// rather than misread.
				var key = ProtocolParser.ReadKey((byte)i, stream);
				// Protobuf reserves field number 0, so reading it means the stream is out of step.
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static UpdateRFIDMessage DeserializeLengthDelimited(Stream stream, UpdateRFIDMessage instance)
		{
			// Reads the byte count written by SerializeLengthDelimited, then parses exactly that
			// many bytes.
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		public static UpdateRFIDMessage DeserializeLength(Stream stream, int length, UpdateRFIDMessage instance)
		{
			// limit is an absolute position. If Position is 10 and length is 5, parsing stops at
			// 15. Finishing past 15 means a field crossed the boundary, and that throws.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int i = stream.ReadByte();
				// Unlike the unbounded loop, running out of bytes before the limit is an error
				// here.
				if (i == -1)
					throw new EndOfStreamException();
				switch (i)
				{
				case 10:
					instance.Alias = ProtocolParser.ReadString(stream);
					continue;
				case 18:
					instance.Rfid = ProtocolParser.ReadString(stream);
					continue;
				case 26:
					instance.Tag = ProtocolParser.ReadString(stream);
					continue;
				case 32:
					instance.Type = (UpdateRFIDType)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		
		/// <summary>
		/// Fields are written in field-number order. A null check that fails on a later field
		/// throws after earlier fields are already in the stream.
		/// </summary>
		public static void Serialize(Stream stream, UpdateRFIDMessage instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			if(instance.Alias == null)
				throw new ArgumentNullException("Alias", "Required by proto specification.");
			//Key for field: 1, LengthDelimited
			stream.WriteByte(10);
			// WriteBytes writes the UTF-8 byte count followed by the bytes, which makes the field
			// length-delimited.
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Alias));
			
			if(instance.Rfid == null)
				throw new ArgumentNullException("Rfid", "Required by proto specification.");
			//Key for field: 2, LengthDelimited
			stream.WriteByte(18);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Rfid));
			
			if(instance.Tag == null)
				throw new ArgumentNullException("Tag", "Required by proto specification.");
			//Key for field: 3, LengthDelimited
			stream.WriteByte(26);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Tag));
			
			//Key for field: 4, Varint
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (UInt64)instance.Type);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UpdateRFIDMessage instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				// ToArray copies the written bytes, so the returned array stays valid after the
				// MemoryStream is disposed.
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, UpdateRFIDMessage instance)
		{
			var data = SerializeToBytes(instance);
			// The prefix counts only the message bytes, not itself, matching what
			// DeserializeLengthDelimited expects.
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
