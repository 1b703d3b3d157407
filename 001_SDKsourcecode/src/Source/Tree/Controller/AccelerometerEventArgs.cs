/*
 * Holds one accelerometer reading, made of three axis values plus a timestamp, fixed at
 * construction and exposed through read-only properties.
 */
namespace Pritelix.Platform.Toy
{
	public class AccelerometerEventArgs
	{
		private readonly double _x;
		private readonly double _y;
		private readonly double _z;
		/// <summary>
		/// Stored as an int, unlike the double axis values.
		/// </summary>
		private readonly int _timestamp;

		public AccelerometerEventArgs(double x, double y, double z, int timestamp)
		{
			_timestamp = timestamp;
			_z = z;
			_y = y;
			_x = x;
		}

		public double X
		{
			get { return _x; }
		}

		public double Y
		{
			get { return _y; }
		}

		public double Z
		{
			get { return _z; }
		}

		public int Timestamp
		{
			get { return _timestamp; }
		}
	}
}
