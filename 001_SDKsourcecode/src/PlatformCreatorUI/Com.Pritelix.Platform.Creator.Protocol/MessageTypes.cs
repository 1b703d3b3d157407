/*
 * Defines four message classes that convert themselves to and from the protocol-buffer wire
 * format, using SilentOrbit's ProtocolParser for the varints, strings and skipping. Each class has
 * three readers: one reads to the end of the stream, one reads a varint length prefix and then
 * that many bytes, and one takes the byte count from the caller. All three readers can fill an
 * existing instance, and the other overloads wrap them. On the write side, Serialize emits the
 * fields in field-number order. SerializeToBytes and SerializeLengthDelimited build on Serialize,
 * so a message written with SerializeLengthDelimited is read back with DeserializeLengthDelimited.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// Carries a string Alias as field 1 (length-delimited) and a bool State as field 2 (varint).
  /// Alias must be non-null when serializing.
  /// </summary>
  [global::System.Serializable]
  public class UpdateButtonStateMessage
  {
    public UpdateButtonStateMessage()
    {
    }
    
    public string Alias { get; set; }
    public bool State { get; set; }
    /// <summary>
    /// Starts from a fresh instance, so any field missing from the stream keeps its default: Alias
    /// stays null and State stays false.
    /// </summary>
    public static UpdateButtonStateMessage Deserialize(Stream stream)
    {
      UpdateButtonStateMessage instance = new UpdateButtonStateMessage();
      return Deserialize(stream, instance);
    }
    
    /// <summary>
    /// Reads a varint byte count first and then stops exactly at that boundary, so the stream can
    /// hold further data after this message.
    /// </summary>
    public static UpdateButtonStateMessage DeserializeLengthDelimited(Stream stream)
    {
      UpdateButtonStateMessage instance = new UpdateButtonStateMessage();
      UpdateButtonStateMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Here the caller supplies the byte count and no prefix is read from the stream. A length of 0
    /// gives an instance with all defaults.
    /// </summary>
    public static UpdateButtonStateMessage DeserializeLength(Stream stream, int length)
    {
      UpdateButtonStateMessage instance = new UpdateButtonStateMessage();
      UpdateButtonStateMessage.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    /// <summary>
    /// Treats the whole array as one message. The MemoryStream is disposed before the filled
    /// instance is returned.
    /// </summary>
    public static UpdateButtonStateMessage Deserialize(byte[] buffer)
    {
      UpdateButtonStateMessage instance = new UpdateButtonStateMessage();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Merges into the given instance: fields present in the buffer overwrite its properties and
    /// absent ones are left unchanged.
    /// </summary>
    public static UpdateButtonStateMessage Deserialize(byte[] buffer, UpdateButtonStateMessage instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Only end of stream ends this loop normally, so the stream must contain nothing but this one
    /// message. Any trailing bytes would be parsed as more fields. A field that appears twice is
    /// assigned twice, so the last value wins.
    /// </summary>
    public static UpdateButtonStateMessage Deserialize(Stream stream, UpdateButtonStateMessage instance)
    {
      
      while (true)
      {
        int key = stream.ReadByte();
        // ReadByte returns -1 only at end of stream, which is the normal exit here and not an
        // error.
        if (key == -1)
        {
          break;
        }
        switch (key)
        {
          // Each key byte is (field number << 3) | wire type. So 10 means field 1 with wire type 2
          // (length-delimited), and 16 means field 2 with wire type 0 (varint).
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.State = ProtocolParser.ReadBool(stream);
          continue;
          // Any other key byte lands here, including a known field sent with an unexpected wire
          // type. For example, 18 is field 2 as length-delimited data, so it is skipped and does
          // not set State.
          default:
          {
            // ReadKey starts from the byte already consumed and reads any further varint bytes of
            // the key. This lets keys above field 15, which take more than one byte, decode
            // correctly.
            Key k = ProtocolParser.ReadKey ((byte)key, stream);
            switch (k.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            // SkipKey moves past the unknown field's value according to its wire type, so the
            // fields after it are still parsed.
            ProtocolParser.SkipKey (stream, k);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UpdateButtonStateMessage DeserializeLengthDelimited(Stream stream, UpdateButtonStateMessage instance)
    {
      // The prefix is read before Position is sampled, so the limit counts only the message body.
      // Reading Position needs a stream that supports it, such as a MemoryStream.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // This is checked before every key. Landing exactly on the limit is the normal end. Being
        // past it means the last field's value ran over the declared length, which is detected
        // only after that value has been read.
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        // Here end of stream is an error, because the declared length promised more bytes than the
        // stream holds.
        if (keyByte == -1)
        {
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.State = ProtocolParser.ReadBool(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UpdateButtonStateMessage DeserializeLength(Stream stream, int length, UpdateButtonStateMessage instance)
    {
      // For example, with Position 5 and length 6, parsing must stop at exactly 11.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.State = ProtocolParser.ReadBool(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    
    /// <summary>
    /// Pops an entry from the shared ProtocolParser.Stack and pushes it back after writing, so on a
    /// normal return the stack has the same depth as before.
    /// </summary>
    public static void Serialize(Stream stream, UpdateButtonStateMessage instance)
    {
      var msField1 = ProtocolParser.Stack.Pop();
      // The null check comes before any byte is written, so a message without an Alias leaves the
      // stream untouched.
      if (instance.Alias == null)
        throw new System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      // The string goes out as UTF-8 with a varint length prefix. For example, "ab" becomes 02 61
      // 62 after the key byte 10.
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
      stream.WriteByte(16);
      // The bool is written as a one-byte varint (0 or 1). It is always written, even when false.
      ProtocolParser.WriteBool(stream, instance.State);
      ProtocolParser.Stack.Push(msField1);
    }
    
    /// <summary>
    /// Buffers one message in memory and returns a copy of the written bytes.
    /// </summary>
    public static byte[] SerializeToBytes(UpdateButtonStateMessage instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Serializing to an array first is what makes the length known before the prefix is written.
    /// For example, Alias "ab" with State true gives 0A 02 61 62 10 01, which is 6 bytes, so the
    /// stream receives 06 followed by those six bytes.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UpdateButtonStateMessage instance)
    {
      var data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
    
  }
  
  /// <summary>
  /// Carries a string Alias as field 1 and two DiscreteTiltType values, Horizontal and Vertical, as
  /// varint fields 2 and 3.
  /// </summary>
  [global::System.Serializable]
  public class ChangeDiscreteTiltMessage
  {
    public ChangeDiscreteTiltMessage()
    {
    }
    
    public string Alias { get; set; }
    public DiscreteTiltType Horizontal { get; set; }
    public DiscreteTiltType Vertical { get; set; }
    public static ChangeDiscreteTiltMessage Deserialize(Stream stream)
    {
      ChangeDiscreteTiltMessage instance = new ChangeDiscreteTiltMessage();
      // Both tilt properties default to the enum's zero value when their fields are absent.
      return Deserialize(stream, instance);
    }
    
    public static ChangeDiscreteTiltMessage DeserializeLengthDelimited(Stream stream)
    {
      ChangeDiscreteTiltMessage instance = new ChangeDiscreteTiltMessage();
      ChangeDiscreteTiltMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangeDiscreteTiltMessage DeserializeLength(Stream stream, int length)
    {
      ChangeDiscreteTiltMessage instance = new ChangeDiscreteTiltMessage();
      ChangeDiscreteTiltMessage.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static ChangeDiscreteTiltMessage Deserialize(byte[] buffer)
    {
      ChangeDiscreteTiltMessage instance = new ChangeDiscreteTiltMessage();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeDiscreteTiltMessage Deserialize(byte[] buffer, ChangeDiscreteTiltMessage instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static ChangeDiscreteTiltMessage Deserialize(Stream stream, ChangeDiscreteTiltMessage instance)
    {
      
      while (true)
      {
        int key = stream.ReadByte();
        if (key == -1)
        {
          break;
        }
        switch (key)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            // The varint is cast straight to the enum type. A C# enum cast does not check its
            // range, so a number with no named member is still stored.
            instance.Horizontal = (global::Com.Pritelix.Platform.Creator.Protocol.DiscreteTiltType)ProtocolParser.ReadUInt64(stream);
          continue;
          // 24 is (3 << 3) | 0, which is field 3 as a varint.
          case 24:
            instance.Vertical = (global::Com.Pritelix.Platform.Creator.Protocol.DiscreteTiltType)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key k = ProtocolParser.ReadKey((byte)key, stream);
            switch (k.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, k);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static ChangeDiscreteTiltMessage DeserializeLengthDelimited(Stream stream, ChangeDiscreteTiltMessage instance)
    {
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            // Thrown when a field's value ends past the declared length, for example a string
            // whose own length prefix is longer than the bytes left in the message.
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.Horizontal = (global::Com.Pritelix.Platform.Creator.Protocol.DiscreteTiltType)ProtocolParser.ReadUInt64(stream);
          continue;
          case 24:
            instance.Vertical = (global::Com.Pritelix.Platform.Creator.Protocol.DiscreteTiltType)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static ChangeDiscreteTiltMessage DeserializeLength(Stream stream, int length, ChangeDiscreteTiltMessage instance)
    {
      // The limit is absolute. If the stream was already advanced, the count still starts from the
      // current Position.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.Horizontal = (global::Com.Pritelix.Platform.Creator.Protocol.DiscreteTiltType)ProtocolParser.ReadUInt64(stream);
          continue;
          case 24:
            instance.Vertical = (global::Com.Pritelix.Platform.Creator.Protocol.DiscreteTiltType)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    
    /// <summary>
    /// Fields are written in the order 1, 2, 3. Both tilt values are always written, even when they
    /// equal the enum default.
    /// </summary>
    public static void Serialize(Stream stream, ChangeDiscreteTiltMessage instance)
    {
      var msField1 = ProtocolParser.Stack.Pop();
      if (instance.Alias == null)
        throw new System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
      stream.WriteByte(16);
      // The enum's numeric value is written as an unsigned varint, and the reader casts it back
      // the same way.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Horizontal);
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Vertical);
      ProtocolParser.Stack.Push(msField1);
    }
    
    public static byte[] SerializeToBytes(ChangeDiscreteTiltMessage instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, ChangeDiscreteTiltMessage instance)
    {
      var data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
    
  }
  
  /// <summary>
  /// Carries a string Alias as field 1 and an int Value as varint field 2.
  /// </summary>
  [global::System.Serializable]
  public class UpdatePiezoMessage
  {
    public UpdatePiezoMessage()
    {
    }
    
    public string Alias { get; set; }
    public int Value { get; set; }
    public static UpdatePiezoMessage Deserialize(Stream stream)
    {
      UpdatePiezoMessage instance = new UpdatePiezoMessage();
      return Deserialize(stream, instance);
    }
    
    public static UpdatePiezoMessage DeserializeLengthDelimited(Stream stream)
    {
      UpdatePiezoMessage instance = new UpdatePiezoMessage();
      UpdatePiezoMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static UpdatePiezoMessage DeserializeLength(Stream stream, int length)
    {
      UpdatePiezoMessage instance = new UpdatePiezoMessage();
      UpdatePiezoMessage.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static UpdatePiezoMessage Deserialize(byte[] buffer)
    {
      UpdatePiezoMessage instance = new UpdatePiezoMessage();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UpdatePiezoMessage Deserialize(byte[] buffer, UpdatePiezoMessage instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UpdatePiezoMessage Deserialize(Stream stream, UpdatePiezoMessage instance)
    {
      
      while (true)
      {
        int key = stream.ReadByte();
        if (key == -1)
        {
          break;
        }
        switch (key)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            // The 64-bit varint is truncated to its low 32 bits. A value written by Serialize as
            // -1 arrives as 0xFFFFFFFFFFFFFFFF and becomes -1 again.
            instance.Value = (int)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key k = ProtocolParser.ReadKey((byte)key, stream);
            switch (k.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, k);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UpdatePiezoMessage DeserializeLengthDelimited(Stream stream, UpdatePiezoMessage instance)
    {
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            // Because of the same truncation, a varint above the int range, such as 2^32 + 5, is
            // read as 5 with no error.
            instance.Value = (int)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UpdatePiezoMessage DeserializeLength(Stream stream, int length, UpdatePiezoMessage instance)
    {
      // A negative length puts the limit before Position, so the first check throws "Read past max
      // limit" before any byte is read.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.Value = (int)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    
    public static void Serialize(Stream stream, UpdatePiezoMessage instance)
    {
      // The same pop/push pairing as in the other Serialize methods keeps the shared
      // ProtocolParser.Stack balanced on a normal return.
      var msField1 = ProtocolParser.Stack.Pop();
      if (instance.Alias == null)
        throw new System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
      stream.WriteByte(16);
      // Casting a negative int to ulong sign-extends it, so -1 is written as a ten-byte varint.
      // Non-negative values use the usual short form, for example 300 becomes AC 02.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Value);
      ProtocolParser.Stack.Push(msField1);
    }
    
    public static byte[] SerializeToBytes(UpdatePiezoMessage instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Only the message body is counted in the prefix. The prefix's own bytes are not included.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, UpdatePiezoMessage instance)
    {
      var data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
    
  }
  
  /// <summary>
  /// Uses the same layout as UpdatePiezoMessage: string Alias as field 1 and int Value as varint
  /// field 2, with the same sign and truncation behaviour.
  /// </summary>
  [global::System.Serializable]
  public class UpdatePotentiometerMessage
  {
    public UpdatePotentiometerMessage()
    {
    }
    
    public string Alias { get; set; }
    public int Value { get; set; }
    public static UpdatePotentiometerMessage Deserialize(Stream stream)
    {
      UpdatePotentiometerMessage instance = new UpdatePotentiometerMessage();
      return Deserialize(stream, instance);
    }
    
    public static UpdatePotentiometerMessage DeserializeLengthDelimited(Stream stream)
    {
      UpdatePotentiometerMessage instance = new UpdatePotentiometerMessage();
      UpdatePotentiometerMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static UpdatePotentiometerMessage DeserializeLength(Stream stream, int length)
    {
      UpdatePotentiometerMessage instance = new UpdatePotentiometerMessage();
      UpdatePotentiometerMessage.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static UpdatePotentiometerMessage Deserialize(byte[] buffer)
    {
      UpdatePotentiometerMessage instance = new UpdatePotentiometerMessage();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UpdatePotentiometerMessage Deserialize(byte[] buffer, UpdatePotentiometerMessage instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static UpdatePotentiometerMessage Deserialize(Stream stream, UpdatePotentiometerMessage instance)
    {
      
      while (true)
      {
        int key = stream.ReadByte();
        if (key == -1)
        {
          break;
        }
        // Field numbers and wire types match the piezo message, so the same bytes would parse as
        // either class.
        switch (key)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.Value = (int)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key k = ProtocolParser.ReadKey((byte)key, stream);
            switch (k.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, k);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UpdatePotentiometerMessage DeserializeLengthDelimited(Stream stream, UpdatePotentiometerMessage instance)
    {
      // Reads the uint32 prefix into a long, so adding Position cannot overflow for any prefix
      // value.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.Value = (int)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    public static UpdatePotentiometerMessage DeserializeLength(Stream stream, int length, UpdatePotentiometerMessage instance)
    {
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
            throw new ProtocolBufferException("Read past max limit");
          }
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          // The stream ended before the caller-given length was consumed, which means the length
          // was larger than the data available.
          throw new EndOfStreamException();
        }
        switch (keyByte)
        {
          case 10:
            instance.Alias = ProtocolParser.ReadString(stream);
          continue;
          case 16:
            instance.Value = (int)ProtocolParser.ReadUInt64(stream);
          continue;
          default:
          {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            switch (key.Field)
            {
              case 0:
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey (stream, key);
            continue;
          }
        }
      }
      
      return instance;
    }
    
    
    /// <summary>
    /// Alias must be non-null. Value is always written, even when zero, so a serialized message is
    /// never empty.
    /// </summary>
    public static void Serialize(Stream stream, UpdatePotentiometerMessage instance)
    {
      var msField1 = ProtocolParser.Stack.Pop();
      if (instance.Alias == null)
        throw new System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Value);
      ProtocolParser.Stack.Push(msField1);
    }
    
    public static byte[] SerializeToBytes(UpdatePotentiometerMessage instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, UpdatePotentiometerMessage instance)
    {
      // The length is cast to uint for the prefix. The matching reader reads that prefix with
      // ReadUInt32.
      var data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
    
  }
  
}
