using System;
using System.IO;
using System.Linq;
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

	/// <summary>
	/// Static fields of these types that are neither const nor readonly are cleared, so each test
	/// gets new singletons; public static fields are not touched here.
	/// </summary>
	public static void Reset()
	{
		Engine.Reset();
		foreach (Type type in new[] { typeof(SoltaRa), typeof(WMPointer), typeof(VOManager), typeof(SaveData), typeof(ToyManager), typeof(PritelixBleToyScannerFactory), typeof(PritelixSimulatedToyScanner), typeof(Main), typeof(ConstantsApp) })
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, null);
		toy = new BleToy.BleToyDevice();
		PritelixBleToyScannerFactory.NativeBridgeFactory = toy;
		// A fresh folder per test, named with a 32-digit GUID, so saved data never carries over;
		// the variable sends the app's saved data there.
		persistentPath = Path.Combine(Path.GetTempPath(), "kitchen-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistentPath);
	}

	/// <summary>The cameras and the framework hub, as the game's start sets them up.</summary>
	public static void BootFramework()
	{
		Reset();
		GameObject camera = new GameObject("UICamera");
		// orthographicSize is half the view's height in world units; here it is set to the stage's
		// center Y.
		camera.AddComponent<Camera>().orthographicSize = ConstantsApp.STAGE_CENTER_Y;
		// The camera sits at z -100, in front of scene objects at z 0.
		camera.transform.position = new Vector3(0, 0, -100);
		SoltaRa.instance.input.bakeInputs();
		SoltaRa.instance.sound.setGameObject(camera);
		SoltaRa.instance.localization.parseLocalization();
	}

	/// <summary>Starts the app as the player does: a GameObject holding Main, then its first frame.</summary>
	public static void Boot(bool keepSavedGame = false)
	{
		// Reset makes a new folder, so the old path is kept here and put back when keepSavedGame
		// asks for the previous run's saved data.
		string saved = persistentPath;
		Reset();
		// Both pause flags start false, so a test that paused the app cannot leave the next boot
		// paused.
		ConstantsApp.isPaused = ConstantsApp.isPausedWorld = false;
		if (keepSavedGame)
		{
			persistentPath = saved;
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saved);
		}
		new GameObject("Main").AddComponent<Main>();
		// This one frame runs Main's start.
		Engine.Frame();
	}

	public static void Seconds(float seconds)
	{
		// Seconds become whole frames, rounded; at a frame time of 1/60, 1.5 seconds is 90 frames.
		Frames((int)Math.Round(seconds / Engine.FRAME_TIME));
	}

	/// <summary>The open screen of that type, or null.</summary>
	public static T Screen<T>() where T : ScreenBase
	{
		// A screen that is closing or closed counts as not open; the first open match is returned.
		foreach (ScreenBase screen in Field<System.Collections.Generic.List<ScreenBase>>(Main.instance, "_screens"))
			if (screen is T && screen.state != SCREEN_STATE.CLOSED && screen.state != SCREEN_STATE.CLOSING)
				return (T)screen;
		return null;
	}

	public static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		// GameObject.Find sees only active objects, so a hidden button throws here instead of
		// being tapped.
		if (found == null)
			throw new InvalidOperationException("nothing active named " + name);
		return found;
	}

	/// <summary>Presses and releases the mouse over a point of the scene, one frame each.</summary>
	public static void Tap(Vector3 at)
	{
		// The mouse is set in screen pixels, so the world point goes through the UI camera; press
		// and release fall on separate frames so that input sees a down and then an up.
		Vector3 screen = GameObject.Find("UICamera").GetComponent<Camera>().WorldToScreenPoint(at);
		Engine.SetMouse(screen.x, screen.y, true);
		Engine.Frame();
		Engine.SetMouse(screen.x, screen.y, false);
		Engine.Frame();
	}

	public static void Tap(string name)
	{
		Tap(Find(name).transform.position);
	}

	private static readonly string[] _WORDS = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

	/// <summary>The four digits the age gate asks for, read from its displays' words.</summary>
	public static System.Collections.Generic.List<int> AgeGateDigits()
	{
		// An index above 0 keeps the words one to nine only, so "zero" and any other text are left
		// out; the digits are read left to right by x.
		return Texts().Where(t => Array.IndexOf(_WORDS, t.text) > 0)
			.OrderBy(t => t.transform.position.x).Select(t => Array.IndexOf(_WORDS, t.text)).ToList();
	}

	public static void TapAgeGateDigit(int digit)
	{
		// The digit text's parent is the number button, and the tap goes to the button's position;
		// First throws when no such button is shown.
		Tap(Texts().First(t => t.text == digit.ToString() && t.transform.parent.name == "ButtonAgeGateNumber").transform.parent.position);
	}

	/// <summary>The active texts of the scene, with their objects.</summary>
	public static System.Collections.Generic.List<TMPro.TextMeshPro> Texts()
	{
		System.Collections.Generic.List<TMPro.TextMeshPro> texts = new System.Collections.Generic.List<TMPro.TextMeshPro>();
		foreach (GameObject go in Engine.Objects())
			if (go.activeInHierarchy)
				texts.AddRange(go.GetComponents<TMPro.TextMeshPro>());
		return texts;
	}

	/// <summary>Every random pick gives its lowest (or highest) choice, so the scripts the game picks are known.</summary>
	public static void FixedRandom(bool highest = false)
	{
		// Swaps the System.Random inside the game's random source for Fixed.
		typeof(WMRandom).GetField("_random", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SoltaRa.instance.random, new Fixed(highest));
	}

	/// <summary>A non-public field of the object, declared by its class or one it extends.</summary>
	public static T Field<T>(object owner, string name)
	{
		// Base types are walked because GetField with NonPublic does not return private fields
		// declared by a base class.
		for (Type type = owner.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
				return (T)field.GetValue(owner);
		}
		throw new MissingFieldException(owner.GetType().Name, name);
	}

	private class Fixed : Random
	{
		private readonly bool _highest;
		public Fixed(bool highest) { _highest = highest; }
		/// <summary>
		/// Sample stays below 1, so Next(5) gives (int)(0.999999 × 5) = 4, the highest choice.
		/// </summary>
		protected override double Sample() { return _highest ? 0.999999 : 0; }
		/// <summary>
		/// This gives minValue - 1 when minValue equals maxValue.
		/// </summary>
		public override int Next(int minValue, int maxValue) { return _highest ? maxValue - 1 : minValue; }
	}

	/// <summary>The script the kitchen world runs now.</summary>
	public static Script CurrentScript()
	{
		return Field<Script>(Field<World>(Main.instance, "_world"), "_script");
	}

	/// <summary>Runs the seconds and gives the scripts the kitchen world ran in them, in order.</summary>
	public static System.Collections.Generic.List<string> ScriptsIn(float seconds)
	{
		System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
		Frames((int)Math.Round(seconds / Engine.FRAME_TIME), () =>
		{
			// A name is added only when it differs from the last one, so a script running many
			// frames is listed once, and a same-type script that follows it right away is not
			// listed again.
			string name = CurrentScript().GetType().Name;
			if (seen.Count == 0 || seen[seen.Count - 1] != name)
				seen.Add(name);
		});
		return seen;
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
