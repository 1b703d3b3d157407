/*
 * Protocol tests write and read length-delimited protocol buffer messages: a full round trip
 * compared byte for byte, the skipping of unknown fields of each wire type, and the rejection of
 * malformed or truncated input.
 */
using System;
using System.IO;
using Com.Pritelix.Platform.Creator.Protocol;
using SilentOrbit.ProtocolBuffers;
using Xunit;

public class ProtocolTests
{
	[Fact]
	public void RfidUpdateWithTwoByteKeySurvivesOverANonSeekableStream()
	{
		var stream = new MemoryStream();
		// SerializeLengthDelimited writes a length prefix followed by the message body.
		SimToAppMessage.SerializeLengthDelimited(stream, new SimToAppMessage { Type = SimToAppMessageType.UPDATE_RFID,
			UpdateRFIDMessage = new UpdateRFIDMessage { Alias = "rfid1", Rfid = "ReaderA", Tag = "Tomato", Type = UpdateRFIDType.TAG_UPDATE_READ } });
		// the bytes the Creator sends for this read
		Assert.Equal("1F-08-08-8A-01-1A-0A-05-72-66-69-64-31-12-07-52-65-61-64-65-72-41-1A-06-54-6F-6D-61-74-6F-20-01", BitConverter.ToString(stream.ToArray()));
		// Rewinds the stream so the same bytes are read back.
		stream.Position = 0;
		SimToAppMessage read = SimToAppMessage.DeserializeLengthDelimited(new PositionStream(stream));
		Assert.Equal(SimToAppMessageType.UPDATE_RFID, read.Type);
		Assert.Equal("ReaderA", read.UpdateRFIDMessage.Rfid);
		Assert.Equal("Tomato", read.UpdateRFIDMessage.Tag);
		Assert.Equal(UpdateRFIDType.TAG_UPDATE_READ, read.UpdateRFIDMessage.Type);
	}

	[Fact]
	public void UnknownFieldsOfEveryWireTypeAreSkipped()
	{
		// field 2 varint (300), field 3 fixed64, field 4 fixed32, field 200 length-delimited, then field 1 Alias = "a"
		byte[] body = { 0x10, 0xAC, 0x02, 0x19, 1, 2, 3, 4, 5, 6, 7, 8, 0x25, 1, 2, 3, 4, 0xC2, 0x0C, 2, 9, 9, 0x0A, 1, (byte)'a' };
		var stream = new MemoryStream();
		// WriteBytes puts a length prefix in front of the body, so the body reads as one
		// length-delimited ShakeMessage.
		ProtocolParser.WriteBytes(stream, body);
		stream.Position = 0;
		Assert.Equal("a", ShakeMessage.DeserializeLengthDelimited(stream).Alias);
		// The position at the end shows that the whole frame was consumed, including the skipped
		// fields.
		Assert.Equal(stream.Length, stream.Position);
	}

	[Fact]
	public void BrokenStreamsAreRejected()
	{
		// a field id of 0
		Assert.Throws<ProtocolBufferException>(() => UpdateButtonStateMessage.DeserializeLengthDelimited(new MemoryStream(new byte[] { 2, 0x02, 0 })));
		// a length that ends inside a field
		Assert.Throws<ProtocolBufferException>(() => UpdateButtonStateMessage.DeserializeLengthDelimited(new MemoryStream(new byte[] { 2, 0x0A, 3, 0x61, 0x62, 0x63 })));
		// a frame cut short
		var full = new MemoryStream();
		PairedResponseToApp.SerializeLengthDelimited(full, new PairedResponseToApp { IsPaired = true, SimulationSessionID = "s1", ToyConfig = "{}" });
		// Keeps every byte except the last three, so the length prefix claims more than the stream
		// holds.
		byte[] cut = new byte[full.Length - 3];
		Array.Copy(full.ToArray(), cut, cut.Length);
		// ThrowsAny accepts any exception type for the cut-short frame.
		Assert.ThrowsAny<Exception>(() => PairedResponseToApp.DeserializeLengthDelimited(new MemoryStream(cut)));
	}
}
