/*
 * Relays BLE hotspot reports as element attach or detach events, and looks up the tag on a hotspot
 * through the owning BLE toy's native controller.
 */
using System;

namespace Pritelix.Platform.Toy {
	class BleHotspotController : HotspotController, IBleToyControllerDataReceiver, IToyController {

		private readonly PritelixBLEToy _bleToy;



		public BleHotspotController(String alias, PritelixToy toy) : base(alias, toy) {
			_bleToy = (PritelixBLEToy) toy;
		}



		/// <summary>
		/// Expects at least four fields: field 1 is the event type (0 attaches, anything else
		/// detaches), field 2 the element alias and field 3 the tag hardware address.
		/// </summary>
		public void DataUpdated(String[] values) {

			int type = int.Parse(values[1]);
			String elementAlias = values[2];
			String tagHardwareAddress = values[3];

			if (type == 0) {
				InvokeElementAttached(elementAlias, tagHardwareAddress);
			}
			else {
				InvokeElementDetached(elementAlias, tagHardwareAddress);
			}
		}

		public override String GetTagOnHotspot(String hotspotName) {
			return _bleToy.NativeController.PritelixBLEToyGetElementOnHotspot(_bleToy.Alias, Alias, hotspotName);
		}
	}
}
