/*
 * Constant name and version strings for this SDK.
 */
using UnityEngine;

namespace Pritelix.Platform {
	public static class SDKInfo {

		public const string VERSION = "2.24.0";
		public const string NAME = "Pritelix Unity SDK";
	}
}
