/*
 * Keeps track of which tag sits on each hotspot of a simulated toy. Each hotspot message from the
 * simulator updates a map keyed by hotspot and raises an attach or detach event, and
 * GetTagOnHotspot reads from that map.
 */
using System;
using System.Collections.Generic;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedHotspotController : HotspotController, ISimulatedToyControllerMessageReceiver
	{
		private Dictionary<string, string> _lastKnownState;
		public SimulatedHotspotController(String alias, PritelixToy toy)
			:base (alias, toy)
		{
			_lastKnownState = new Dictionary<string, string>();
		}
	
		public void handleMessage(Object message)
		{
			UpdateHotspotMessage hotspotMessage = (UpdateHotspotMessage)message;
			// Any message type other than attach is treated as a detach.
			if (hotspotMessage.Type == UpdateHotspotType.TAG_UPDATE_ATTACH)
			{
				_lastKnownState[hotspotMessage.Hotspot] = hotspotMessage.Tag;
				this.InvokeElementAttached(hotspotMessage.Hotspot, hotspotMessage.Tag);
			}else
			{
				// The key is kept with a null value rather than removed.
				_lastKnownState[hotspotMessage.Hotspot] = null;
				this.InvokeElementDetached(hotspotMessage.Hotspot, hotspotMessage.Tag);
			}
		}

		/// <summary>
		/// Returns null both for a hotspot that was never reported and for one whose tag was
		/// detached.
		/// </summary>
		public override String GetTagOnHotspot(string hotspotName)
		{
			String tagOnHotspot;
			_lastKnownState.TryGetValue(hotspotName, out tagOnHotspot);
			return tagOnHotspot;
		}

	}
}
