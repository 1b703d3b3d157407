/*
 * Converts SimToAppMessage to and from protocol buffer wire data. The message holds a varint Type
 * in field 1 and up to eleven optional nested messages, each written length-delimited in fields 10
 * and 12 to 21. The static Deserialize variants create or reuse an instance and route to one of
 * three field loops, which differ only in where reading stops: at end of stream, at a length
 * prefix read from the stream, or at a length the caller supplies. Serialize writes each present
 * field in ascending field order, using a scratch stream popped from ProtocolParser.Stack to
 * measure each nested message before its length prefix is written. SerializeToBytes and
 * SerializeLengthDelimited build on Serialize, and output from SerializeLengthDelimited can be
 * read back by DeserializeLengthDelimited.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Pritelix.Platform.Creator.Protocol
{
    [System.Serializable]
    public class SimToAppMessage
    {
        /// <summary>
        /// Leaves Type at its default value and every nested message null. A nested message stays
        /// null until a reader meets its field or a caller assigns it.
        /// </summary>
        public SimToAppMessage() { }
        /// <summary>
        /// Carried as field 1, a varint. Serialize always writes it, even when it holds the enum's
        /// default value.
        /// </summary>
        public SimToAppMessageType Type { get; set; }
        /// <summary>
        /// Field 10. Serialize writes it only when not null. On read it is created on first sight,
        /// and any later occurrence of the field is merged into the existing object.
        /// </summary>
        public UpdateButtonStateMessage UpdateButtonStateMessage { get; set; }
        /// <summary>
        /// Field 12, handled the same way as field 10.
        /// </summary>
        public UpdatePiezoMessage UpdatePiezoMessage { get; set; }
        public ChangeDiscreteTiltMessage ChangeDiscreteTiltMessage { get; set; }
        public UpdateContinuousTiltMessage UpdateContinuousTiltMessage { get; set; }
        public ShakeMessage ShakeMessage { get; set; }
        /// <summary>
        /// Field 16 and up need a two-byte key on the wire, so these six properties are matched on
        /// the key's decoded field number rather than on a raw key byte.
        /// </summary>
        public UpdateHotspotMessage UpdateHotspotMessage { get; set; }
        public UpdateRFIDMessage UpdateRFIDMessage { get; set; }
        public UpdatePotentiometerMessage UpdatePotentiometerMessage { get; set; }
        public ColorRecognizedMessage ColorRecognizedMessage { get; set; }
        public UpdateRawInputMessage UpdateRawInputMessage { get; set; }
        public UpdateRawIOMessage UpdateRawIOMessage { get; set; }

        /// <summary>
        /// Reads until the stream reports end of data. The whole remaining stream is therefore
        /// taken as one message, with no length prefix.
        /// </summary>
        public static SimToAppMessage Deserialize(Stream stream)
        {
            var instance = new SimToAppMessage();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body. Use this to read back output from
        /// SerializeLengthDelimited.
        /// </summary>
        public static SimToAppMessage DeserializeLengthDelimited(Stream stream)
        {
            var instance = new SimToAppMessage();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The byte count comes from the caller instead of the stream, so no prefix is consumed.
        /// </summary>
        public static SimToAppMessage DeserializeLength(Stream stream, int length)
        {
            var instance = new SimToAppMessage();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the array in a MemoryStream and reads to its end. The stream is disposed once
        /// parsing finishes.
        /// </summary>
        public static SimToAppMessage Deserialize(byte[] buffer)
        {
            var instance = new SimToAppMessage();
            using (var ms = new MemoryStream(buffer))
              Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges the buffer into an existing instance instead of a new one. Fields absent from the
        /// buffer keep their current values on the instance.
        /// </summary>
        public static SimToAppMessage Deserialize(byte[] buffer, SimToAppMessage instance)
        {
            using (var ms = new MemoryStream(buffer))
                                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges fields into instance until ReadByte returns -1. Nothing is cleared first, so a
        /// scalar field takes the last value read and nested messages are merged into any object
        /// already present.
        /// </summary>
        public static SimToAppMessage Deserialize(Stream stream, SimToAppMessage instance)
        {
            while (true)
            {
                // Most keys used here fit in one varint byte, so that byte is switched on
                // directly. ReadKey later decodes any remaining key bytes.
                int key = stream.ReadByte();
                if (key == -1)
                    break;
                switch (key)
                {
                    // 8 is (1 << 3) | 0, meaning field 1 with varint wire type. The cast to the
                    // enum keeps numeric values even when they name no enum member.
                    case 8:
                        instance.Type = (SimToAppMessageType)ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 82 is (10 << 3) | 2, meaning field 10, length-delimited. Merging into an
                    // existing object keeps data from an earlier occurrence of the same field.
                    case 82:
                        if (instance.UpdateButtonStateMessage == null)
                            instance.UpdateButtonStateMessage = UpdateButtonStateMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdateButtonStateMessage.DeserializeLengthDelimited(stream, instance.UpdateButtonStateMessage);
                        continue;
                    // 98 is (12 << 3) | 2, meaning field 12, length-delimited.
                    case 98:
                        if (instance.UpdatePiezoMessage == null)
                            instance.UpdatePiezoMessage = UpdatePiezoMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdatePiezoMessage.DeserializeLengthDelimited(stream, instance.UpdatePiezoMessage);
                        continue;
                    // 106 is (13 << 3) | 2, meaning field 13.
                    case 106:
                        if (instance.ChangeDiscreteTiltMessage == null)
                            instance.ChangeDiscreteTiltMessage = ChangeDiscreteTiltMessage.DeserializeLengthDelimited(stream);
                        else
                            ChangeDiscreteTiltMessage.DeserializeLengthDelimited(stream, instance.ChangeDiscreteTiltMessage);
                        continue;
                    // 114 is (14 << 3) | 2, meaning field 14.
                    case 114:
                        if (instance.UpdateContinuousTiltMessage == null)
                            instance.UpdateContinuousTiltMessage = UpdateContinuousTiltMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdateContinuousTiltMessage.DeserializeLengthDelimited(stream, instance.UpdateContinuousTiltMessage);
                        continue;
                    // 122 is (15 << 3) | 2, meaning field 15. This is the largest field number
                    // whose key fits in one byte, since (15 << 3) | 7 is 127.
                    case 122:
                        if (instance.ShakeMessage == null)
                            instance.ShakeMessage = ShakeMessage.DeserializeLengthDelimited(stream);
                        else
                            ShakeMessage.DeserializeLengthDelimited(stream, instance.ShakeMessage);
                        continue;

                    // Reached for multi-byte keys and for single-byte keys not matched above. For
                    // example, key byte 10 is field 1 with wire type 2, which lands in the inner
                    // default case and is skipped there.
                    default:
                        // Passes the byte already read, so ReadKey can finish decoding the varint
                        // from the stream. For the pair 130, 1 this gives 2 + 1 × 128 = 130, which
                        // is field 16 with wire type 2.
                        Key key2 = ProtocolParser.ReadKey((byte)key, stream);
                        switch (key2.Field)
                        {
                            // A key byte of 0 decodes to field 0. No field uses that number, so
                            // the stream is treated as corrupt and reading stops with an
                            // exception.
                            case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            // Field 16 is accepted only with length-delimited wire type, because
                            // its value is a nested message.
                            case 16:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                // Same create-or-merge rule as the one-byte fields above.
                                if (instance.UpdateHotspotMessage == null)
                                    instance.UpdateHotspotMessage = UpdateHotspotMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateHotspotMessage.DeserializeLengthDelimited(stream, instance.UpdateHotspotMessage);
                                continue;
                            // Field 17, key bytes 138, 1.
                            case 17:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRFIDMessage == null)
                                    instance.UpdateRFIDMessage = UpdateRFIDMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRFIDMessage.DeserializeLengthDelimited(stream, instance.UpdateRFIDMessage);
                                continue;
                            // Field 18, key bytes 146, 1.
                            case 18:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdatePotentiometerMessage == null)
                                    instance.UpdatePotentiometerMessage = UpdatePotentiometerMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdatePotentiometerMessage.DeserializeLengthDelimited(stream, instance.UpdatePotentiometerMessage);
                                continue;
                            // Field 19, key bytes 154, 1.
                            case 19:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.ColorRecognizedMessage == null)
                                    instance.ColorRecognizedMessage = ColorRecognizedMessage.DeserializeLengthDelimited(stream);
                                else
                                    ColorRecognizedMessage.DeserializeLengthDelimited(stream, instance.ColorRecognizedMessage);
                                continue;
                            // Field 20, key bytes 162, 1.
                            case 20:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRawInputMessage == null)
                                    instance.UpdateRawInputMessage = UpdateRawInputMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRawInputMessage.DeserializeLengthDelimited(stream, instance.UpdateRawInputMessage);
                                continue;
                            // Field 21, key bytes 170, 1.
                            case 21:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRawIOMessage == null)
                                    instance.UpdateRawIOMessage = UpdateRawIOMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRawIOMessage.DeserializeLengthDelimited(stream, instance.UpdateRawIOMessage);
                                continue;
                            // Any field number this class does not know is passed to SkipKey,
                            // which reads past its value based on the wire type in key2. The loop
                            // then reads the next key.
                            default:
                                ProtocolParser.SkipKey(stream, key2);
                                break;
                        }
                        break;
                }
            }
            // Returns the same object that was passed in, now updated with the fields read.
            return instance;
        }

        /// <summary>
        /// Same field handling as the stream-to-end reader, but bounded by a byte count read first
        /// as a varint. It relies on stream.Position, so the stream must report its position.
        /// </summary>
        public static SimToAppMessage DeserializeLengthDelimited(Stream stream, SimToAppMessage instance)
        {
            // The prefix is read before the limit is computed. Example: a prefix of 5 read from
            // position 0 takes one byte, so the body runs from position 1 to the limit of 6.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                // Running out of data before the limit means the prefix promised more bytes than
                // exist, so this throws instead of returning a partial message.
                if(key == -1)
                    throw new EndOfStreamException();
                switch (key)
                {
                    // Same key layout as in the stream-to-end reader: field 1 as a varint.
                    case 8:
                        instance.Type = (SimToAppMessageType)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 82:
                        if (instance.UpdateButtonStateMessage == null)
                            instance.UpdateButtonStateMessage = UpdateButtonStateMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdateButtonStateMessage.DeserializeLengthDelimited(stream, instance.UpdateButtonStateMessage);
                        continue;
                    case 98:
                        if (instance.UpdatePiezoMessage == null)
                            instance.UpdatePiezoMessage = UpdatePiezoMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdatePiezoMessage.DeserializeLengthDelimited(stream, instance.UpdatePiezoMessage);
                        continue;
                    case 106:
                        if (instance.ChangeDiscreteTiltMessage == null)
                            instance.ChangeDiscreteTiltMessage = ChangeDiscreteTiltMessage.DeserializeLengthDelimited(stream);
                        else
                            ChangeDiscreteTiltMessage.DeserializeLengthDelimited(stream, instance.ChangeDiscreteTiltMessage);
                        continue;
                    case 114:
                        if (instance.UpdateContinuousTiltMessage == null)
                            instance.UpdateContinuousTiltMessage = UpdateContinuousTiltMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdateContinuousTiltMessage.DeserializeLengthDelimited(stream, instance.UpdateContinuousTiltMessage);
                        continue;
                    case 122:
                        if (instance.ShakeMessage == null)
                            instance.ShakeMessage = ShakeMessage.DeserializeLengthDelimited(stream);
                        else
                            ShakeMessage.DeserializeLengthDelimited(stream, instance.ShakeMessage);
                        continue;

                    // Multi-byte and unrecognised keys, handled as in the stream-to-end reader.
                    default:
                        Key key2 = ProtocolParser.ReadKey((byte)key, stream);
                        switch (key2.Field)
                        {
                            // Field 0 is never valid, so the stream is treated as corrupt.
                            case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            case 16:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateHotspotMessage == null)
                                    instance.UpdateHotspotMessage = UpdateHotspotMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateHotspotMessage.DeserializeLengthDelimited(stream, instance.UpdateHotspotMessage);
                                continue;
                            case 17:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRFIDMessage == null)
                                    instance.UpdateRFIDMessage = UpdateRFIDMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRFIDMessage.DeserializeLengthDelimited(stream, instance.UpdateRFIDMessage);
                                continue;
                            case 18:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdatePotentiometerMessage == null)
                                    instance.UpdatePotentiometerMessage = UpdatePotentiometerMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdatePotentiometerMessage.DeserializeLengthDelimited(stream, instance.UpdatePotentiometerMessage);
                                continue;
                            case 19:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.ColorRecognizedMessage == null)
                                    instance.ColorRecognizedMessage = ColorRecognizedMessage.DeserializeLengthDelimited(stream);
                                else
                                    ColorRecognizedMessage.DeserializeLengthDelimited(stream, instance.ColorRecognizedMessage);
                                continue;
                            case 20:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRawInputMessage == null)
                                    instance.UpdateRawInputMessage = UpdateRawInputMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRawInputMessage.DeserializeLengthDelimited(stream, instance.UpdateRawInputMessage);
                                continue;
                            case 21:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRawIOMessage == null)
                                    instance.UpdateRawIOMessage = UpdateRawIOMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRawIOMessage.DeserializeLengthDelimited(stream, instance.UpdateRawIOMessage);
                                continue;
                            // Unknown fields are skipped so that the remaining bytes within the
                            // limit can still be parsed.
                            default:
                                ProtocolParser.SkipKey(stream, key2);
                                break;
                        }
                        break;
                }
            }
            
            // A nested read or a skip can run beyond the limit. Landing anywhere but exactly on it
            // means the length prefix and the body disagree, so this throws.
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

		
		/// <summary>
		/// Same loop as DeserializeLengthDelimited, but the caller supplies length. Nothing is read
		/// before the body starts.
		/// </summary>
		public static SimToAppMessage DeserializeLength(Stream stream, int length, SimToAppMessage instance)
		{
			// The limit counts from the current position. For example, a length of 12 at position
			// 40 stops reading at 52.
			long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int key = stream.ReadByte();
                // Data ending short of the limit is treated as an error, not as the end of the
                // message.
                if(key == -1)
                    throw new EndOfStreamException();
                switch (key)
                {
                    // Field 1 as a varint, as in the other two readers.
                    case 8:
                        instance.Type = (SimToAppMessageType)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 82:
                        if (instance.UpdateButtonStateMessage == null)
                            instance.UpdateButtonStateMessage = UpdateButtonStateMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdateButtonStateMessage.DeserializeLengthDelimited(stream, instance.UpdateButtonStateMessage);
                        continue;
                    case 98:
                        if (instance.UpdatePiezoMessage == null)
                            instance.UpdatePiezoMessage = UpdatePiezoMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdatePiezoMessage.DeserializeLengthDelimited(stream, instance.UpdatePiezoMessage);
                        continue;
                    case 106:
                        if (instance.ChangeDiscreteTiltMessage == null)
                            instance.ChangeDiscreteTiltMessage = ChangeDiscreteTiltMessage.DeserializeLengthDelimited(stream);
                        else
                            ChangeDiscreteTiltMessage.DeserializeLengthDelimited(stream, instance.ChangeDiscreteTiltMessage);
                        continue;
                    case 114:
                        if (instance.UpdateContinuousTiltMessage == null)
                            instance.UpdateContinuousTiltMessage = UpdateContinuousTiltMessage.DeserializeLengthDelimited(stream);
                        else
                            UpdateContinuousTiltMessage.DeserializeLengthDelimited(stream, instance.UpdateContinuousTiltMessage);
                        continue;
                    case 122:
                        if (instance.ShakeMessage == null)
                            instance.ShakeMessage = ShakeMessage.DeserializeLengthDelimited(stream);
                        else
                            ShakeMessage.DeserializeLengthDelimited(stream, instance.ShakeMessage);
                        continue;

                    default:
                        Key key2 = ProtocolParser.ReadKey((byte)key, stream);
                        switch (key2.Field)
                        {
                            // Field 0 is rejected here as well.
                            case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            case 16:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateHotspotMessage == null)
                                    instance.UpdateHotspotMessage = UpdateHotspotMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateHotspotMessage.DeserializeLengthDelimited(stream, instance.UpdateHotspotMessage);
                                continue;
                            case 17:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRFIDMessage == null)
                                    instance.UpdateRFIDMessage = UpdateRFIDMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRFIDMessage.DeserializeLengthDelimited(stream, instance.UpdateRFIDMessage);
                                continue;
                            case 18:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdatePotentiometerMessage == null)
                                    instance.UpdatePotentiometerMessage = UpdatePotentiometerMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdatePotentiometerMessage.DeserializeLengthDelimited(stream, instance.UpdatePotentiometerMessage);
                                continue;
                            case 19:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.ColorRecognizedMessage == null)
                                    instance.ColorRecognizedMessage = ColorRecognizedMessage.DeserializeLengthDelimited(stream);
                                else
                                    ColorRecognizedMessage.DeserializeLengthDelimited(stream, instance.ColorRecognizedMessage);
                                continue;
                            case 20:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRawInputMessage == null)
                                    instance.UpdateRawInputMessage = UpdateRawInputMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRawInputMessage.DeserializeLengthDelimited(stream, instance.UpdateRawInputMessage);
                                continue;
                            case 21:
                                if(key2.WireType != Wire.LengthDelimited)
                                    break;
                                if (instance.UpdateRawIOMessage == null)
                                    instance.UpdateRawIOMessage = UpdateRawIOMessage.DeserializeLengthDelimited(stream);
                                else
                                    UpdateRawIOMessage.DeserializeLengthDelimited(stream, instance.UpdateRawIOMessage);
                                continue;
                            // Unknown fields are skipped, which keeps the loop in step with the
                            // byte limit.
                            default:
                                ProtocolParser.SkipKey(stream, key2);
                                break;
                        }
                        break;
                }
            }
            
            // Same exact-end check as DeserializeLengthDelimited, applied to the caller's length.
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
		    return instance;
		}
		

        /// <summary>
        /// Writes fields in ascending number order: 1, 10, then 12 to 21. Null nested messages are
        /// left out entirely, so a reader will see them as absent and leave them null.
        /// </summary>
        public static void Serialize(Stream stream, SimToAppMessage instance)
        {
            // Takes a scratch MemoryStream from the shared ProtocolParser.Stack. It is held for
            // the whole method and reused for every nested field.
            var msField = ProtocolParser.Stack.Pop();
            // Key 8 is field 1 with varint wire type. Type is written unconditionally.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
            // A nested message's length must precede its bytes, so the message is first written to
            // the scratch stream to learn its size.
            if (instance.UpdateButtonStateMessage != null)
            {
                stream.WriteByte(82);
                // Clears what the previous field left in the scratch stream. Without this, one
                // message's bytes would be counted in the next message's length.
                msField.SetLength(0);
                UpdateButtonStateMessage.Serialize(msField, instance.UpdateButtonStateMessage);
                // The measured size becomes the varint length prefix.
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                // GetBuffer returns the stream's backing array, which can be longer than the data
                // written. Only the first length bytes are copied.
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.UpdatePiezoMessage != null)
            {
                // Key 98 is field 12, length-delimited.
                stream.WriteByte(98);
                msField.SetLength(0);
                UpdatePiezoMessage.Serialize(msField, instance.UpdatePiezoMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.ChangeDiscreteTiltMessage != null)
            {
                // Key 106 is field 13.
                stream.WriteByte(106);
                msField.SetLength(0);
                ChangeDiscreteTiltMessage.Serialize(msField, instance.ChangeDiscreteTiltMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.UpdateContinuousTiltMessage != null)
            {
                // Key 114 is field 14.
                stream.WriteByte(114);
                msField.SetLength(0);
                UpdateContinuousTiltMessage.Serialize(msField, instance.UpdateContinuousTiltMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.ShakeMessage != null)
            {
                // Key 122 is field 15, the last field with a one-byte key.
                stream.WriteByte(122);
                msField.SetLength(0);
                ShakeMessage.Serialize(msField, instance.ShakeMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.UpdateHotspotMessage != null)
            {
                // Field 16 needs a two-byte varint key, so the bytes are 130 then 1. That decodes
                // to 2 + 128 = 130, which is (16 << 3) | 2.
                stream.WriteByte(130);
                stream.WriteByte(1);
                msField.SetLength(0);
                UpdateHotspotMessage.Serialize(msField, instance.UpdateHotspotMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.UpdateRFIDMessage != null)
            {
                // Two-byte key 138, 1, which is (17 << 3) | 2 = 138, field 17.
                stream.WriteByte(138);
                stream.WriteByte(1);
                msField.SetLength(0);
                UpdateRFIDMessage.Serialize(msField, instance.UpdateRFIDMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.UpdatePotentiometerMessage != null)
            {
                // Two-byte key 146, 1, for field 18.
                stream.WriteByte(146);
                stream.WriteByte(1);
                msField.SetLength(0);
                UpdatePotentiometerMessage.Serialize(msField, instance.UpdatePotentiometerMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.ColorRecognizedMessage != null)
            {
                // Two-byte key 154, 1, for field 19.
                stream.WriteByte(154);
                stream.WriteByte(1);
                msField.SetLength(0);
                ColorRecognizedMessage.Serialize(msField, instance.ColorRecognizedMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.UpdateRawInputMessage != null)
            {
                // Two-byte key 162, 1, for field 20.
                stream.WriteByte(162);
                stream.WriteByte(1);
                msField.SetLength(0);
                UpdateRawInputMessage.Serialize(msField, instance.UpdateRawInputMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            if (instance.UpdateRawIOMessage != null)
            {
                // Two-byte key 170, 1, for field 21.
                stream.WriteByte(170);
                stream.WriteByte(1);
                msField.SetLength(0);
                UpdateRawIOMessage.Serialize(msField, instance.UpdateRawIOMessage);
                uint length = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msField.GetBuffer(), 0, (int)length);
            }
            // Returns the scratch stream to the shared stack so later Serialize calls can reuse
            // it.
            ProtocolParser.Stack.Push(msField);
        }
        
        
        /// <summary>
        /// ToArray copies only the bytes written, so the returned array is exactly the length of
        /// the serialized message.
        /// </summary>
        public static byte[] SerializeToBytes(SimToAppMessage instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The message is serialized to a byte array first, because its total size must be known
        /// before the varint prefix is written.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, SimToAppMessage instance)
        {
            var buffer = SerializeToBytes(instance);
            // This prefix is what DeserializeLengthDelimited reads to set its limit.
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

    }

}
