/*
 * Converts a message carrying an Alias string and a list of LEDState entries to and from the
 * protocol buffer wire format with the SilentOrbit ProtocolParser helpers. The readers set Alias
 * from field 1 and append one LEDState per field 2 entry, handing each entry's bytes to
 * LEDState.DeserializeLengthDelimited. The writer emits Alias and then each entry prefixed by its
 * own length. For this it uses a MemoryStream popped from ProtocolParser.Stack as scratch space
 * and pushes it back at the end. Factory overloads create a new instance, while the instance
 * overloads fill an existing one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Pritelix.Platform.Creator.Protocol
{
	/// <summary>
	/// Change the lightning leds of the creator.
	/// </summary>
	[global::System.Serializable]
	public class SetLEDsStateMessage
	{
		/// <summary>
		/// Reads until the stream ends, so the stream must contain only this message.
		/// </summary>
		public static SetLEDsStateMessage Deserialize(Stream stream)
		{
			var instance = new SetLEDsStateMessage();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static SetLEDsStateMessage DeserializeLengthDelimited(Stream stream)
		{
			SetLEDsStateMessage instance = new SetLEDsStateMessage();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static SetLEDsStateMessage DeserializeLength(Stream stream, int length)
		{
			SetLEDsStateMessage instance = new SetLEDsStateMessage();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static SetLEDsStateMessage Deserialize(byte[] buffer)
		{
			SetLEDsStateMessage instance = new SetLEDsStateMessage();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Entries are appended, so an instance that already holds LedsState items keeps them and
		/// gains the decoded ones after them.
		/// </summary>
		public static SetLEDsStateMessage Deserialize(byte[] buffer, SetLEDsStateMessage instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static SetLEDsStateMessage Deserialize(Stream stream, SetLEDsStateMessage instance)
		{
			// The list is created on demand so the field 2 case can append without a null check.
			// An empty message yields an empty list, not null.
			if(instance.LedsState == null)
				instance.LedsState = new List<LEDState>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				
				switch(keyByte)
				{
					case 10:
						instance.Alias = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 18:
						// Field 2 (key byte 18, wire type 2) can repeat, and each occurrence adds
						// one element in stream order, while a repeated Alias just overwrites.
						instance.LedsState.Add(LEDState.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Unrecognized keys are completed by ReadKey. Field number 0 means the
						// data is corrupt, and any other field is skipped.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{ 
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							default:
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); // Unknown or fixed size.
								break;
						}
						continue;
				}
			}
			
			
			
			return instance;
		}
		
		public static SetLEDsStateMessage DeserializeLengthDelimited(Stream stream, SetLEDsStateMessage instance)
		{
			if(instance.LedsState == null)
				instance.LedsState = new List<LEDState>();
			// Converts the prefix into an absolute end offset: a prefix of 12 that leaves Position
			// at 1 gives limit 13. This needs a stream that supports Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						instance.Alias = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.LedsState.Add(LEDState.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{ 
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							default:
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); // Unknown or fixed size.
								break;
						}
						continue;
				}
			}
			
			// A string or entry that ran past the declared end leaves Position beyond limit and is
			// rejected here.
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static SetLEDsStateMessage DeserializeLength(Stream stream, int length, SetLEDsStateMessage instance)
		{
			if(instance.LedsState == null)
				instance.LedsState = new List<LEDState>();
			// The caller provides the byte count, so no prefix is read from the stream.
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						instance.Alias = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.LedsState.Add(LEDState.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{ 
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							default:
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key); // Unknown or fixed size.
								break;
						}
						continue;
				}
			}
			
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		
		public static void Serialize(Stream stream, SetLEDsStateMessage instance)
		{
			var msField_tmp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Alias is required on write and is checked before anything is written. A null
			// LedsState is allowed and writes no entries.
			if(instance.Alias == null)
				throw new System.ArgumentNullException("Alias", "Required by proto specification.");
			stream.WriteByte(0xa);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
			if(instance.LedsState != null)
				foreach(var inst in instance.LedsState)
				{
					stream.WriteByte(0x12);
					// The scratch stream is reused for every entry, so it is truncated first to
					// make its Length the size of this entry alone.
					msField_tmp.SetLength(0);
					LEDState.Serialize(msField_tmp, inst);
					uint length = (uint)msField_tmp.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer exposes the whole internal array, which can be longer than the
					// data, so only the first length bytes are written.
					stream.Write(msField_tmp.GetBuffer(), 0, (int)length);
				}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_tmp);
		}
		/// <summary>
		/// ToArray copies only the bytes written, giving exactly the encoded message.
		/// </summary>
		public static byte[] SerializeToBytes(SetLEDsStateMessage instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Encodes to a byte array first so its size is known for the prefix that
		/// DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SetLEDsStateMessage instance)
		{
			byte[] data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		/// <summary>
		/// Leaves LedsState null, and the readers create the list on first use.
		/// </summary>
		public SetLEDsStateMessage()
		{
		}
		
		/// <summary>
		/// Identifier of the creator
		/// </summary>
		public String Alias { get; set; }
		
		/// <summary>
		/// Lightning led states to be written
		/// </summary>
		public List<LEDState> LedsState { get; set; }
	}

}
