/*
 * Reads and writes one LED's alias and brightness in protocol buffer wire format. The alias is a
 * length-delimited string under key 10. The brightness is a 64-bit double under key 17 (field 2,
 * wire type 1), read and written as eight little-endian bytes through BinaryReader and
 * BinaryWriter. Reading expects a length prefix and stops after that many bytes.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
// Fields: 1 Alias (string), 2 Brightness (double)
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// The brightness of one LED of a SetLEDsStateMessage.
  /// </summary>
  [global::System.Serializable]
  public class LEDState
  {
    public LEDState()
    {
    }
    
    public string Alias { get; set; }
    public double Brightness { get; set; }
    public static LEDState DeserializeLengthDelimited(Stream stream)
    {
      LEDState instance = new LEDState();
      LEDState.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static LEDState DeserializeLengthDelimited(Stream stream, LEDState instance)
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
          case 17:
            // If the brightness field is missing, the value stays at 0.0.
            instance.Brightness = new BinaryReader(stream).ReadDouble();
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
    
    public static void Serialize(Stream stream, LEDState instance)
    {
      // Alias is required, so a null one throws before anything is written.
      if (instance.Alias == null)
        throw new System.ArgumentNullException("Alias", "Required by proto specification.");
      stream.WriteByte(10);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Alias));
      // Brightness is always written, even at 0.0, since a double has no null to leave out.
      stream.WriteByte(17);
      new BinaryWriter(stream).Write(instance.Brightness);
    }
  }
}
