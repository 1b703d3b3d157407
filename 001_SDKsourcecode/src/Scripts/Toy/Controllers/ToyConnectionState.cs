/*
 * Two-state toy connection status; NotConnected is the default (zero) value.
 */
namespace Pritelix.Platform.Toy {
	public enum ToyConnectionState{NotConnected, Connected}
}
