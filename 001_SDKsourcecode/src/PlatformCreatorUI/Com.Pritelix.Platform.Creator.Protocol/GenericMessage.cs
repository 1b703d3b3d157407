/*
 * Reads and writes the generic controller message in protocol buffer wire format, with three
 * string fields under keys 10, 18 and 26 (fields 1 to 3, each length-delimited). Reading expects a
 * length prefix before the fields and stops after that many bytes. Serialize writes only the key
 * and value pairs, with no prefix of its own. Unknown fields read from the stream are skipped.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
// Fields: 1 ControllerAlias (string), 2 ControllerType (string), 3 Data (string)
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// Data for a controller that has no message of its own (motor, dot matrix, LCD screen).
  /// </summary>
  [global::System.Serializable]
  public class GenericMessage
  {
    public GenericMessage()
    {
    }
    
    public string ControllerAlias { get; set; }
    public string ControllerType { get; set; }
    public string Data { get; set; }
    public static GenericMessage DeserializeLengthDelimited(Stream stream)
    {
      GenericMessage instance = new GenericMessage();
      GenericMessage.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static GenericMessage DeserializeLengthDelimited(Stream stream, GenericMessage instance)
    {
      // The prefix plus the current position gives the absolute end of this message; reaching it
      // exactly ends the loop, and passing it throws.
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
            instance.ControllerType = ProtocolParser.ReadString(stream);
          continue;
          case 26:
            instance.Data = ProtocolParser.ReadString(stream);
          continue;
          default:
          {
            // Keys other than the three known bytes are decoded in full and their values skipped;
            // a field number of 0 can only come from corrupt data.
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
    
    public static void Serialize(Stream stream, GenericMessage instance)
    {
      // ControllerAlias is required and written first, so a null one throws before any byte is
      // written; ControllerType and Data are omitted when null.
      if (instance.ControllerAlias == null)
        throw new System.ArgumentNullException("ControllerAlias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ControllerAlias));
      if (instance.ControllerType != null)
      {
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ControllerType));
      }
      if (instance.Data != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Data));
      }
    }
  }
}
