/*
 * Immutable event payload carrying one integer piezo reading.
 */
using System;

namespace Pritelix.Platform.Toy {
	public class PiezoEventArgs : EventArgs {

		private readonly int _value;



		public PiezoEventArgs(int value) {
			_value = value;
		}



		public int Value {
			get { return _value; }
		}
	}
}
