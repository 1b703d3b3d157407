/*
 * Turns text fields sent by the toy over BLE into color events. DataUpdated reads the event type
 * from field 1, then parses either three integer channels or a color name and hands them to the
 * base class, which raises ColorUpdated or ColorRecognized.
 */
using System;

namespace Pritelix.Platform.Toy
{
	internal class BleColorSensorController
		: ColorSensorController, IBleToyControllerDataReceiver
	{
		/*
         * event types that might be sent from the toy to the SDK
         */
		private const String COLOR_RAW_EVENT = "_ColorRawEvent";
		private const String COLOR_RECOGNIZED_EVENT = "_ColorRecognizedEvent";

		public BleColorSensorController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
		}

		public void DataUpdated(String[] values) {
			String eventType = values[1];
			String colorSensorAlias = values [2];

			switch (eventType) {
			case COLOR_RAW_EVENT:
				// Fields 3 to 5 are parsed in order as red, green and blue, and a non-numeric
				// field makes int.Parse throw.
				int red = int.Parse(values [3]);
				int green = int.Parse(values[4]);
				int blue = int.Parse(values[5]);
				InvokeColorUpdate(red, green, blue);
				break;
			case COLOR_RECOGNIZED_EVENT:
				String colorName = values [3];
				InvokeColorRecognitionUpdate(colorSensorAlias, colorName);
				break;
			default:
				// Any other event type throws ToyException out of DataUpdated, so no event is
				// raised for it.
				throw new ToyException(string.Format("{0} event not supported", eventType));
			}
		}
	}
}
