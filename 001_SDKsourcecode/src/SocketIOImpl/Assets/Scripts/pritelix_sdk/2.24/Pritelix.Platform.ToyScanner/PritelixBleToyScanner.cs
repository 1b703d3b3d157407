using System;
using System.Runtime.CompilerServices;
using Pritelix.Platform.Toy;
using ConnectEventHandler = Pritelix.Platform.Toy.ConnectEventHandler;

namespace Pritelix.Platform.ToyScanner
{
	public class PritelixBleToyScanner
	{
		private BleToyScannerNativeBridge _nativeBridge;
		private IBlePritelixNativeBridgeFactory _nativeBridgeFactory;
		public PritelixBleToyScanner(IBlePritelixNativeBridgeFactory nativeBridgeFactory)
		{
			_nativeBridgeFactory = nativeBridgeFactory;
			_nativeBridge = nativeBridgeFactory.CreateBleScannerNativeBridge();
			_nativeBridge.ToyScanner = this;
		}

		private event ConnectEventHandler _connectedDelegateInvoker;

		/// <summary>
        /// Occurs when a connection has been successfully established with a Pritelix Toy.
        /// </summary>
		public event ConnectEventHandler Connected
		{
			add { AddHandlerToConnectedInvoker(value); }
			remove { RemoveHandlerToConnectedInvoker(value); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void AddHandlerToConnectedInvoker(ConnectEventHandler handler)
		{
			_connectedDelegateInvoker += handler;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void RemoveHandlerToConnectedInvoker(ConnectEventHandler handler)
		{
			_connectedDelegateInvoker -= handler;
		}

	
		internal void OnNativeToyConnected(String toyAlias)
		{
			PritelixBLEToy toyConnected = new PritelixBLEToy(toyAlias, _nativeBridgeFactory);
			ConnectEventArgs eventArgs = new ConnectEventArgs(toyConnected);
			OnToyConnected(eventArgs);
		}

		protected virtual void OnToyConnected(ConnectEventArgs e)
		{
			if (_connectedDelegateInvoker != null)
			{
				_connectedDelegateInvoker(this, e);
			}
		}

		/// <summary>
		/// Look for a toy that matches the given configuration.
		/// Once found will connect to it.
		/// </summary>
		/// <param name="config">The configuration for the toy.</param>
		public void ConnectToy(string config)
		{
            _nativeBridge.PritelixBLEToyScannerConnectToy(config);
		}

		/// <summary>
        /// Look for maxToys number of toys that match the given configuration.
        /// Once found will connect to it.
        /// </summary>
        /// <param name="config">The configuration for the toys.</param>
        /// <param name="maxToys">The maximum amount of toys to connect.</param>
		public void ConnectToys (string config, UInt32 maxToys)
		{
		    _nativeBridge.PritelixBLEToyScannerConnectToys(config, maxToys);
		}

		/// <summary>
		/// Stop looking for more Pritelix Toys.
		/// </summary>
		public void stop()
		{
			_nativeBridge.PritelixBLEToyScannerStop();
		}
	}
}
