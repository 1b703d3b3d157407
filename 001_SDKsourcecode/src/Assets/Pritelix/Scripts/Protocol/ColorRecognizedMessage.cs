/*
 * Encodes and decodes a message with three required string fields (Alias, Reader and Color) in the
 * protocol buffers wire format, using the SilentOrbit ProtocolParser helpers. Each static
 * Deserialize variant creates or fills an instance and uses one of three read loops: read to end
 * of stream, read a varint length prefix then that many bytes, or read a caller-given byte count.
 * The loops match a field by its single key byte and pass unknown fields to ReadKey and SkipKey.
 * Serialize writes the fields in order 1, 2, 3, and the byte-array and length-prefixed helpers
 * wrap it.
 */
namespace Com.Pritelix.Platform.Creator.Protocol {
  [global::System.Serializable]
  public class ColorRecognizedMessage {
    public ColorRecognizedMessage() {}
    
    public static ColorRecognizedMessage Deserialize(global::System.IO.Stream stream) {
      ColorRecognizedMessage instance = new ColorRecognizedMessage();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ColorRecognizedMessage DeserializeLengthDelimited(global::System.IO.Stream stream) {
      ColorRecognizedMessage instance = new ColorRecognizedMessage();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ColorRecognizedMessage DeserializeLength(global::System.IO.Stream stream, int length) {
      ColorRecognizedMessage instance = new ColorRecognizedMessage();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    /// <summary>
    /// The MemoryStream ends at the buffer's end, so the read-to-end loop stops there.
    /// </summary>
    public static ColorRecognizedMessage Deserialize(byte[] buffer) {
      ColorRecognizedMessage instance = new ColorRecognizedMessage();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Fills the given instance rather than a new one, so fields absent from the buffer keep their
    /// earlier values.
    /// </summary>
    public static ColorRecognizedMessage Deserialize(byte[] buffer, ColorRecognizedMessage instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1, so a clean end of stream is the only normal exit. If a
    /// field appears more than once, the last value wins because each read overwrites the property.
    /// Any field missing from the input stays as it was, which is null on a fresh instance.
    /// </summary>
    public static ColorRecognizedMessage Deserialize(global::System.IO.Stream stream, ColorRecognizedMessage instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Each key byte is field number shifted left three bits plus wire type 2
        // (length-delimited): 10 is field 1, 18 is field 2, 26 is field 3.
        switch (keyByte) {
          case 10:
            instance.Alias = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Reader = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.Color = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            // ReadKey decodes the full key, which may take more bytes than the first. A field
            // number of 0 is never valid in the wire format.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static ColorRecognizedMessage DeserializeLengthDelimited(global::System.IO.Stream stream, ColorRecognizedMessage instance) {
      // The limit is taken after the varint prefix has been read, so the prefix bytes are not
      // counted. For example, a prefix of 5 read from position 0 uses one byte, so the limit is 5
      // + 1 = 6. The stream must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        // Landing exactly on the limit ends the message. A field whose data ran past it throws
        // instead.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        // Unlike the read-to-end loop, running out of data before the limit is an error here.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 10:
            instance.Alias = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Reader = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.Color = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static ColorRecognizedMessage DeserializeLength(global::System.IO.Stream stream, int length, ColorRecognizedMessage instance) {
      // Same bounded loop as the length-delimited version, but the byte count comes from the
      // caller instead of a prefix read from the stream.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte) {
          case 10:
            instance.Alias = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.Reader = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.Color = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    public static void Serialize(global::System.IO.Stream stream, ColorRecognizedMessage instance) {
      System.IO.MemoryStream msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // All three fields are required. A null field throws before its key is written, so the
      // stream may already hold the earlier fields.
      if (instance.Alias == null)
        throw new global::System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      // WriteBytes writes a varint length and then the UTF-8 bytes. For example, Alias "ab"
      // becomes 10, 2, 'a', 'b'.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Alias));
      if (instance.Reader == null)
        throw new global::System.ArgumentNullException("Reader", "Required by proto specification.");
      stream.WriteByte(18);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Reader));
      if (instance.Color == null)
        throw new global::System.ArgumentNullException("Color", "Required by proto specification.");
      stream.WriteByte(26);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Color));
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(ColorRecognizedMessage instance) {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializes to a buffer first so its length can be written as the varint prefix that
    /// DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ColorRecognizedMessage instance) {
      byte[] buffer = SerializeToBytes(instance);
      uint length = (uint)buffer.Length;
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
    public string Alias { get; set; }
    
    public string Reader { get; set; }
    
    public string Color { get; set; }
  }
  
}
