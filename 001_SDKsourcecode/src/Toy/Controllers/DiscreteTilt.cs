namespace Pritelix.Platform.Toy {
	/// <summary>
	/// Discrete tilt values of an accelerometer
	/// </summary>
	public enum DiscreteTilt
	{
		RIGHT = 1,
		LEFT = 2,
		UP = 3,
		DOWN = 4,
		CENTER = 5
	}
}
