/*
 * Abstract base for preloaded sound controllers, whose subclasses implement PlaySound to play a
 * sound chosen by name.
 */
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	internal abstract class PreloadedSoundController
		: ToyController, IPreloadedSoundController
	{
		public PreloadedSoundController(string alias, PritelixToy toy) : base(alias, toy)
		{
		}

		public abstract void PlaySound(string songName);
	}
}
