/*
 * Turns a BLE button report into button events: field 1 is parsed as an integer, 0 fires
 * InvokeDown and any other value fires InvokeUp.
 */
using System;

namespace Pritelix.Platform.Toy {
	class BleButtonController : ButtonController, IBleToyControllerDataReceiver, IToyController {

		private const int BUTTON_DOWN = 0;



		public BleButtonController(String alias, PritelixToy toy) : base(alias, toy) {
		}



		public void DataUpdated(String[] values) {

			int type = int.Parse(values[1]);

			if (type == BUTTON_DOWN) {
				InvokeDown();
			}
			else {
				InvokeUp();
			}
		}
	}
}
