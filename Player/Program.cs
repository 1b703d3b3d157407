// The host: it does Unity's part. It makes the GameObject that holds Main, hands the SDK the BLE toy
// stand-in as the platform's native BLE plug-in, and runs frames while it reads typed commands.
using System;
using System.Globalization;
using System.Text;
using BleToy;
using Pritelix.Platform.ToyScanner;
using TMPro;
using UnityEngine;

public static class Program
{
	private static readonly BleToyDevice _toy = new BleToyDevice();

	public static int Main(string[] args)
	{
		PritelixBleToyScannerFactory.NativeBridgeFactory = _toy;
		new GameObject("Main").AddComponent<global::Main>();
		Engine.Frame();

		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "wait":
					_frames(words.Length > 1 ? Parse(words[1]) : 1);
					break;
				case "tap":
					_tap(words);
					break;
				case "drag":
					_drag(words);
					break;
				case "key":
					KeyCode key;
					if (words.Length < 2 || !Enum.TryParse(words[1], out key))
						Console.WriteLine("usage: key Escape");
					else
						_press(() => Engine.SetKey(key, true), () => Engine.SetKey(key, false));
					break;
				case "toy":
					Console.WriteLine(_toy.Command(line.Trim().Substring(3)));
					break;
				case "scene":
					_scene();
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("commands: wait SECONDS, tap X Y, tap NAME, drag FROM TO, key NAME, toy ..., scene, quit");
					break;
			}
		}
		return 0;
	}

	private static float Parse(string number)
	{
		return float.Parse(number, CultureInfo.InvariantCulture);
	}

	private static void _frames(float seconds)
	{
		for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FRAME_TIME) && !Application.isQuitting; i++)
			Engine.Frame();
	}

	/// <summary>Presses on one frame and releases on the next.</summary>
	private static void _press(Action down, Action up)
	{
		down();
		Engine.Frame();
		up();
		Engine.Frame();
	}

	/// <summary>tap X Y (the scene's coordinates) or tap NAME (the middle of that object).</summary>
	private static void _tap(string[] words)
	{
		Vector3? at = _screenPoint(words, 1, words.Length - 1);
		if (at != null)
			_press(() => Engine.SetMouse(at.Value.x, at.Value.y, true), () => Engine.SetMouse(at.Value.x, at.Value.y, false));
	}

	/// <summary>drag FROM TO, each end X Y or NAME: presses at FROM, moves to TO over a few frames, releases there.</summary>
	private static void _drag(string[] words)
	{
		float number;
		int split = words.Length == 5 || (words.Length == 4 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) ? 3 : 2;
		Vector3? from = _screenPoint(words, 1, split - 1), to = _screenPoint(words, split, words.Length - split);
		if (from == null || to == null)
			return;
		for (int i = 0; i <= _DRAG_FRAMES; i++)
		{
			Vector3 at = from.Value + (to.Value - from.Value) * ((float)i / _DRAG_FRAMES);
			Engine.SetMouse(at.x, at.y, true);
			Engine.Frame();
		}
		Engine.SetMouse(to.Value.x, to.Value.y, false);
		Engine.Frame();
	}

	private const int _DRAG_FRAMES = 5;

	/// <summary>The screen point of X Y (the scene's coordinates) or of NAME (the middle of that object), from count words.</summary>
	private static Vector3? _screenPoint(string[] words, int first, int count)
	{
		Vector3 at;
		if (count == 2 && float.TryParse(words[first], NumberStyles.Float, CultureInfo.InvariantCulture, out at.x))
			at = new Vector3(at.x, Parse(words[first + 1]), 0);
		else
		{
			GameObject target = count > 0 ? GameObject.Find(string.Join(" ", words, first, count)) : null;
			if (target == null)
			{
				Console.WriteLine("nothing active named " + (count > 0 ? words[first] : "?"));
				return null;
			}
			at = target.transform.position;
		}
		return GameObject.Find("UICamera").GetComponent<Camera>().WorldToScreenPoint(at);
	}

	/// <summary>Prints the active objects that can be tapped, show text or play an animation.</summary>
	private static void _scene()
	{
		foreach (GameObject go in Engine.Objects())
		{
			if (!go.activeInHierarchy)
				continue;
			StringBuilder row = new StringBuilder();
			BoxCollider[] boxes = go.GetComponents<BoxCollider>();
			if (boxes.Length > 0 && boxes[0].enabled && !go.name.StartsWith("ElementManager"))
				row.Append(" [tap]");
			TextMeshPro[] texts = go.GetComponents<TextMeshPro>();
			if (texts.Length > 0 && !string.IsNullOrEmpty(texts[0].text))
				row.Append(" \"" + texts[0].text.Replace("\n", " ") + "\"");
			Spine.Unity.SkeletonAnimation[] spines = go.GetComponents<Spine.Unity.SkeletonAnimation>();
			if (spines.Length > 0 && spines[0].AnimationName != null)
				row.Append(" anim=" + spines[0].AnimationName);
			if (row.Length == 0)
				continue;
			Vector3 p = go.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0}, {2:0}){3}", go.name, p.x, p.y, row));
		}
	}
}
