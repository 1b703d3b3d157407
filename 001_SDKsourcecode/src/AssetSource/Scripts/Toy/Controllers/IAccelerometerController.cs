using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy {
	/// <summary>
	/// Get accelerometer events containing data about its state.
	/// </summary>
	public interface IAccelerometerController : IToyController{

		/// <summary>
		/// The event called when the accelerometer is moved.
		/// </summary>
		event AccelerometerDelegate AccelerometerUpdated;

		/// <summary>
		/// Tilt and shake come as separate events from AccelerometerUpdated, so subscribe to each
		/// kind needed.
		/// </summary>
		event DiscreteTiltDelegate DiscreteTiltUpdated;


		event ContinousTiltDelegate ContinousTiltUpdated;

		event ShakeDelegate ShakeOccured;
	}
}
