namespace Pritelix.Platform.Toy {
	/// <summary>
	/// State Binary buder
	/// </summary>
	public enum State
	{
		On = 0,
		Off = 1
	}
}
