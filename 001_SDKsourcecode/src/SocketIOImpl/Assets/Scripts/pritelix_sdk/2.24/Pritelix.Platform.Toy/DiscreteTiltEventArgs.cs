using System;

namespace Pritelix.Platform.Toy
{
	/// <summary>
	/// EventArgs class for event indicating a new tilt state. Carries both horizontal and vertical tilt values.
	/// </summary>
	public class DiscreteTiltEventArgs: EventArgs
	{

		readonly DiscreteTilt _horizontalDirection;
		readonly DiscreteTilt _verticalDirection;
		public DiscreteTiltEventArgs(DiscreteTilt horizontalDirection, DiscreteTilt verticalDirection)
		{
			_horizontalDirection = horizontalDirection;
			_verticalDirection = verticalDirection;
		}

		/// <summary>
		/// The accelerometer's new horizontal tilt state.
		/// </summary>
		/// <value>horizontal tilt</value>
		public DiscreteTilt HorizontalDirection
		{
			get { return _horizontalDirection; }
		}

		/// <summary>
		/// The accelerometer's new vertical tilt state.
		/// </summary>
		/// <value>vertical tilt</value>
		public DiscreteTilt VerticalDirection
		{
			get { return _verticalDirection; }
		}
	}
}
