using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy {
	/// <summary>
	/// Hotspot controller interface.
	/// Holds a dispatcher for when an RFID tag is attached or detached on a specific spot.
	/// </summary>
	public interface IHotspotController : IToyController{

        /// <summary>
        /// Attached and Detached share one delegate type, so one handler can serve both.
        /// </summary>
        event HotspotDelegate Attached;
        event HotspotDelegate Detached;

		/// <summary>
		/// Takes a hotspot name, not a tag, and returns the tag currently on that spot.
		/// </summary>
		string GetTagOnHotspot (string hotspotName);
	}
}
