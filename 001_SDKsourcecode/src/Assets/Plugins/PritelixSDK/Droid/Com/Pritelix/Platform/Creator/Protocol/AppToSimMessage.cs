/*
 * Holds a message made of an enum Type and up to five optional nested messages, and converts it to
 * and from the protocol buffer wire format using the SilentOrbit ProtocolParser helpers. Every
 * Deserialize overload creates or takes an instance and hands it to one of three read loops: to
 * end of stream, to a varint length prefix, or to a byte count given by the caller. Each loop
 * reads one key byte, matches it against the known field tags, merges nested messages into any
 * existing object and skips unknown fields. Serialize borrows a shared MemoryStream from
 * ProtocolParser.Stack so it can measure each nested message before writing its length.
 */
namespace Com.Pritelix.Platform.Creator.Protocol {
  #region Reference
  using pb = global::SilentOrbit.ProtocolBuffers;
  using System;
  using System.Collections.Generic;
  using System.IO;
  #endregion
  
  #region Enums
  #pragma warning disable 0612, 1591
  #endregion
  
  /// <summary>
  /// Plain data holder; all wire handling lives in the static methods below, so new fields need
  /// matching cases in all three read loops and in Serialize.
  /// </summary>
  [global::System.Serializable]
  public class AppToSimMessage {
    public AppToSimMessage() {}
    
    
    /// <summary>
    /// Read from field 1 as a varint and cast straight to the enum, so numbers with no named member
    /// are kept as they arrive.
    /// </summary>
    public AppToSimMessageType Type {
      get;
      set;
    }
    
    public SetLEDsStateMessage SetLEDsStateMessage {
      get;
      set;
    }
    
    public PlayPreloadedSoundMessage PlayPreloadedSoundMessage {
      get;
      set;
    }
    
    public GenericMessage GenericMessage {
      get;
      set;
    }
    
    public RawOutputAppToSimMessage RawOutputMessage {
      get;
      set;
    }
    
    public RawIOAppToSimMessage RawIOMessage {
      get;
      set;
    }
    
    /// <summary>
    /// Reads until the stream ends, so the stream must hold nothing after this message.
    /// </summary>
    public static AppToSimMessage Deserialize(Stream stream) {
      var instance = new AppToSimMessage();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AppToSimMessage DeserializeLengthDelimited(Stream stream) {
      var instance = new AppToSimMessage();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AppToSimMessage DeserializeLength(Stream stream, int length) {
      var instance = new AppToSimMessage();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static AppToSimMessage Deserialize(byte[] buffer) {
      var instance = new AppToSimMessage();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Merges into the given instance: fields absent from the buffer keep their current values.
    /// </summary>
    public static AppToSimMessage Deserialize(byte[] buffer, AppToSimMessage instance) {
      using (var ms = new MemoryStream(buffer))
          Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1; end of stream here is the normal exit, not an error.
    /// </summary>
    public static AppToSimMessage Deserialize(Stream stream, AppToSimMessage instance) {
      while (true) {
        int key = stream.ReadByte();
        if (key == -1)
          break;
        switch (key) {
          // Key 8 is field 1 with wire type 0 (1 << 3 | 0), a varint.
          case 8:
            instance.Type = (AppToSimMessageType) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 82 is field 10 with wire type 2 (10 << 3 | 2), a length-prefixed nested message;
          // keys 90, 98, 106 and 114 are fields 11 to 14 the same way.
          case 82:
            // When the field is already set, a second occurrence is merged into the existing
            // object instead of replacing it, matching protobuf merge rules.
            if(instance.SetLEDsStateMessage == null)
              instance.SetLEDsStateMessage = Com.Pritelix.Platform.Creator.Protocol.SetLEDsStateMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.SetLEDsStateMessage.DeserializeLengthDelimited(stream, instance.SetLEDsStateMessage);
            continue;
          case 90:
            if(instance.PlayPreloadedSoundMessage == null)
              instance.PlayPreloadedSoundMessage = Com.Pritelix.Platform.Creator.Protocol.PlayPreloadedSoundMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.PlayPreloadedSoundMessage.DeserializeLengthDelimited(stream, instance.PlayPreloadedSoundMessage);
            continue;
          case 98:
            if(instance.GenericMessage == null)
              instance.GenericMessage = Com.Pritelix.Platform.Creator.Protocol.GenericMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.GenericMessage.DeserializeLengthDelimited(stream, instance.GenericMessage);
            continue;
          case 106:
            if(instance.RawOutputMessage == null)
              instance.RawOutputMessage = RawOutputAppToSimMessage.DeserializeLengthDelimited(stream);
            else
              RawOutputAppToSimMessage.DeserializeLengthDelimited(stream, instance.RawOutputMessage);
            continue;
          case 114:
            if(instance.RawIOMessage == null)
              instance.RawIOMessage = RawIOAppToSimMessage.DeserializeLengthDelimited(stream);
            else
              RawIOAppToSimMessage.DeserializeLengthDelimited(stream, instance.RawIOMessage);
            continue;
          // Keys that fit no single-byte case, including multi-byte keys for larger field numbers,
          // are decoded fully and their payload is skipped by wire type, so unknown fields are
          // ignored.
          default:
            var pair = pb::ProtocolParser.ReadKey((byte)key, stream);
            var field = pair.Field;
            // Field number 0 is never valid in protobuf, so it points to a misaligned or corrupt
            // stream.
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, pair);
            continue;
        }
      }
      
      return instance;
    }
    
    /// <summary>
    /// Reads a varint byte count and turns it into an absolute end position, so the stream must
    /// report Position; for example a prefix of 12 read when Position is 3 sets the limit to 15.
    /// </summary>
    public static AppToSimMessage DeserializeLengthDelimited(Stream stream, AppToSimMessage instance) {
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true) {
        // Stopping exactly at the limit is the only normal exit; a nested read that overruns it
        // throws rather than silently consuming the next message's bytes.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        //inline ReadKey
        int keyByte = stream.ReadByte();
        // Unlike the plain Deserialize loop, running out of data before the limit is an error
        // here.
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch (keyByte) {
          case 8:
            instance.Type = (AppToSimMessageType) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 82:
            if(instance.SetLEDsStateMessage == null)
              instance.SetLEDsStateMessage = Com.Pritelix.Platform.Creator.Protocol.SetLEDsStateMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.SetLEDsStateMessage.DeserializeLengthDelimited(stream, instance.SetLEDsStateMessage);
            continue;
          case 90:
            if(instance.PlayPreloadedSoundMessage == null)
              instance.PlayPreloadedSoundMessage = Com.Pritelix.Platform.Creator.Protocol.PlayPreloadedSoundMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.PlayPreloadedSoundMessage.DeserializeLengthDelimited(stream, instance.PlayPreloadedSoundMessage);
            continue;
          case 98:
            if(instance.GenericMessage == null)
              instance.GenericMessage = Com.Pritelix.Platform.Creator.Protocol.GenericMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.GenericMessage.DeserializeLengthDelimited(stream, instance.GenericMessage);
            continue;
          case 106:
            if(instance.RawOutputMessage == null)
              instance.RawOutputMessage = RawOutputAppToSimMessage.DeserializeLengthDelimited(stream);
            else
              RawOutputAppToSimMessage.DeserializeLengthDelimited(stream, instance.RawOutputMessage);
            continue;
          case 114:
            if(instance.RawIOMessage == null)
              instance.RawIOMessage = RawIOAppToSimMessage.DeserializeLengthDelimited(stream);
            else
              RawIOAppToSimMessage.DeserializeLengthDelimited(stream, instance.RawIOMessage);
            continue;
          default:
            var pair = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = pair.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              pb::ProtocolParser.SkipKey(stream, pair);
            continue;
         }
      }
      
      return instance;
    }
    
    /// <summary>
    /// Same loop as the length-delimited reader, but the caller supplies the byte count instead of
    /// a varint prefix.
    /// </summary>
    public static AppToSimMessage DeserializeLength(Stream stream, int length, AppToSimMessage instance) {
      long limit = stream.Position + length;
      while(true) {
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new pb::ProtocolBufferException("Read past max limit");
        //inline ReadKey
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch (keyByte) {
          case 8:
            instance.Type = (AppToSimMessageType) pb::ProtocolParser.ReadUInt64(stream);
            continue;
          case 82:
            if(instance.SetLEDsStateMessage == null)
              instance.SetLEDsStateMessage = Com.Pritelix.Platform.Creator.Protocol.SetLEDsStateMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.SetLEDsStateMessage.DeserializeLengthDelimited(stream, instance.SetLEDsStateMessage);
            continue;
          case 90:
            if(instance.PlayPreloadedSoundMessage == null)
              instance.PlayPreloadedSoundMessage = Com.Pritelix.Platform.Creator.Protocol.PlayPreloadedSoundMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.PlayPreloadedSoundMessage.DeserializeLengthDelimited(stream, instance.PlayPreloadedSoundMessage);
            continue;
          case 98:
            if(instance.GenericMessage == null)
              instance.GenericMessage = Com.Pritelix.Platform.Creator.Protocol.GenericMessage.DeserializeLengthDelimited(stream);
            else
              Com.Pritelix.Platform.Creator.Protocol.GenericMessage.DeserializeLengthDelimited(stream, instance.GenericMessage);
            continue;
          case 106:
            if(instance.RawOutputMessage == null)
              instance.RawOutputMessage = RawOutputAppToSimMessage.DeserializeLengthDelimited(stream);
            else
              RawOutputAppToSimMessage.DeserializeLengthDelimited(stream, instance.RawOutputMessage);
            continue;
          case 114:
            if(instance.RawIOMessage == null)
              instance.RawIOMessage = RawIOAppToSimMessage.DeserializeLengthDelimited(stream);
            else
              RawIOAppToSimMessage.DeserializeLengthDelimited(stream, instance.RawIOMessage);
            continue;
          default:
            var pair = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = pair.Field;
            if (field == 0)
              throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              pb::ProtocolParser.SkipKey(stream, pair);
            continue;
         }
      }
      
      return instance;
    }
    
    /// <summary>
    /// Type is written on every call, even when its value is 0; nested messages are written only
    /// when non-null.
    /// </summary>
    public static void Serialize(Stream stream, AppToSimMessage instance) {
      // The borrowed MemoryStream is reused for every nested field and pushed back at the end, so
      // nested Serialize calls take their own buffers from the same stack.
      var msField = pb::ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
      if(instance.SetLEDsStateMessage != null) {
        stream.WriteByte(82);
        // Clears what the previous nested field left in the shared buffer before this one is
        // written into it.
        msField.SetLength(0);
        Com.Pritelix.Platform.Creator.Protocol.SetLEDsStateMessage.Serialize(msField, instance.SetLEDsStateMessage);
        // The nested message is serialized first so its byte length is known before the length
        // prefix goes out.
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        // GetBuffer returns the whole backing array, which can be larger than the data, so only
        // length bytes are copied.
        stream.Write(msField.GetBuffer(), 0, (int)length);
      }
      if(instance.PlayPreloadedSoundMessage != null) {
        stream.WriteByte(90);
        msField.SetLength(0);
        Com.Pritelix.Platform.Creator.Protocol.PlayPreloadedSoundMessage.Serialize(msField, instance.PlayPreloadedSoundMessage);
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        stream.Write(msField.GetBuffer(), 0, (int)length);
      }
      if(instance.GenericMessage != null) {
        stream.WriteByte(98);
        msField.SetLength(0);
        Com.Pritelix.Platform.Creator.Protocol.GenericMessage.Serialize(msField, instance.GenericMessage);
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        stream.Write(msField.GetBuffer(), 0, (int)length);
      }
      if(instance.RawOutputMessage != null) {
        stream.WriteByte(106);
        msField.SetLength(0);
        RawOutputAppToSimMessage.Serialize(msField, instance.RawOutputMessage);
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        stream.Write(msField.GetBuffer(), 0, (int)length);
      }
      if(instance.RawIOMessage != null) {
        stream.WriteByte(114);
        msField.SetLength(0);
        RawIOAppToSimMessage.Serialize(msField, instance.RawIOMessage);
        uint length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        stream.Write(msField.GetBuffer(), 0, (int)length);
      }
      pb::ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// ToArray copies just the written bytes, giving an array whose length equals the encoded size.
    /// </summary>
    public static byte[] SerializeToBytes(AppToSimMessage instance) {
      using (var ms = new MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Encodes to a byte array first to learn its size, then writes that size as a varint followed
    /// by the bytes, the layout DeserializeLengthDelimited reads back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, AppToSimMessage instance) {
      byte[] protobuf_buffer = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)protobuf_buffer.Length);
      stream.Write(protobuf_buffer, 0, protobuf_buffer.Length);
    }
  
  }
  
}
#pragma warning restore 0612, 1591
