/// <summary>
/// The stage's size (pixels, origin at its centre, y down), app options and app-wide services.
/// </summary>
public static class ConstantsApp
{
	public const float STAGE_WIDTH = 2048;
	public const float STAGE_HEIGHT = 1536;
	public const float STAGE_CENTER_X = STAGE_WIDTH / 2;
	public const float STAGE_CENTER_Y = STAGE_HEIGHT / 2;

	public const bool OPTION_ENABLE_PAUSE = false;

	public static bool isPaused = false;
	public static bool isPausedWorld = false;

	private static Analytics.IAnalytics _analytics;

	public static Analytics.IAnalytics requestAnalytics()
	{
		if (_analytics == null)
			_analytics = new Analytics.PrintedAnalytics();
		return _analytics;
	}

	/// <summary>Keeps the music and sound mutes in the saved game.</summary>
	public static void savePreferences()
	{
		SaveData.savedGame.isMusicMuted = SoltaRa.instance.sound.mutedMusic;
		SaveData.savedGame.isSfxMuted = SoltaRa.instance.sound.mutedSfx;
		SaveData.Save();
	}
}
