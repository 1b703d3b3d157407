/*
 * Reads and writes a raw output message in protocol buffer wire format: an alias string, a byte
 * payload and a command string under keys 10, 18 and 26, all length-delimited. Reading expects a
 * length prefix, stops after that many bytes and skips unknown fields. Serialize writes just the
 * fields.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
// Fields: 1 ControllerAlias (string), 2 Data (bytes), 3 Command (string)
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// Raw data or a command for a raw output controller.
  /// </summary>
  [global::System.Serializable]
  public class RawOutputAppToSimMessage
  {
    public RawOutputAppToSimMessage()
    {
    }
    
    public string ControllerAlias { get; set; }
    public byte[] Data { get; set; }
    public string Command { get; set; }
    public static RawOutputAppToSimMessage DeserializeLengthDelimited(Stream stream)
    {
      RawOutputAppToSimMessage instance = new RawOutputAppToSimMessage();
      RawOutputAppToSimMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static RawOutputAppToSimMessage DeserializeLengthDelimited(Stream stream, RawOutputAppToSimMessage instance)
    {
      // The length prefix plus the current Position marks where the message ends; reading must
      // land on it exactly or the stream is rejected.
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
            instance.ControllerAlias = ProtocolParser.ReadString(stream);
          continue;
          case 18:
            // The payload is kept as raw bytes; only the two string fields go through UTF-8.
            instance.Data = ProtocolParser.ReadBytes(stream);
          continue;
          case 26:
            instance.Command = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, RawOutputAppToSimMessage instance)
    {
      // ControllerAlias is checked before any write, so a null one leaves the stream untouched.
      if (instance.ControllerAlias == null)
        throw new System.ArgumentNullException("ControllerAlias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ControllerAlias));
      if (instance.Data != null)
      {
        stream.WriteByte(18);
        // Data is written as given, with no encoding; a null payload is left out, while an empty
        // array is still written.
        ProtocolParser.WriteBytes(stream, instance.Data);
      }
      if (instance.Command != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Command));
      }
    }
  }
}
