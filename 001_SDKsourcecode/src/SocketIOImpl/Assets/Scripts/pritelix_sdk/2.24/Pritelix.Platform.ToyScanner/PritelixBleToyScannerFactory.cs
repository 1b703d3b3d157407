using Pritelix.Platform.Toy;

namespace Pritelix.Platform.ToyScanner
{
	/// <summary>
	/// The one BLE toy scanner of the app.
	/// </summary>
	public static class PritelixBleToyScannerFactory
	{
		private static PritelixBleToyScanner _scanner;

		/// <summary>
		/// The platform's native BLE plug-in: the player sets it before the first use of Scanner.
		/// </summary>
		public static IBlePritelixNativeBridgeFactory NativeBridgeFactory;

		public static PritelixBleToyScanner Scanner
		{
			get
			{
				if (_scanner == null)
				{
					_scanner = new PritelixBleToyScanner(NativeBridgeFactory);
				}
				return _scanner;
			}
		}
	}
}
