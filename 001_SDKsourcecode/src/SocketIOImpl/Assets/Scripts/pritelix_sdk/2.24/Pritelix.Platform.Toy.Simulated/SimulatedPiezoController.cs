using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedPiezoController : PiezoController, ISimulatedToyControllerMessageReceiver
	{
		/// <summary>
		/// Constructor, sets internal fields.
		/// </summary>
		/// <param name="alias">Controller alias.</param>
		/// <param name="toy">Toy that the controller is attached to.</param>
		public SimulatedPiezoController(String alias, PritelixToy toy)
						: base(alias, toy)
		{

		}
		
		public void handleMessage(Object message)
		{
			UpdatePiezoMessage piezoMessage = (UpdatePiezoMessage)message;
			this.InvokePiezoUpdted(piezoMessage.Value);
		}
	}
}
