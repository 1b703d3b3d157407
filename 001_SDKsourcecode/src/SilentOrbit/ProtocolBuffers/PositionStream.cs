/*
 * Wraps a readable stream and reports the number of bytes read through it as Position. This lets
 * DeserializeLengthDelimited compute and check its end limit on a stream that cannot seek.
 * Seeking, writing and setting Position all throw.
 */
using System;
using System.IO;

namespace SilentOrbit.ProtocolBuffers
{
	/// <summary>
	/// Wraps a stream that cannot seek (a NetworkStream) and counts the bytes read as its Position
	/// </summary>
	public class PositionStream : Stream
	{
		private readonly Stream _stream;

		public int BytesRead { get; private set; }

		public PositionStream(Stream baseStream)
		{
			_stream = baseStream;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			int read = _stream.Read(buffer, offset, count);
			// Adds what the base stream actually returned, which may be fewer than count, and 0 at
			// the end of the stream.
			BytesRead += read;
			return read;
		}

		public override int ReadByte()
		{
			int b = _stream.ReadByte();
			// -1 marks the end of the stream and is not counted as a byte.
			if (b >= 0)
				BytesRead += 1;
			return b;
		}

		public override void Flush() { _stream.Flush(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { return _stream.Length; } }
		public override long Position
		{
			get { return BytesRead; }
			set { throw new NotSupportedException(); }
		}
	}
}
