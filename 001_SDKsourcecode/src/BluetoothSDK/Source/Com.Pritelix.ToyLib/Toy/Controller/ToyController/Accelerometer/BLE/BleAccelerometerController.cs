/*
 * Turns one split BLE accelerometer data line into typed callbacks. DataUpdated reads the event
 * name at index 1 and parses the fields after it, using invariant culture for the doubles. It then
 * passes them to the matching Invoke method of the base controller.
 */
using System;
using System.Globalization;

namespace Pritelix.Platform.Toy {
	class BleAccelerometerController : AccelerometerController, IBleToyControllerDataReceiver, IToyController {

		private const string RAW_EVENT = "_RawEvent";
		private const string SHAKE_EVENT = "_ShakeEvent";
		private const string CONTINUOUS_TILT_UPDATE_EVENT = "_ContinuousTiltEvent";
		private const string DISCRETE_TILT_UPDATE_EVENT = "_DiscreteTiltEvent";



		public BleAccelerometerController(String alias, PritelixToy toy) : base(alias, toy) {
		}



		/// <summary>
		/// Index 0 is never read. An unknown event name throws ToyException, and too few elements
		/// raise an index error before any callback fires.
		/// </summary>
		public void DataUpdated(String[] values) {
			String eventType = values[1];

			switch (eventType) {
				case RAW_EVENT:
					// Invariant culture keeps "0.5" parsing as 0.5 even where the local decimal
					// separator is a comma.
					double x = Double.Parse(values[2], CultureInfo.InvariantCulture);
					double y = Double.Parse(values[3], CultureInfo.InvariantCulture);
					double z = Double.Parse(values[4], CultureInfo.InvariantCulture);
					int resolution = int.Parse(values[5]);

					InvokeAccelerometerUpdate(x, y, z, resolution);
					break;
				case CONTINUOUS_TILT_UPDATE_EVENT:
					double roll = Double.Parse(values[2], CultureInfo.InvariantCulture);
					double pitch = Double.Parse(values[3], CultureInfo.InvariantCulture);
					InvokeContinousTiltUpdate(roll, pitch);
					break;
				case DISCRETE_TILT_UPDATE_EVENT:
					// The parsed integers are cast directly to DiscreteTilt with no range check.
					DiscreteTilt horizontalDirection = (DiscreteTilt)int.Parse(values[2]);
					DiscreteTilt verticalDirection = (DiscreteTilt)int.Parse(values[3]);
					InvokeDiscreteTiltUpdate(horizontalDirection, verticalDirection);
					break;
				case SHAKE_EVENT:
					InvokeShake();
					break;
				default:
					throw new ToyException(String.Format("{0} event not supported", eventType));
			}
		}
	}
}
