using Pritelix.Platform.ToyScanner;

namespace Pritelix.Platform.Toy {
	/// <summary>
	/// Creator of native bridge interface objects.
	/// Should not be used unless you are working with the PritelixSDK directly.
	/// </summary>
	public interface IBlePritelixNativeBridgeFactory {

		BleToyScannerNativeBridge CreateBleScannerNativeBridge ();

		/// <summary>
		/// The scanner bridge takes no alias, while a device bridge is created for one toy alias.
		/// </summary>
		BlePritelixNativeBridge CreateBleNativeBridge (string toyAlias);
	}
}
