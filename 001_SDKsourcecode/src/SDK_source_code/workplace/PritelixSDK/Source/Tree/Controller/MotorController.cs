/*
 * Abstract base for motor controllers, where subclasses implement setState to switch their toy's
 * motor.
 */
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	internal abstract class MotorController
		: ToyController, IMotorController
	{
		public MotorController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
		}
		public abstract void setState(State state);
	}
}
