/*
 * Sends LED state changes straight to the owning BLE toy, tagged with this controller's alias; the
 * constructor needs a PritelixBLEToy, or the cast throws.
 */
using System;
using System.Collections.Generic;

namespace Pritelix.Platform.Toy {
	class BleLEDController : LEDController {

		private readonly PritelixBLEToy _bleToy;



		public BleLEDController(String alias, PritelixToy toy) : base(alias, toy) {
			_bleToy = (PritelixBLEToy) toy;
		}



		public override void SetLEDsState(Dictionary<String, double> newLEDStates) {
			_bleToy.UpdateLEDs(Alias, newLEDStates);
		}
	}
}
