using UnityEngine;

namespace Pritelix.Platform.Toy.Simulated
{
	/// <summary>
	/// Simulated toy controller message receiver.
	/// Handles the receiving of messages of a specific toy controller.
	/// </summary>
	internal interface ISimulatedToyControllerMessageReceiver
	{
		/// <summary>
		/// The message is untyped, so an implementation must check its runtime type.
		/// </summary>
		void handleMessage (object message);
	}
}
