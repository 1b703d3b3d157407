/*
 * Forwards each potentiometer message from the simulator as a potentiometer-updated event carrying
 * its value; any other message type fails the cast.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedPotentiometerController : PotentiometerController, ISimulatedToyControllerMessageReceiver
	{
		public SimulatedPotentiometerController(String alias, PritelixToy toy) :base(alias, toy)
		{}

		public void handleMessage(Object message)
		{
			UpdatePotentiometerMessage potentiometerMessage = (UpdatePotentiometerMessage) message;
			this.InvokePotentiometerUpdted(potentiometerMessage.Value);
		}
	}
}
