// The Pritelix SDK used as a library. ToyExample ble SPEC.json connects the toy that SPEC describes
// through the BLE toy stand-in (the platform's native BLE plug-in); ToyExample sim CREATOR [PROJECT]
// connects the toy of the Creator simulator at that address. It prints the events of each controller
// of the toy and drives its output controllers on typed commands. As a Unity player does, it runs
// frames (Engine.Frame, 30 a second) between commands: the SDK reads the toy's messages on them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using BleToy;
using Pritelix.Platform.Toy;
using Pritelix.Platform.ToyScanner;
using UnityEngine;

public static class Program
{
	private const string USAGE = "leds ALIAS NAME=BRIGHTNESS..., sound ALIAS SONG, raw ALIAS COMMAND, file ALIAS PATH, "
		+ "motor ALIAS on|off, matrix ALIAS 0 1 1,0 1 0, lcd ALIAS IMAGE, toy ... (the BLE toy's commands), wait SECONDS, quit";
	/// <summary>
	/// Lines typed on the console, filled by the reader thread started in Main and drained on the
	/// main thread between frames, so commands run on the same thread as Engine.Frame.
	/// </summary>
	private static readonly ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
	/// <summary>
	/// Set only in ble mode; the toy command uses it to tell the two modes apart.
	/// </summary>
	private static BleToyDevice _bleToy;
	/// <summary>
	/// The connected toy, set by _connected and cleared on disconnect; while it is null, every
	/// command except wait, toy and quit is refused.
	/// </summary>
	private static PritelixToy _toy;
	/// <summary>
	/// Starts a connection in the chosen mode; it is called once at start and again on each
	/// disconnect.
	/// </summary>
	private static Action _connect;

	public static int Main(string[] args)
	{
		if (args.Length > 1 && args[0] == "ble")
		{
			// One object serves as both the SDK's native bridge and the device that the toy
			// command talks to, so those commands reach the toy the scanner connects.
			PritelixBleToyScannerFactory.NativeBridgeFactory = _bleToy = new BleToyDevice();
			PritelixBleToyScannerFactory.Scanner.Connected += _connected;
			// The spec file is read again on every connect attempt, reconnects included.
			_connect = () => PritelixBleToyScannerFactory.Scanner.ConnectToy(File.ReadAllText(args[1]));
		}
		else if (args.Length > 1 && args[0] == "sim")
		{
			PritelixSimulatedToyScanner.SimulatedToyScanner.Connected += _connected;
			// ConnectToy gets the project id first (default "example") and the Creator address
			// second.
			_connect = () => PritelixSimulatedToyScanner.SimulatedToyScanner.ConnectToy(args.Length > 2 ? args[2] : "example", args[1]);
		}
		else
		{
			Console.Error.WriteLine("usage: ToyExample ble SPEC.json | ToyExample sim CREATOR_ADDRESS [PROJECT_ID]");
			return 2;
		}
		// The connection is made over the frames _run drives: up to 5 seconds, ending early once
		// _connected sets _toy.
		_connect();
		_run(5);
		if (_toy == null)
		{
			Console.Error.WriteLine("no toy connected");
			return 1;
		}
		Console.WriteLine("commands: " + USAGE);
		// Console.ReadLine blocks, so a background thread feeds _lines; end of input enqueues quit
		// so the loop below returns, and IsBackground lets the process exit while the thread still
		// waits.
		new Thread(() => { string line; while ((line = Console.ReadLine()) != null) _lines.Enqueue(line); _lines.Enqueue("quit"); }) { IsBackground = true }.Start();
		while (true)
		{
			string line;
			// Every queued command runs before the next frame; a command that returns false ends
			// Main with 0.
			while (_lines.TryDequeue(out line))
				if (!_command(line))
					return 0;
			// Runs about one frame of wall-clock time between polls, so toy events keep arriving
			// while nothing is typed.
			_run(Engine.FRAME_TIME);
		}
	}

	/// <summary>Runs frames for that many seconds of the wall clock, or until a toy connects while none is.</summary>
	private static void _run(float seconds)
	{
		// Captured at entry: only a call that starts without a toy stops early when one connects;
		// a call made while a toy is connected runs its full time.
		bool waitingForToy = _toy == null;
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds && !(waitingForToy && _toy != null))
		{
			Engine.Frame();
			// Sleeps one frame time after each frame; the loop is bounded by the wall clock, so
			// slow frames mean fewer frames, not a longer run.
			Thread.Sleep((int)(Engine.FRAME_TIME * 1000));
		}
	}

	private static void _connected(object sender, ConnectEventArgs e)
	{
		// Controllers are subscribed on each connection; a reconnect delivers a toy whose
		// controllers are subscribed afresh.
		_toy = e.Toy;
		List<string> controllers = new List<string>();
		foreach (IToyController controller in _toy.Controllers)
		{
			controllers.Add(controller.Alias + " (" + controller.GetType().Name + ")");
			_subscribe(controller);
		}
		// The firmware version is printed only for a PritelixBLEToy.
		Console.WriteLine("connected " + _toy.Alias + (_toy is PritelixBLEToy ? ", firmware " + ((PritelixBLEToy)_toy).FirmwareVersion : "") + ": " + string.Join(", ", controllers));
		_toy.Disconnected += (s, a) =>
		{
			// The alias is read before _toy is cleared; commands are then refused until _connected
			// runs again.
			Console.WriteLine(_toy.Alias + " disconnected; looking for it again");
			_toy = null;
			_connect();
		};
	}

	private static void _say(string alias, string what)
	{
		Console.WriteLine(alias + ": " + what);
	}

	private static void _subscribe(IToyController c)
	{
		// The alias is copied so that each handler reports the controller it was attached to.
		string a = c.Alias;
		// The checks are separate ifs, so a controller that implements several of these interfaces
		// gets every matching handler.
		if (c is IButtonController button)
		{
			button.Down += (s, e) => _say(a, "down");
			button.Up += (s, e) => _say(a, "up");
		}
		if (c is IAccelerometerController acc)
		{
			acc.AccelerometerUpdated += (s, e) => _say(a, "x " + e.X + " y " + e.Y + " z " + e.Z);
			acc.DiscreteTiltUpdated += (s, e) => _say(a, "tilt " + e.HorizontalDirection + " " + e.VerticalDirection);
			acc.ContinousTiltUpdated += (s, e) => _say(a, "tilt " + e.HorizontalAngle + " " + e.VerticalAngle);
			acc.ShakeOccured += (s, e) => _say(a, "shake");
		}
		if (c is IHotspotController hotspot)
		{
			// Also reads the hotspot back through GetTagOnHotspot, so the event's tag and the
			// controller's state appear side by side.
			hotspot.Attached += (s, e) => _say(a, e.Tag + " attached on " + e.Hotspot + "; GetTagOnHotspot: " + hotspot.GetTagOnHotspot(e.Hotspot));
			hotspot.Detached += (s, e) => _say(a, e.Tag + " detached from " + e.Hotspot);
		}
		if (c is IRFIDController rfid)
		{
			rfid.TagAttached += (s, e) => _say(a, "tag " + e.Tag + " read by " + e.Reader);
			rfid.TagDetached += (s, e) => _say(a, "tag " + e.Tag + " removed from " + e.Reader);
		}
		if (c is IPiezoController piezo)
			piezo.PiezoUpdated += (s, e) => _say(a, "piezo " + e.Value);
		if (c is IPotentiometerController potentiometer)
			potentiometer.PotentiometerUpdated += (s, e) => _say(a, "potentiometer " + e.Value);
		if (c is IColorSensorController color)
		{
			color.ColorUpdated += (s, e) => _say(a, "colour " + e.Red + " " + e.Green + " " + e.Blue);
			color.ColorRecognized += (s, e) => _say(a, e.ColorName + " seen by " + e.ColorSensor);
		}
		if (c is IFileController file)
		{
			file.ProgressUpdated += (s, e) => _say(a, e.Percentage + "% (" + e.BytesTransferred + " of " + e.FileSize + " bytes)");
			file.TransferComplete += (s, e) => _say(a, "transfer complete");
			file.TransferFailed += (s, e) => _say(a, "transfer failed");
			file.FormatComplete += (s, e) => _say(a, "format complete");
			file.FormatFailed += (s, e) => _say(a, "format failed");
		}
		if (c is IRawInputController rawInput)
			rawInput.RawDataUpdated += (s, e) => _say(a, "data " + BitConverter.ToString(e.Data));
		if (c is IRawIOController rawIO)
			rawIO.RawIODataUpdated += (s, e) => _say(a, "data " + BitConverter.ToString(e.Data));
	}

	/// <summary>Carries out one typed command; false to quit.</summary>
	private static bool _command(string line)
	{
		// Splits into at most three parts: the command, the alias, and the rest kept whole with
		// its spaces, so w[2] holds all of a leds command's pairs or a whole matrix.
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return true;
		Console.WriteLine("> " + line.Trim());
		// wait, toy and quit still work with no toy, so frames keep running while a reconnect is
		// pending.
		if (_toy == null && w[0] != "wait" && w[0] != "toy" && w[0] != "quit")
		{
			Console.WriteLine("no toy connected");
			return true;
		}
		try
		{
			switch (w[0])
			{
				case "leds":
					Dictionary<string, double> states = new Dictionary<string, double>();
					// leds ALIAS a=1 b=0.5 gives {a: 1, b: 0.5}; a repeated name keeps its last
					// value, and a pair without = throws IndexOutOfRangeException, which prints
					// the usage.
					foreach (string led in w[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
						states[led.Split('=')[0]] = double.Parse(led.Split('=')[1], CultureInfo.InvariantCulture);
					_toy.GetLEDController(w[1]).SetLEDsState(states);
					break;
				case "sound":
					_toy.GetPreloadedSoundController(w[1]).PlaySound(w[2]);
					break;
				case "raw":
					// Looks the alias up generically first: a raw I/O controller takes the
					// command, and any other alias goes through GetRawOutputController.
					IRawIOController rawIO = _toy.GetControllerByAlias<object>(w[1]) as IRawIOController;
					if (rawIO != null)
						rawIO.SendCommand(w[2]);
					else
						_toy.GetRawOutputController(w[1]).SendCommand(w[2]);
					break;
				case "file":
					// The whole file is read into memory and sent to Drives.Storage under its name
					// without folders.
					_toy.GetFileController(w[1]).SendFile(Path.GetFileName(w[2]), Drives.Storage, File.ReadAllBytes(w[2]));
					break;
				case "motor":
					_toy.GetMotorController(w[1]).setState(w[2] == "on" ? State.On : State.Off);
					break;
				case "matrix":
					// Rows are split on commas and cells on single spaces, so "0 1 1,0 1 0" gives
					// [[0,1,1],[0,1,0]]; a doubled space leaves an empty cell that int.Parse
					// rejects.
					_toy.GetDotMatrixController(w[1]).setMatrix(Array.ConvertAll(w[2].Split(','), row => Array.ConvertAll(row.Trim().Split(' '), int.Parse)));
					break;
				case "lcd":
					_toy.GetLCDScreenController(w[1]).setImage(w[2]);
					break;
				case "toy":
					// Substring(3) drops the word toy and passes the rest, its leading space
					// included, to the BLE toy.
					Console.WriteLine(_bleToy != null ? _bleToy.Command(line.Trim().Substring(3)) : "the simulated toy takes its commands in the simulator");
					break;
				case "wait":
					// Runs frames rather than sleeping, so toy events keep being read and printed
					// during the wait.
					_run(float.Parse(w[1], CultureInfo.InvariantCulture));
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("commands: " + USAGE);
					break;
			}
		}
		catch (IndexOutOfRangeException)
		{
			// Raised when a command lacks the alias or argument it indexes.
			Console.WriteLine("commands: " + USAGE);
		}
		catch (Exception e)
		{
			// Any other failure, such as a number that does not parse, is printed with its type,
			// and the loop goes on.
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
		return true;
	}
}
