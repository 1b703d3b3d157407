/*
 * Exception for toy errors, such as an unknown controller type.
 */
using System;

namespace Pritelix.Platform.Toy
{
	public class ToyException : Exception
	{
		public ToyException()
		{
		}

		public ToyException(String message): base(message)
		{
			
		}
	}
}
