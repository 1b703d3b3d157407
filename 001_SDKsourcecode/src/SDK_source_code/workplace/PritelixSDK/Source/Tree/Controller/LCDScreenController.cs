/*
 * Abstract base for LCD screen controllers, whose subclasses implement setImage to show an image
 * chosen by name.
 */
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	internal abstract class LCDScreenController
		: ToyController, IToyController, ILCDScreenController
	{
		public LCDScreenController(string alias, PritelixToy toy) : base(alias, toy)
		{
		}

		public abstract void setImage(string imageName);
	}
}
