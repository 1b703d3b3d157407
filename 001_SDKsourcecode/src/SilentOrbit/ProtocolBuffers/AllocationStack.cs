using System.Collections.Generic;
using System.IO;

namespace SilentOrbit.ProtocolBuffers
{
	/// <summary>
	/// Keeps the streams pushed back for reuse by nested messages
	/// </summary>
	public class AllocationStack : MemoryStreamStack
	{
		private readonly Stack<MemoryStream> _streams = new Stack<MemoryStream>();

		public MemoryStream Pop()
		{
			// Returns a pooled stream, or a new empty one when the pool is empty. The lock guards
			// the single stack shared through ProtocolParser.Stack.
			lock (_streams)
				return _streams.Count > 0 ? _streams.Pop() : new MemoryStream();
		}

		public void Push(MemoryStream stream)
		{
			lock (_streams)
				_streams.Push(stream);
		}

		/// <summary>
		/// Only forgets the pooled streams; they are not disposed here.
		/// </summary>
		public void Dispose()
		{
			lock (_streams)
				_streams.Clear();
		}
	}
}
