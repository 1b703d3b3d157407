using System;

namespace Pritelix.Platform.Toy
{
	/// <summary>
	/// EventArgs class for event indicating a tilt update. Carries both horizontal and vertical tilt.
	/// </summary>
	public class ContinousTiltEventArgs: EventArgs
	{
		readonly double _horizontalAngle;
		readonly double _verticalAngle;
		public ContinousTiltEventArgs(double horizontalAngle, double verticalAngle)
		{
			_horizontalAngle = horizontalAngle;
			_verticalAngle = verticalAngle;
		}

		/// <summary>
		/// The accelerometer's new horizontal tilt angle.
		/// </summary>
		/// <value>horizontal angle</value>
		public double HorizontalAngle
		{
			get { return _horizontalAngle; }
		}

		/// <summary>
		/// The accelerometer's new vertical tilt angle.
		/// </summary>
		/// <value>vertical angle</value>
		public double VerticalAngle
		{
			get { return _verticalAngle; }
		}
	}
}
