/*
 * Event data for a successful toy connection, carrying the newly connected toy.
 */
using System;

namespace Pritelix.Platform.Toy
{
	public class ConnectEventArgs : System.EventArgs
	{
        private readonly PritelixToy _toy;
        public ConnectEventArgs(PritelixToy toy)
        {
            _toy = toy;
        }
		public PritelixToy Toy {get {return _toy;}}
	}
}
