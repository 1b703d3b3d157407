using Pritelix.Platform.Toy.Simulated;
using Com.Pritelix.Platform.Creator.Protocol;
using System;
using UnityEngine;
using SilentOrbit.ProtocolBuffers;


namespace Pritelix.Platform.Toy {
	/// <summary>
	/// Factory for handling the creation of controllers like Accelerometer-, Button- and 
	/// Potentiometer controller etc. Creates objects which connect internal calls to the 
	/// programmers interfaces.
	/// Do not use this class unless you want to extend the SDK with new hardware support.
	/// </summary>
	internal interface IControllerFactory {

		/// <summary>
		/// Creates the connection driver object (IToyController) which maps to hardware services surfaced 
		/// for the toy in the toy editor and between the sim and the SDK.
		/// </summary>
		/// <returns>Controller object</returns>
		/// <param name="alias">Alias.</param>
		/// <param name="type">Type.</param>
		/// <param name="toy">Toy.</param>
		IToyController Create (string alias, string type, PritelixToy toy);
	}
}
