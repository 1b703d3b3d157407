/*
 * Runs a raw IO controller against a simulated toy. UpdateData and SendCommand each wrap a
 * RawIOAppToSimMessage, tagged with this controller's alias, in an AppToSimMessage of type RAW_IO
 * and send it. handleMessage treats incoming messages as UpdateRawIOMessage and raises their Data
 * as a raw IO update.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
    class SimulatedRawIOController : RawIOController, ISimulatedToyControllerMessageReceiver
    {
		private readonly PritelixSimulatedToy _simulatedToy;
        
        public SimulatedRawIOController(string alias, PritelixToy toy) : base(alias, toy)
        {
			_simulatedToy = (PritelixSimulatedToy)toy;
		}

		public override void UpdateData(byte[] rawData) {
			var message = new RawIOAppToSimMessage();
			message.ControllerAlias = Alias;
			message.Data = rawData;

			var appMessage = new AppToSimMessage();
			appMessage.RawIOMessage = message;
			appMessage.Type = AppToSimMessageType.RAW_IO;

			_simulatedToy.SendMessage(appMessage);
		}

        public override void SendCommand(string command) {
			var message = new RawIOAppToSimMessage();
			message.ControllerAlias = Alias;
			message.Command = command;

			var appMessage = new AppToSimMessage();
            appMessage.RawIOMessage = message;
			appMessage.Type = AppToSimMessageType.RAW_IO;

			_simulatedToy.SendMessage(appMessage);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any message that is not an UpdateRawIOMessage.
        /// </summary>
        public void handleMessage(Object message) {
			var rawIOMessage = (UpdateRawIOMessage) message;
			byte[] data = rawIOMessage.Data;
			InvokeRawIOUpdated(data);
        }
    }
}
