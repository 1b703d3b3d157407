// Stand-in for Unity's Time: game time advances by a fixed step each frame, whatever the wall clock.
namespace UnityEngine
{
	public static class Time
	{
		private static float _time;
		private static float _realtime;
		private static float _deltaTime;

		public static float timeScale = 1;
		public static int frameCount;

		public static float deltaTime { get { return _deltaTime; } }
		public static float time { get { return _time; } }
		public static float realtimeSinceStartup { get { return _realtime; } }

		internal static void advance(float step)
		{
			frameCount++;
			_deltaTime = step * timeScale;
			_time += _deltaTime;
			_realtime += step;
		}

		internal static void reset()
		{
			_time = _realtime = _deltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}
}
