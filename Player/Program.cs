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
					Console.WriteLine("commands: wait SECONDS, tap X Y, tap NAME, key NAME, toy ..., scene, quit");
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
		Vector3 at;
		if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out at.x))
			at = new Vector3(at.x, Parse(words[2]), 0);
		else
		{
			GameObject target = words.Length > 1 ? GameObject.Find(string.Join(" ", words, 1, words.Length - 1)) : null;
			if (target == null)
			{
				Console.WriteLine("nothing active named " + (words.Length > 1 ? words[1] : "?"));
				return;
			}
			at = target.transform.position;
		}
		Vector3 screen = GameObject.Find("UICamera").GetComponent<Camera>().WorldToScreenPoint(at);
		_press(() => Engine.SetMouse(screen.x, screen.y, true), () => Engine.SetMouse(screen.x, screen.y, false));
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
