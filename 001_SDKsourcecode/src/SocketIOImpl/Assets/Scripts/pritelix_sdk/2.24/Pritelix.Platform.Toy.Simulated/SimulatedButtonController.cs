using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedButtonController : ButtonController, ISimulatedToyControllerMessageReceiver
	{
		/// <summary>
		/// Construct a button controller, According to received messages will trigger events state.
		/// </summary>
		/// <param name="alias">Controller name.</param>
		/// <param name="toy">Toy that the controller is attached to.</param>
		public SimulatedButtonController(String alias, PritelixToy toy)
			: base(alias, toy)
		{
		}
		
		public void handleMessage (object message)
		{
			UpdateButtonStateMessage buttonMessage = (UpdateButtonStateMessage) message;
			if (buttonMessage.State)
			{
				this.InvokeDown();
			}else
			{
				this.InvokeUp();
			}
		}
	}
}
