/*
 * Reads and writes one protobuf message with two required fields: a controller alias (field 1, a
 * UTF-8 string) and a raw byte payload (field 2). The convenience overloads create or reuse an
 * instance and delegate to one of two readers. Deserialize(Stream, instance) reads to the end of
 * the stream, and DeserializeLength stops at a byte limit. DeserializeLengthDelimited first reads
 * that limit as a varint prefix. Serialization works the other way: SerializeLengthDelimited
 * buffers the message to learn its length before writing the prefix.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace Com.Pritelix.Platform.Creator.Protocol
{
	[global::System.Serializable]
	public class UpdateRawInputMessage
	{
		string _ControllerAlias;
		byte[] _Data;
		

		public string ControllerAlias
		{
			get { return _ControllerAlias; }
			set { _ControllerAlias = value; }
		}
		

		public byte[] Data
		{
			get { return _Data; }
			set { _Data = value; }
		}

		

		public static UpdateRawInputMessage Deserialize(Stream stream)
		{
			UpdateRawInputMessage instance = new UpdateRawInputMessage();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static UpdateRawInputMessage DeserializeLengthDelimited(Stream stream)
		{
			UpdateRawInputMessage instance = new UpdateRawInputMessage();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UpdateRawInputMessage DeserializeLength(Stream stream, int length)
		{
			UpdateRawInputMessage instance = new UpdateRawInputMessage();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UpdateRawInputMessage Deserialize(byte[] buffer)
		{
			UpdateRawInputMessage instance = new UpdateRawInputMessage();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fills an existing instance, so any field absent from the buffer keeps whatever value the
		/// instance already had.
		/// </summary>
		public static UpdateRawInputMessage Deserialize(byte[] buffer, UpdateRawInputMessage instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}
		
		public static UpdateRawInputMessage Deserialize(Stream stream, UpdateRawInputMessage instance)
		{
			// Consumes the whole stream, so a message embedded in a larger stream must use
			// DeserializeLength instead. A repeated field overwrites the earlier value, and a
			// missing field is left null rather than rejected.
			while (true)
			{
				int i = stream.ReadByte();
				switch (i)
				{
					case -1:
						return instance;
						
				case 10:
					instance.ControllerAlias = ProtocolParser.ReadString(stream);
					continue;
				case 18:
					instance.Data = ProtocolParser.ReadBytes(stream);
					continue;
				}
				
				// Any other byte starts a field this type does not know: the full key is decoded
				// and the field is skipped, so messages carrying extra fields still parse.
				var key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static UpdateRawInputMessage DeserializeLengthDelimited(Stream stream, UpdateRawInputMessage instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		public static UpdateRawInputMessage DeserializeLength(Stream stream, int length, UpdateRawInputMessage instance)
		{
			// Needs a stream with a readable Position. For example, Position 5 and length 10 give
			// a limit of 15, and a field that ends past 15 raises the read-past-limit error.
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
				if (i == -1)
					throw new EndOfStreamException();
				switch (i)
				{
				case 10:
					instance.ControllerAlias = ProtocolParser.ReadString(stream);
					continue;
				case 18:
					instance.Data = ProtocolParser.ReadBytes(stream);
					continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		
		public static void Serialize(Stream stream, UpdateRawInputMessage instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// Each field is checked just before it is written, so a null alias throws before
			// anything reaches the stream. A null Data throws only after the alias bytes are
			// already written.
			if(instance.ControllerAlias == null)
				throw new ArgumentNullException("ControllerAlias", "Required by proto specification.");
			//Key for field: 1, LengthDelimited
			stream.WriteByte(10);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.ControllerAlias));
			
			if(instance.Data == null)
				throw new ArgumentNullException("Data", "Required by proto specification.");
			//Key for field: 2, LengthDelimited
			stream.WriteByte(18);
			ProtocolParser.WriteBytes(stream, instance.Data);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UpdateRawInputMessage instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, UpdateRawInputMessage instance)
		{
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
