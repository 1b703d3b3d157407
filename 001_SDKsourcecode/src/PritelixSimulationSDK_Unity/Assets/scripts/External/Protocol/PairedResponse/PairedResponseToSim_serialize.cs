/*
 * Encodes a PairedResponseToSim as protocol buffer bytes: IsPaired and SimulationSessionID are
 * always written, and ErrorMessage only when it is not null, with strings written as
 * length-prefixed UTF-8 bytes.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Com.Pritelix.Platform.Creator.Protocol {
  public partial class PairedResponseToSim  {
    public static void Serialize(Stream stream, PairedResponseToSim instance)
    {
      var msField = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteBool(stream, instance.IsPaired);
      // This check runs after IsPaired has already been written, so a throw leaves a partial
      // message on the stream.
      if (instance.SimulationSessionID == null)
        throw new ArgumentNullException("SimulationSessionID", "Required by proto specification.");
      stream.WriteByte(18);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SimulationSessionID));
      if (instance.ErrorMessage != null)
      {
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ErrorMessage));
      }
      ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(PairedResponseToSim instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, PairedResponseToSim instance)
    {
      // The message is serialized to a buffer first so its length can be written as a varint
      // prefix ahead of the body, which DeserializeLengthDelimited reads back.
      byte[] instanceAsBytes = PairedResponseToSim.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) instanceAsBytes.Length);
      stream.Write(instanceAsBytes, 0, instanceAsBytes.Length);
    }
  }
}
