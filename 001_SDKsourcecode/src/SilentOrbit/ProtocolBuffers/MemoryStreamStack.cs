using System;
using System.IO;

namespace SilentOrbit.ProtocolBuffers
{
	/// <summary>
	/// Memory stream stack
	/// Allows nested objects to reuse the same stream and thereby reduce memory operations
	/// </summary>
	public interface MemoryStreamStack : IDisposable
	{
		/// <summary>
		/// Each stream taken by Pop should be handed back through Push once the nested object is
		/// written.
		/// </summary>
		MemoryStream Pop();
		void Push(MemoryStream stream);
	}
}
