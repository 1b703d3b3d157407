/*
 * Converts a play-sound message with two string fields, Alias and SongName, to and from the
 * protocol buffer wire format using the SilentOrbit ProtocolParser helpers. The static factory
 * overloads create a fresh instance and pass it to one of three readers. One reads until the
 * stream ends, one first reads a length prefix, and one takes the length from the caller.
 * Serialize writes both fields as length-delimited strings and throws if either is null, and the
 * byte-array and length-prefixed writers are built on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Pritelix.Platform.Creator.Protocol
{
	/// <summary>
	/// Play pre-loaded sound in the creator using sound id (defined in template).
	/// </summary>
	[global::System.Serializable]
	public class PlayPreloadedSoundMessage
	{
		/// <summary>
		/// Reads fields until the end of the stream, so the stream must hold this one message and
		/// nothing after it.
		/// </summary>
		public static PlayPreloadedSoundMessage Deserialize(Stream stream)
		{
			var instance = new PlayPreloadedSoundMessage();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PlayPreloadedSoundMessage DeserializeLengthDelimited(Stream stream)
		{
			PlayPreloadedSoundMessage instance = new PlayPreloadedSoundMessage();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PlayPreloadedSoundMessage DeserializeLength(Stream stream, int length)
		{
			PlayPreloadedSoundMessage instance = new PlayPreloadedSoundMessage();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Wraps the buffer in a MemoryStream and reads the whole buffer as one message.
		/// </summary>
		public static PlayPreloadedSoundMessage Deserialize(byte[] buffer)
		{
			PlayPreloadedSoundMessage instance = new PlayPreloadedSoundMessage();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fills the caller's instance rather than a new one, so fields absent from the buffer keep
		/// their earlier values.
		/// </summary>
		public static PlayPreloadedSoundMessage Deserialize(byte[] buffer, PlayPreloadedSoundMessage instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Key byte 10 is field 1 with wire type 2 ((1 &lt;&lt; 3) | 2) and 18 is field 2 with wire
		/// type 2, so both are read as strings. A repeated field overwrites the earlier value, and
		/// fields missing from the stream are left untouched because no required-field check
		/// happens on read.
		/// </summary>
		public static PlayPreloadedSoundMessage Deserialize(Stream stream, PlayPreloadedSoundMessage instance)
		{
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
						instance.SongName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					default:
						// Any other byte starts a longer key, which ReadKey completes. Field
						// number 0 is rejected as corrupt data, and every other field is skipped
						// so unknown fields don't stop parsing.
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
		
		public static PlayPreloadedSoundMessage DeserializeLengthDelimited(Stream stream, PlayPreloadedSoundMessage instance)
		{
			// The length prefix becomes an absolute end position: a prefix of 20 that leaves
			// Position at 1 gives limit 21. This uses stream.Position, so the stream must support
			// seeking.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Inside a declared length, running out of bytes is an error rather than a normal
				// end.
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						instance.Alias = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.SongName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
			
			// The loop stops as soon as Position reaches limit, so a field that crossed the limit
			// leaves Position beyond it and is reported here.
			if(stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PlayPreloadedSoundMessage DeserializeLength(Stream stream, int length, PlayPreloadedSoundMessage instance)
		{
			// Works like the length-prefixed reader, but the caller supplies the byte count and no
			// prefix is read.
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
						instance.SongName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
		
		
		public static void Serialize(Stream stream, PlayPreloadedSoundMessage instance)
		{
			var msField_tmp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Both fields are required on write. If SongName is null, the exception comes after
			// the Alias key and bytes are already in the stream.
			if(instance.Alias == null)
				throw new System.ArgumentNullException("Alias", "Required by proto specification.");
			// 0xa and 0x12 are the same keys the readers match (10 and 18), written as wire type 2
			// to pair with ReadString on the read side.
			stream.WriteByte(0xa);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
			if(instance.SongName == null)
				throw new System.ArgumentNullException("SongName", "Required by proto specification.");
			stream.WriteByte(0x12);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SongName));
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_tmp);
		}
		/// <summary>
		/// Serializes into a MemoryStream and returns its contents, and ToArray copies only the
		/// bytes written.
		/// </summary>
		public static byte[] SerializeToBytes(PlayPreloadedSoundMessage instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a byte array first so the total length is known before the prefix is
		/// written, giving the framing DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PlayPreloadedSoundMessage instance)
		{
			byte[] data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		public PlayPreloadedSoundMessage()
		{
		}
		
		/// <summary>
		/// Identifier of the creator
		/// </summary>
		public String Alias { get; set; }
		
		/// <summary>
		/// Sound pre-loaded in the template
		/// </summary>
		public String SongName { get; set; }
	}

}
