/*
 * Asks the simulator to play a preloaded sound by wrapping this controller's alias and the song
 * name in a play-preloaded-sound message.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	class SimulatedPreloadedController :
		PreloadedSoundController
	{
		private readonly PritelixSimulatedToy _simulatedToy;

		public SimulatedPreloadedController(String alias, PritelixToy toy) : base(alias, toy)
		{
			_simulatedToy = (PritelixSimulatedToy)toy;
		}

		public override void PlaySound(String songName) {
			var message = new PlayPreloadedSoundMessage();
			message.Alias = this.Alias;
			message.SongName = songName;
			AppToSimMessage appToSimMessage = new AppToSimMessage();
			appToSimMessage.PlayPreloadedSoundMessage = message;
			// As in the other simulated controllers, Type is set to match the member of the
			// wrapper that was filled in.
			appToSimMessage.Type = AppToSimMessageType.PLAY_PRELOADED_SOUND;

			_simulatedToy.SendMessage(appToSimMessage);
		}
	}
}
