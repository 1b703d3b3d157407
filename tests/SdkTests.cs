/*
 * SDK tests connect a toy described by the TOY JSON, either through a loopback Simulator
 * ("simulated") or through Host.toy ("ble"). They subscribe to each controller's events and record
 * each event as text in _events. Theories run each scenario on both paths and expect the same
 * events. The constructor resets shared statics, and Dispose disconnects a simulated toy and
 * disposes the simulator. Tests wait through _until, which runs engine frames until a condition
 * holds or five wall-clock seconds have passed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using CreatorSimulator;
using Pritelix.Platform.Toy;
using Pritelix.Platform.ToyScanner;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK as a library: a toy connected through the Creator simulator stand-in on loopback ("simulated"),
/// or through the BLE toy stand-in ("ble"), with the same controllers.
/// </summary>
public class SdkTests : IDisposable
{
	/// <summary>
	/// The aliases declared here are the names _connect uses to look up each controller.
	/// </summary>
	private const string TOY = @"{""version"":""2.0.0"",""controllers"":[{""alias"":""Faucet"",""type"":""button""},{""alias"":""Acc"",""type"":""accelerometer""},
		{""alias"":""Board"",""type"":""hotspot""},{""alias"":""Reader"",""type"":""rfid""},{""alias"":""LEDs"",""type"":""led""},{""alias"":""Sound"",""type"":""preloadedsound""}]}";
	/// <summary>
	/// Events are recorded in the order they arrive, and the assertions compare that order.
	/// </summary>
	private readonly List<string> _events = new List<string>();
	/// <summary>
	/// This stays null on the BLE path, and _input uses that to choose how to send data.
	/// </summary>
	private Simulator _simulator;
	/// <summary>
	/// Set by the Connected handler; while it is null, the toy has not connected.
	/// </summary>
	private PritelixToy _toy;

	public SdkTests()
	{
		// Host.Reset makes a new Host.toy and points the BLE scanner factory at it.
		Host.Reset();
	}

	public void Dispose()
	{
		// Only a simulated toy is disconnected here.
		if (_toy is PritelixSimulatedToy)
			((PritelixSimulatedToy)_toy).disconnect();
		if (_simulator != null)
			_simulator.Dispose();
	}

	[Theory, InlineData("simulated"), InlineData("ble")]
	public void PairsAndAButtonGoesDownThenUp(string path)
	{
		_connect(path);
		// On the BLE path a button is sent as its alias followed by 0 for down or 1 for up.
		_input("button Faucet down", "Faucet,0");
		_input("button Faucet up", "Faucet,1");

		Assert.Equal(new[] { "Faucet down", "Faucet up" }, _events);
	}

	[Theory, InlineData("simulated"), InlineData("ble")]
	public void AnRfidTagIsReadThenRemoved(string path)
	{
		_connect(path);
		_input("rfid Reader read ReaderA Tomato", "Reader,0,Tomato,ReaderA");
		_input("rfid Reader remove ReaderA Tomato", "Reader,1,Tomato,ReaderA");

		Assert.Equal(new[] { "Reader read Tomato on ReaderA", "Reader removed Tomato from ReaderA" }, _events);
	}

	[Theory, InlineData("simulated"), InlineData("ble")]
	public void AContinuousTiltThenAShake(string path)
	{
		_connect(path);
		_input("ctilt Acc 12 -3", "Acc,_ContinuousTiltEvent,12,-3");
		_input("shake Acc", "Acc,_ShakeEvent");

		Assert.Equal(new[] { "Acc tilt 12 -3", "Acc shake" }, _events);
	}

	[Fact]
	public void ATiltWithDecimalsReadsTheSameUnderACommaDecimalLocale()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// fr-FR uses a comma as its decimal separator, so "12.5" would be misread if the data were
		// parsed with the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try
		{
			_connect("ble");
			// No simulator command is passed because the BLE path is used.
			_input(null, "Acc,_ContinuousTiltEvent,12.5,-3");
		}
		finally
		{
			// Restoring in finally keeps the French culture from reaching other tests, even when
			// an assertion fails.
			CultureInfo.CurrentCulture = culture;
		}

		Assert.Equal(new[] { "Acc tilt 12.5 -3" }, _events);
	}

	[Theory, InlineData("simulated"), InlineData("ble")]
	public void AHotspotAttachIsWhatGetTagOnHotspotGives(string path)
	{
		_connect(path);
		_input("hotspot Board attach Left Carrot", "Board,0,Left,Carrot");

		Assert.Equal(new[] { "Board attached Carrot on Left" }, _events);
		Assert.Equal("Carrot", _toy.GetHotspotController("Board").GetTagOnHotspot("Left"));
	}

	[Fact]
	public void LedsAndAPreloadedSoundArriveAtTheSimulator()
	{
		_connect("simulated");
		_toy.GetLEDController("LEDs").SetLEDsState(new Dictionary<string, double> { { "Stove", 0.5 }, { "Oven", 1 } });
		_toy.GetPreloadedSoundController("Sound").PlaySound("Boil");

		// Waits until both messages have reached the simulator before their descriptions are
		// compared.
		Assert.True(_until(() => _simulator.received.Count == 2));
		Assert.Equal(new[] { "leds LEDs: Stove=0.5 Oven=1", "sound Sound: Boil" }, _simulator.received.ConvertAll(Simulator.describe));
	}

	[Fact]
	public void TheEndpointsErrorAnswerLeavesTheToyUnconnected_ATryAfterItConnects()
	{
		_simulator = new Simulator(TOY);
		_simulator.Start(0);
		_simulator.Command("endpoint error");
		StringWriter log = new StringWriter();
		// TextWriter.Synchronized locks on the writer it returns, so locking on errors below keeps
		// each read of log from overlapping a write.
		TextWriter errors = TextWriter.Synchronized(log);
		TextWriter stderr = Console.Error;
		Console.SetError(errors);
		try
		{
			PritelixSimulatedToyScanner.SimulatedToyScanner.Connected += (s, e) => _toy = e.Toy;
			PritelixSimulatedToyScanner.SimulatedToyScanner.ConnectToy("tests", _simulator.address);
			// Waits until the "(503)" error answer is written to the error output.
			Assert.True(_until(() => { lock (errors) return log.ToString().Contains("(503)"); }));
			// Extra frames give any late connection a chance to show up before the test checks
			// that none happened.
			Host.Frames(10);
		}
		finally
		{
			Console.SetError(stderr);
		}

		Assert.Null(_toy);
		Assert.False(_simulator.paired);

		// The handler added above is still subscribed, so this second attempt sets _toy once it
		// connects.
		_simulator.Command("endpoint ok");
		PritelixSimulatedToyScanner.SimulatedToyScanner.ConnectToy("tests", _simulator.address);
		Assert.True(_until(() => _toy != null));
	}

	/// <summary>Connects the toy that TOY describes and records its controllers' events.</summary>
	private void _connect(string path)
	{
		// The handler is subscribed before ConnectToy is called, so a connection on either path is
		// captured.
		ConnectEventHandler connected = (s, e) => _toy = e.Toy;
		if (path == "simulated")
		{
			_simulator = new Simulator(TOY);
			_simulator.Start(0);
			PritelixSimulatedToyScanner.SimulatedToyScanner.Connected += connected;
			PritelixSimulatedToyScanner.SimulatedToyScanner.ConnectToy("tests", _simulator.address);
		}
		else
		{
			PritelixBleToyScannerFactory.Scanner.Connected += connected;
			// The BLE scanner takes the TOY JSON directly.
			PritelixBleToyScannerFactory.Scanner.ConnectToy(TOY);
		}
		Assert.True(_until(() => _toy != null));
		IButtonController faucet = _toy.GetButtonController("Faucet");
		faucet.Down += (s, e) => _events.Add("Faucet down");
		faucet.Up += (s, e) => _events.Add("Faucet up");
		IRFIDController reader = _toy.GetRFIDController("Reader");
		reader.TagAttached += (s, e) => _events.Add("Reader read " + e.Tag + " on " + e.Reader);
		reader.TagDetached += (s, e) => _events.Add("Reader removed " + e.Tag + " from " + e.Reader);
		IAccelerometerController acc = _toy.GetAccelerometerController("Acc");
		// InvariantCulture keeps a dot as the decimal separator, even while the fr-FR test has
		// changed the current culture.
		acc.ContinousTiltUpdated += (s, e) => _events.Add(string.Format(CultureInfo.InvariantCulture, "Acc tilt {0} {1}", e.HorizontalAngle, e.VerticalAngle));
		acc.ShakeOccured += (s, e) => _events.Add("Acc shake");
		_toy.GetHotspotController("Board").Attached += (s, e) => _events.Add("Board attached " + e.Tag + " on " + e.Hotspot);
	}

	/// <summary>The toy sends that (the simulator's command, or the BLE toy's data); frames run until an event arrives.</summary>
	private void _input(string simulated, string ble)
	{
		// Counts the events so far, so the wait below succeeds only once a new one arrives.
		int before = _events.Count;
		if (_simulator != null)
			_simulator.Command(simulated);
		else
			Host.toy.Command("data " + ble);
		Assert.True(_until(() => _events.Count > before));
	}

	/// <summary>Runs frames, as the player does, until done or five seconds have passed on the wall clock.</summary>
	private static bool _until(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < 5)
		{
			Engine.Frame();
			// The 2 ms sleep keeps the loop from spinning while the wall clock advances.
			Thread.Sleep(2);
		}
		// Checks once more, so a condition that becomes true just as time runs out still counts.
		return done();
	}
}
