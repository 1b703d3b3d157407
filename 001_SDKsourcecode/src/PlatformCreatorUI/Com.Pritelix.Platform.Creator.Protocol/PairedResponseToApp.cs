/*
 * Reads and writes the pairing reply in protocol buffer wire format: a bool under key 8 (field 1,
 * varint), then three optional length-delimited strings under keys 18, 26 and 34. Reading expects
 * a length prefix, consumes exactly that many bytes and skips unknown fields.
 * SerializeLengthDelimited builds the body in memory so it can write its byte length first. Fields
 * missing from the input keep their defaults: IsPaired false and the strings null.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
// Fields: 1 IsPaired (bool), 2 SimulationSessionID (string), 3 ErrorMessage (string), 4 ToyConfig (string)
namespace Com.Pritelix.Platform.Creator.Protocol
{
  /// <summary>
  /// The simulator's answer to AppIdentifyMessage; ToyConfig is the toy's controllers as JSON.
  /// </summary>
  [global::System.Serializable]
  public class PairedResponseToApp
  {
    public PairedResponseToApp()
    {
    }
    
    public bool IsPaired { get; set; }
    public string SimulationSessionID { get; set; }
    public string ErrorMessage { get; set; }
    public string ToyConfig { get; set; }
    public static PairedResponseToApp DeserializeLengthDelimited(Stream stream)
    {
      PairedResponseToApp instance = new PairedResponseToApp();
      PairedResponseToApp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PairedResponseToApp DeserializeLengthDelimited(Stream stream, PairedResponseToApp instance)
    {
      // The limit is the absolute stream position where the message ends: a prefix of 40 read when
      // Position reaches 3 gives 43.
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
          // 8 is (1 << 3) | 0, field 1 as a varint, which ReadBool turns into the flag.
          case 8:
            instance.IsPaired = ProtocolParser.ReadBool(stream);
          continue;
          case 18:
            instance.SimulationSessionID = ProtocolParser.ReadString(stream);
          continue;
          case 26:
            instance.ErrorMessage = ProtocolParser.ReadString(stream);
          continue;
          case 34:
            instance.ToyConfig = ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(Stream stream, PairedResponseToApp instance)
    {
      // Nothing is required here: the flag is always written, false included, and each string is
      // written only when it isn't null.
      stream.WriteByte(8);
      ProtocolParser.WriteBool(stream, instance.IsPaired);
      if (instance.SimulationSessionID != null)
      {
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SimulationSessionID));
      }
      if (instance.ErrorMessage != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ErrorMessage));
      }
      if (instance.ToyConfig != null)
      {
        stream.WriteByte(34);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ToyConfig));
      }
    }
    
    /// <summary>
    /// Serializing to memory first gives the byte count that the length prefix needs.
    /// </summary>
    public static byte[] SerializeToBytes(PairedResponseToApp instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, PairedResponseToApp instance)
    {
      var data = SerializeToBytes(instance);
      // The prefix is the body's byte count only, matching what DeserializeLengthDelimited adds to
      // Position.
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
