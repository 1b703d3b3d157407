/*
 * Reports a motor state change to the simulator as a generic update-data message carrying this
 * controller's alias, the motor type and the text on or off.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	class SimulatedMotorController :
		MotorController
	{
		private readonly PritelixSimulatedToy _simulatedToy;

		public SimulatedMotorController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
			_simulatedToy = (PritelixSimulatedToy)toy;
		}

		public override void setState(State state) {
			var message = new GenericMessage();
			message.ControllerAlias = Alias;
			message.ControllerType = TYPE_MOTOR;
			// Any State other than On is sent as off.
			message.Data = state == State.On ? "on" : "off";

			var appMessage = new AppToSimMessage();
			appMessage.GenericMessage = message;
			appMessage.Type = AppToSimMessageType.UPDATE_DATA;

			_simulatedToy.SendMessage(appMessage);
		}
	}
}
