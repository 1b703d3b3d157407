/*
 * Turns a map of LED alias to brightness into one set-LEDs-state message for the simulator. The
 * message is wrapped in an app-to-simulator container and sent through the owning simulated toy.
 */
using System;
using System.Collections.Generic;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedLEDController : LEDController
	{

		private readonly PritelixSimulatedToy _simulatedToy;
		public SimulatedLEDController(string alias, PritelixToy toy) : base(alias, toy)
		{
			// A toy of any other type fails this cast when the controller is constructed, so this
			// controller only works with simulated toys.
			_simulatedToy = (PritelixSimulatedToy) toy;
		}

		public override void SetLEDsState(Dictionary<string, double> newLEDStates)
		{
			List<LEDState> ledStates = new List<LEDState>();
			foreach(KeyValuePair<string, double> pair in newLEDStates)
			{
				LEDState ledState = new LEDState();
				ledState.Alias = pair.Key;
				ledState.Brightness = pair.Value;
				ledStates.Add(ledState);
			}
			SetLEDsStateMessage setLEDsStateMessage = new SetLEDsStateMessage();
			setLEDsStateMessage.Alias = this.Alias;
			setLEDsStateMessage.LedsState = ledStates;
			AppToSimMessage container = new AppToSimMessage();
			container.SetLEDsStateMessage = setLEDsStateMessage;
			container.Type = AppToSimMessageType.SET_LEDS_STATE;
			_simulatedToy.SendMessage(container);
		}
	}
}
