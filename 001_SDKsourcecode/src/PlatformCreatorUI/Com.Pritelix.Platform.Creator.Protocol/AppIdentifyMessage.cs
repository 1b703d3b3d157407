/*
 * Reads and writes the identify message in protocol buffer wire format. Each field is a key byte,
 * (field number << 3) | wire type, followed by a length-prefixed UTF-8 string. Deserialization
 * expects the whole message to be preceded by its byte length and reads fields until it reaches
 * that end. SerializeLengthDelimited builds the body in memory first so it can write that length
 * in front of it. Fields can arrive in any order, and absent ones stay null.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
// Fields: 1 ProtocolVersion (string), 2 ClientName (string), 3 ProjectId (string), 4 SdkVersion (string)
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// The first message the app sends to the simulator.
  /// </summary>
  [global::System.Serializable]
  public class AppIdentifyMessage
  {
    public AppIdentifyMessage()
    {
    }
    
    public string ProtocolVersion { get; set; }
    public string ClientName { get; set; }
    public string ProjectId { get; set; }
    public string SdkVersion { get; set; }
    public static AppIdentifyMessage DeserializeLengthDelimited(Stream stream)
    {
      AppIdentifyMessage instance = new AppIdentifyMessage();
      AppIdentifyMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AppIdentifyMessage DeserializeLengthDelimited(Stream stream, AppIdentifyMessage instance)
    {
      // The prefix counts the message bytes after itself, so adding Position gives the absolute
      // end: a prefix of 20 read up to position 5 sets limit 25. The stream must report Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position >= limit) {
          // Landing past the limit means the last field ran over the declared length.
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
          // 10 is field 1 with wire type 2, (1 << 3) | 2; keys 18, 26 and 34 follow the same rule
          // for fields 2 to 4.
          case 10:
            instance.ProtocolVersion = ProtocolParser.ReadString(stream);
          continue;
          case 18:
            instance.ClientName = ProtocolParser.ReadString(stream);
          continue;
          case 26:
            instance.ProjectId = ProtocolParser.ReadString(stream);
          continue;
          case 34:
            instance.SdkVersion = ProtocolParser.ReadString(stream);
          continue;
          default:
          {
            // Any other key is decoded in full, possibly over several bytes, and its value is
            // skipped, so unknown fields are ignored.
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
    
    public static void Serialize(Stream stream, AppIdentifyMessage instance)
    {
      // Only ProtocolVersion is required, and it is checked before any byte is written; the other
      // fields are left out when null.
      if (instance.ProtocolVersion == null)
        throw new System.ArgumentNullException("ProtocolVersion", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ProtocolVersion));
      if (instance.ClientName != null)
      {
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ClientName));
      }
      if (instance.ProjectId != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ProjectId));
      }
      if (instance.SdkVersion != null)
      {
        stream.WriteByte(34);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SdkVersion));
      }
    }
    
    public static byte[] SerializeToBytes(AppIdentifyMessage instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, AppIdentifyMessage instance)
    {
      var data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
