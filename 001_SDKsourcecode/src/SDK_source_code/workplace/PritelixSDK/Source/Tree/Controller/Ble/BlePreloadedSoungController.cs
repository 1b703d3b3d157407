/*
 * Plays a preloaded sound by passing the toy's alias, this controller's alias and the song name to
 * the BLE toy's native bridge.
 */
using System;

namespace Pritelix.Platform.Toy
{
	internal class BlePreloadedSoungController :
		PreloadedSoundController
	{
		private readonly PritelixBLEToy _bleToy;

		public BlePreloadedSoungController(String alias, PritelixToy toy) : base(alias, toy)
		{
			_bleToy = (PritelixBLEToy)toy;
		}

		public override void PlaySound(String songName) {
			_bleToy.NativeBridge.PritelixBLEToyPlayPreloadedSound (_bleToy.Alias, Alias, songName);
		}
	}
}
