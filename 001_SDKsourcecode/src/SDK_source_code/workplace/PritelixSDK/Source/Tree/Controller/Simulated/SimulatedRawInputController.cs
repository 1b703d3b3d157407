/*
 * Connects raw data to the simulator in both directions. Incoming UpdateRawInputMessage bytes are
 * raised unchanged as the raw-input event, and outgoing data or commands are wrapped in a
 * raw-output message carrying this controller's alias.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
    class SimulatedRawInputController
		: RawInputController, ISimulatedToyControllerMessageReceiver
    {
	    public SimulatedRawInputController(string alias, PritelixToy toy)
			: base(alias, toy)
	    {
	    }
		
		public void handleMessage(Object message) {
			// A message of any other type makes this cast throw InvalidCastException.
			var rawInputMessage = (UpdateRawInputMessage) message;
			byte[] data = rawInputMessage.Data;
			InvokeRawInputUpdted(data);
		}
	}

    class SimulatedRawOutputController : RawOutputController
    {
		private readonly PritelixSimulatedToy _simulatedToy;
        
        public SimulatedRawOutputController(string alias, PritelixToy toy)
			: base(alias, toy)
        {
			_simulatedToy = (PritelixSimulatedToy)toy;
		}
        
		public override void UpdateData(byte[] rawData) {
			var message = new RawOutputAppToSimMessage();
			message.ControllerAlias = Alias;
			message.Data = rawData;

			var appMessage = new AppToSimMessage();
			appMessage.RawOutputMessage = message;
			appMessage.Type = AppToSimMessageType.RAW_OUTPUT;

			_simulatedToy.SendMessage(appMessage);
		}

        /// <summary>
        /// Builds the same raw-output message as UpdateData but fills Command instead of Data, and
        /// both go out with type RAW_OUTPUT.
        /// </summary>
        public override void SendCommand(string command) {
			var message = new RawOutputAppToSimMessage();
			message.ControllerAlias = Alias;
			message.Command = command;

			var appMessage = new AppToSimMessage();
			appMessage.RawOutputMessage = message;
			appMessage.Type = AppToSimMessageType.RAW_OUTPUT;

			_simulatedToy.SendMessage(appMessage);
      }
    }
}
