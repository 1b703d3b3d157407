/*
 * Reads and writes the hotspot update in protocol buffer wire format. Alias, hotspot and tag are
 * length-delimited strings under keys 10, 18 and 26, and the update type is a varint under key 32
 * (field 4, wire type 0). Reading expects a length prefix, stops after that many bytes and skips
 * unknown fields. The reader accepts any subset of fields, but Serialize demands every string.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
// Fields: 1 Alias (string), 2 Hotspot (string), 3 Tag (string), 4 Type (UpdateHotspotType)
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// A tag attached to or detached from a hotspot.
  /// </summary>
  [global::System.Serializable]
  public class UpdateHotspotMessage
  {
    public UpdateHotspotMessage()
    {
    }
    
    public string Alias { get; set; }
    public string Hotspot { get; set; }
    public string Tag { get; set; }
    public UpdateHotspotType Type { get; set; }
    public static UpdateHotspotMessage DeserializeLengthDelimited(Stream stream)
    {
      UpdateHotspotMessage instance = new UpdateHotspotMessage();
      UpdateHotspotMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static UpdateHotspotMessage DeserializeLengthDelimited(Stream stream, UpdateHotspotMessage instance)
    {
      // The limit is absolute: the prefix plus the position just after the prefix.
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
          case 18:
            instance.Hotspot = ProtocolParser.ReadString(stream);
          continue;
          case 26:
            instance.Tag = ProtocolParser.ReadString(stream);
          continue;
          case 32:
            // The varint is cast straight to the enum with no range check, so an unknown number is
            // kept as an unnamed enum value.
            instance.Type = (UpdateHotspotType)ProtocolParser.ReadUInt64(stream);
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
    
    public static void Serialize(Stream stream, UpdateHotspotMessage instance)
    {
      if (instance.Alias == null)
        throw new System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
      // Each check comes after the earlier fields are already written, so a null Hotspot or Tag
      // throws with Alias, or Alias and Hotspot, already in the stream.
      if (instance.Hotspot == null)
        throw new System.ArgumentNullException("Hotspot", "Required by proto specification.");
      stream.WriteByte(18);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Hotspot));
      if (instance.Tag == null)
        throw new System.ArgumentNullException("Tag", "Required by proto specification.");
      stream.WriteByte(26);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Tag));
      // Type is always written, its zero value included.
      stream.WriteByte(32);
      ProtocolParser.WriteUInt64(stream,(ulong)instance.Type);
    }
  }
}
