/*
 * Immutable event payload that pairs a hotspot name with a tag; the constructor takes the hotspot
 * first, then the tag.
 */
using System;

namespace Pritelix.Platform.Toy {
	public class HotspotUpdateEventArgs : EventArgs {

		private readonly string _tag;
		private readonly string _hotspot;



		public HotspotUpdateEventArgs(string hotspot, string tag) {
			_hotspot = hotspot;
			_tag = tag;
		}



		public string Hotspot {
			get { return _hotspot; }
		}

		public string Tag {
			get { return _tag; }
		}
	}
}
