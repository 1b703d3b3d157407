using System;
using System.IO;
using System.Reflection;
using Pritelix.Platform.ToyScanner;
using UnityEngine;

/// <summary>
/// Starts each test on an empty scene with fresh game singletons, as a new run of the player would,
/// with its saved data in a temporary folder.
/// </summary>
public static class Host
{
	public static string persistentPath;
	public static BleToy.BleToyDevice toy;

	public static void Reset()
	{
		Engine.Reset();
		foreach (Type type in new[] { typeof(SoltaRa), typeof(WMPointer), typeof(VOManager), typeof(SaveData), typeof(ToyManager), typeof(PritelixBleToyScannerFactory) })
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, null);
		toy = new BleToy.BleToyDevice();
		PritelixBleToyScannerFactory.NativeBridgeFactory = toy;
		persistentPath = Path.Combine(Path.GetTempPath(), "kitchen-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistentPath);
	}

	/// <summary>The cameras and the framework hub, as the game's start sets them up.</summary>
	public static void BootFramework()
	{
		Reset();
		GameObject camera = new GameObject("UICamera");
		camera.AddComponent<Camera>().orthographicSize = ConstantsApp.STAGE_CENTER_Y;
		camera.transform.position = new Vector3(0, 0, -100);
		SoltaRa.instance.input.bakeInputs();
		SoltaRa.instance.sound.setGameObject(camera);
		SoltaRa.instance.localization.parseLocalization();
	}

	public static void Frames(int count, Action eachFrame = null)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
			if (eachFrame != null)
				eachFrame();
		}
	}
}
