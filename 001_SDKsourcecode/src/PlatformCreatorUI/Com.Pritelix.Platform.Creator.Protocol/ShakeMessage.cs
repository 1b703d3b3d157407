/*
 * Reads and writes the shake message, whose only field is the accelerometer alias, in protocol
 * buffer wire format under key 10 (field 1, length-delimited). Reading takes a length prefix first
 * and loops over keys until it has read that many bytes, ignoring unknown fields.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
// Fields: 1 Alias (string)
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// A shake of an accelerometer.
  /// </summary>
  [global::System.Serializable]
  public class ShakeMessage
  {
    public ShakeMessage()
    {
    }
    
    public string Alias { get; set; }
    public static ShakeMessage DeserializeLengthDelimited(Stream stream)
    {
      ShakeMessage instance = new ShakeMessage();
      ShakeMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ShakeMessage DeserializeLengthDelimited(Stream stream, ShakeMessage instance)
    {
      // The prefix plus Position gives the absolute end of the message; a read that passes it
      // throws instead of stopping.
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
          default:
          {
            // A key byte other than 10 is decoded in full and its field is skipped.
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
    
    public static void Serialize(Stream stream, ShakeMessage instance)
    {
      // The alias is required: a null one throws and nothing is written.
      if (instance.Alias == null)
        throw new System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
    }
  }
}
