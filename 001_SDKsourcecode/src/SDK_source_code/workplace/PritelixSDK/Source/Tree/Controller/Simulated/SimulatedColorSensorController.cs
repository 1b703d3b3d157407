/*
 * Raises ColorRecognized from a simulator message by casting it to ColorRecognizedMessage and
 * passing its Reader and Color. Any other message type makes the cast throw InvalidCastException.
 */
using System;

namespace Pritelix.Platform.Toy.Simulated
{
	class SimulatedColorSensorController :
		ColorSensorController, ISimulatedToyControllerMessageReceiver
	{
		public SimulatedColorSensorController(String alias, PritelixToy toy) : base(alias, toy)
		{
		}

		public void handleMessage(object message) {
			Com.Pritelix.Platform.Creator.Protocol.ColorRecognizedMessage colorMessage = (Com.Pritelix.Platform.Creator.Protocol.ColorRecognizedMessage)message;
			InvokeColorRecognitionUpdate(colorMessage.Reader, colorMessage.Color);
		}
	}
}
