/*
 * Abstract base for dot-matrix controllers, where subclasses implement setMatrix to send a grid of
 * LED values to their toy.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	internal abstract class DotMatrixController
		: ToyController, IDotMatrixController
	{
		public DotMatrixController(string alias, PritelixToy toy) : base(alias, toy)
		{
		}

		public abstract void setMatrix(Int32[][] LEDsMatrix);
	}
}
