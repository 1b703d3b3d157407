/*
 * Parses field 1 of each BLE piezo report as an integer and passes it to the base class's piezo
 * update event.
 */
using System;

namespace Pritelix.Platform.Toy {
	class BlePiezoController : PiezoController, IBleToyControllerDataReceiver, IToyController {

		public BlePiezoController(String alias, PritelixToy toy) : base(alias, toy) {
		}



		public void DataUpdated(String[] values) {

			int value = int.Parse(values[1]);
			InvokePiezoUpdted(value);
		}
	}
}
