/*
 * Decodes a PairedResponseToSim from protocol buffer bytes: the pairing flag, the session ID and
 * an optional error message. The convenience overloads either create a new instance or wrap a byte
 * array in a MemoryStream. They then hand off to one of three loops that differ only in where
 * reading stops: at end of stream, after a varint length prefix, or after a length the caller
 * gives. Each loop matches single-byte field keys and skips unknown fields. Fields missing from
 * the input keep whatever value the instance already held.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Pritelix.Platform.Creator.Protocol {
  public partial class PairedResponseToSim  {
    public static PairedResponseToSim Deserialize(Stream stream)
    {
      PairedResponseToSim instance = new PairedResponseToSim();
      Deserialize(stream, instance);
      return instance;
    }

    public static PairedResponseToSim DeserializeLengthDelimited(Stream stream)
    {
      PairedResponseToSim instance = new PairedResponseToSim();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PairedResponseToSim DeserializeLength(Stream stream, int length)
    {
      PairedResponseToSim instance = new PairedResponseToSim();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PairedResponseToSim Deserialize(byte[] buffer)
    {
      PairedResponseToSim instance = new PairedResponseToSim();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PairedResponseToSim Deserialize(byte[] buffer, PairedResponseToSim instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PairedResponseToSim Deserialize(Stream stream, PairedResponseToSim instance)
    {
      while (true)
      {
        // A key byte is the field number shifted left three bits plus the wire type: 8 is field 1
        // as a varint, while 18 and 26 are fields 2 and 3 as length-delimited data.
        int keyByte = stream.ReadByte();
        // This form has no length bound, so end of stream is the normal end of the message.
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // Each field is assigned rather than merged, so if a field appears twice the last
            // occurrence wins.
            instance.IsPaired = ProtocolParser.ReadBool(stream);
            continue;
          case 18:
            instance.SimulationSessionID = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.ErrorMessage = ProtocolParser.ReadString(stream);
            continue;
          default:
            // Any other byte may be the first byte of a multi-byte key; ReadKey decodes the rest
            // so the field can be skipped according to its wire type.
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            // Field number 0 is never valid in protobuf, so it signals misaligned or corrupt data.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    public static PairedResponseToSim DeserializeLengthDelimited(Stream stream, PairedResponseToSim instance)
    {
      // The varint prefix gives the body length counted from just after the prefix; e.g. a prefix
      // of 5 that ends at position 1 gives a limit of 6. This needs a stream that reports
      // Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          // Inside a bound, running out of data means the message was cut short, so it is an error
          // rather than a stop.
          if (keyByte == -1)
            throw new EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              instance.IsPaired = ProtocolParser.ReadBool(stream);
              continue;
            case 18:
              instance.SimulationSessionID = ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.ErrorMessage = ProtocolParser.ReadString(stream);
              continue;
            default:
              Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
              if (key.Field == 0)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        else
          break;
      }
      // A field whose data runs across the bound leaves Position past the limit, and that is
      // rejected here.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static PairedResponseToSim DeserializeLength(Stream stream, int length, PairedResponseToSim instance)
    {
      // Works like the length-delimited form, but the body length comes from the caller instead of
      // a prefix.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              instance.IsPaired = ProtocolParser.ReadBool(stream);
              continue;
            case 18:
              instance.SimulationSessionID = ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.ErrorMessage = ProtocolParser.ReadString(stream);
              continue;
            default:
              Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
              if (key.Field == 0)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        else
          break;
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
  }
}
