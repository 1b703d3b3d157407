/*
 * Turns BLE data updates into RFID tag events: values[1] parsed as an integer selects attach when
 * it is 0 and detach otherwise, with values[2] as the tag id and values[3] as the reader.
 */
using System;

namespace Pritelix.Platform.Toy
{
	internal class BleRFIDController
		: RFIDController, IBleToyControllerDataReceiver
	{
		private readonly PritelixBLEToy _bleToy;

		public BleRFIDController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
			_bleToy = (PritelixBLEToy)toy;
		}

		public void DataUpdated(String[] values) {
			int type = int.Parse(values[1]);
			String tagId = values[2];
			String reader = values[3];
			if (type == 0) {
				InvokeTagAttached(reader, tagId);
			} else {
				InvokeTagDetached(reader, tagId);
			}
		}
	}
}
