// Stand-in for Unity's Application and SystemInfo: an Android device whose language follows the
// machine's culture (LC_ALL, else LANG); persistent data in the folder that UNITY_PERSISTENT_DATA_PATH names,
// else "persistent" under the working folder.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14
	}

	public static class Application
	{
		internal static bool quitRequested;

		public static bool runInBackground;

		public static RuntimePlatform platform
		{
			// Always Android, whatever the host; Unity reports the real platform.
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang))
					lang = Environment.GetEnvironmentVariable("LANG");
				if (string.IsNullOrEmpty(lang))
					lang = CultureInfo.CurrentUICulture.Name;
				return lang.StartsWith("fr", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.French : SystemLanguage.English;
			}
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath
		{
			get { return AppContext.BaseDirectory; }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		/// <summary>Whether something asked the application to quit; the host stops then.</summary>
		public static bool isQuitting
		{
			get { return quitRequested; }
		}

		public static void Quit()
		{
			Debug.Log("[application] quit");
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			// Only logs the URL; Unity opens it.
			Debug.Log("[application] open url " + url);
		}
	}

	public static class SystemInfo
	{
		public static string deviceName
		{
			get { return Environment.MachineName; }
		}
	}
}
