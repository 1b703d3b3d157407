// Stand-in for a Pritelix BLE toy and the platform's native BLE plug-in. The device becomes the toy
// that the spec given to ConnectToy describes (its controllers and aliases come from that JSON),
// connects on a frame after ConnectToy, keeps and prints what the app sends it, and takes typed
// commands (Command) that it sends to the app as the native plug-in does, through SendMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Pritelix.Platform.Toy;
using Pritelix.Platform.ToyScanner;
using UnityEngine;

namespace BleToy
{
	public class BleToyDevice : IBlePritelixNativeBridgeFactory
	{
		public const string ALIAS = "PritelixToy";
		private const float FILE_BYTES_PER_SECOND = 65536;

		// the RFID tag numbers of the kitchen's items, as its readers report them
		private static readonly Dictionary<string, byte> _TAGS = new Dictionary<string, byte> {
			{ "POT", 1 }, { "PAN", 2 }, { "SPATULA", 3 }, { "CARROT", 4 }, { "BROCCOLI", 5 }, { "KNIFE", 6 }, { "TOMATO", 7 },
			{ "APPLE", 8 }, { "CORN", 9 }, { "EGG", 10 }, { "CHEESE", 11 }, { "PIZZA", 12 }, { "BURGER", 13 }, { "PIE", 14 }
		};

		private readonly List<byte> _board = new List<byte>();
		private readonly List<byte> _stove = new List<byte>();
		// the tag on each hotspot, by "CONTROLLER,HOTSPOT", as the hotspot data last sent says (ALIAS,0|1,HOTSPOT,TAG)
		private readonly Dictionary<string, string> _onHotspot = new Dictionary<string, string>();
		private ScannerBridge _scanner;
		private ToyBridge _toy;
		private string _spec;
		private bool _scanning;

		public bool available = true;
		public string firmwareVersion = "1.0.0";
		public readonly Dictionary<string, double> leds = new Dictionary<string, double>();
		public readonly List<string> commands = new List<string>();
		public byte[] installedFile;

		public bool connected
		{
			get { return _toy != null; }
		}

		public BleToyScannerNativeBridge CreateBleScannerNativeBridge()
		{
			_scanner = new GameObject("PritelixBLEToyScanner").AddComponent<ScannerBridge>();
			_scanner.device = this;
			return _scanner;
		}

		public BlePritelixNativeBridge CreateBleNativeBridge(string toyAlias)
		{
			_toy = new GameObject(toyAlias).AddComponent<ToyBridge>();
			_toy.device = this;
			return _toy;
		}

		/// <summary>
		/// put board|stove ITEM, take board|stove ITEM, faucet on|off, oven open|closed, knob VALUE,
		/// disconnect, reconnect, or data ALIAS,VALUE,... (any controller's data, as the plug-in sends it).
		/// </summary>
		public string Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return "no command";
			switch (words[0])
			{
				case "put":
				case "take":
					if (words.Length < 3 || !_TAGS.ContainsKey(words[2].ToUpperInvariant()) || (words[1] != "board" && words[1] != "stove"))
						return "usage: put|take board|stove " + string.Join("|", new List<string>(_TAGS.Keys).ToArray());
					List<byte> reader = words[1] == "board" ? _board : _stove;
					byte tag = _TAGS[words[2].ToUpperInvariant()];
					reader.Remove(tag);
					if (words[0] == "put")
						reader.Add(tag);
					return _send("AppSpecific," + _tagBytes());
				case "faucet":
					return _send("SwitchFaucet," + (words.Length > 1 && words[1] == "on" ? "0" : "1"));
				case "oven":
					return _send("OvenDoorReader," + (words.Length > 1 && words[1] == "open" ? "1" : "0"));
				case "knob":
					return _send("SwitchStove," + (words.Length > 1 ? words[1] : "0"));
				case "data":
					return _send(line.Trim().Substring(4).Trim());
				case "disconnect":
					available = false;
					return disconnect();
				case "reconnect":
					available = true;
					return "toy on";
				default:
					return "unknown toy command: " + line;
			}
		}

		internal void scan(string spec)
		{
			_spec = spec;
			_scanning = true;
		}

		internal void stopScan()
		{
			_scanning = false;
		}

		/// <summary>The scanner finds the toy on a frame after it was asked to, while the toy is on.</summary>
		internal void update()
		{
			if (!_scanning || !available || connected)
				return;
			_scanning = false;
			Debug.Log("[toy] connected");
			_scanner.gameObject.SendMessage("_PritelixBLEToyScannerToyConnected", ALIAS + ",kitchen");
		}

		internal string controllers()
		{
			return _spec;
		}

		internal string tagOn(string controllerAlias, string hotspot)
		{
			string tag;
			_onHotspot.TryGetValue(controllerAlias + "," + hotspot, out tag);
			return tag ?? string.Empty;
		}

		/// <summary>The file is installed: the toy restarts with the version the file carries.</summary>
		internal void install(byte[] file)
		{
			installedFile = file;
			string version = _versionOf(file);
			Debug.Log("[toy] installed " + file.Length + " bytes, version " + version + "; restarting");
			if (version != null)
				firmwareVersion = version;
			disconnect();
		}

		/// <summary>A firmware file carries its version on its first line, "VERSION x.y.z".</summary>
		private static string _versionOf(byte[] file)
		{
			string head = Encoding.ASCII.GetString(file, 0, Math.Min(file.Length, 64));
			int end = head.IndexOf('\n');
			if (!head.StartsWith("VERSION ") || end < 0)
				return null;
			return head.Substring(8, end - 8).Trim();
		}

		internal string disconnect()
		{
			if (!connected)
				return "toy not connected";
			ToyBridge toy = _toy;
			_toy = null;
			toy.gameObject.SendMessage("_PritelixBLEToyOnNativeDisconnected", ALIAS);
			UnityEngine.Object.Destroy(toy.gameObject);
			return "toy disconnected";
		}

		private string _tagBytes()
		{
			StringBuilder hex = new StringBuilder();
			hex.Append(_board.Count.ToString("X2")).Append(_stove.Count.ToString("X2"));
			foreach (byte b in _board)
				hex.Append(b.ToString("X2"));
			foreach (byte b in _stove)
				hex.Append(b.ToString("X2"));
			return hex.ToString();
		}

		private string _send(string message)
		{
			if (!connected)
				return "toy not connected";
			string[] values = message.Split(',');
			if (values.Length == 4)
				_onHotspot[values[0] + "," + values[2]] = values[1] == "0" ? values[3] : null;
			_toy.gameObject.SendMessage("_PritelixBLEToyOnNativeControllerUpdated", message);
			return "toy sent " + message;
		}

		internal void sendFileProgress(ToyBridge bridge, string controllerAlias, byte[] file)
		{
			bridge.StartCoroutine(_transfer(bridge, controllerAlias, file));
		}

		private System.Collections.IEnumerator _transfer(ToyBridge bridge, string controllerAlias, byte[] file)
		{
			float sent = 0;
			while (sent < file.Length)
			{
				yield return null;
				sent = Math.Min(file.Length, sent + FILE_BYTES_PER_SECOND * Time.deltaTime);
				int percent = (int)(100L * (long)sent / Math.Max(1, file.Length));
				bridge.gameObject.SendMessage("_PritelixBLEToyOnNativeControllerUpdated",
					string.Format(CultureInfo.InvariantCulture, "{0},_ProgressUpdateEvent,{1},{2},{3}", controllerAlias, percent, (int)sent, file.Length));
			}
			bridge.gameObject.SendMessage("_PritelixBLEToyOnNativeControllerUpdated", controllerAlias + ",_TransferCompleteEvent");
			yield return null;
			install(file);
		}
	}

	public class ScannerBridge : BleToyScannerNativeBridge
	{
		internal BleToyDevice device;

		public override int PritelixBLEToyScannerConnectToys(string config, uint maxToys)
		{
			device.scan(config);
			return 0;
		}

		public override int PritelixBLEToyScannerConnectToy(string config)
		{
			device.scan(config);
			return 0;
		}

		public override int PritelixBLEToyScannerStop()
		{
			device.stopScan();
			return 0;
		}

		private void Update()
		{
			device.update();
		}
	}

	public class ToyBridge : BlePritelixNativeBridge
	{
		internal BleToyDevice device;

		public override int PritelixBLEToyDisconnect(string alias)
		{
			device.disconnect();
			return 0;
		}

		public override int PritelixBLEToyUpdateLEDs(string toyAlias, string controllerAlias, Dictionary<string, double> newLEDStates)
		{
			foreach (KeyValuePair<string, double> led in newLEDStates)
				device.leds[led.Key] = led.Value;
			Debug.Log("[toy] leds " + _join(device.leds));
			return 0;
		}

		public override int PritelixBLEToyPlayPreloadedSound(string toyAlias, string controllerAlias, string songName)
		{
			Debug.Log("[toy] " + controllerAlias + " plays " + songName);
			return 0;
		}

		public override int PritelixBLEToySendFile(string toyAlias, string fileControllerAlias, string fileName, int drive, byte[] file)
		{
			Debug.Log("[toy] receiving " + fileName + " (" + file.Length + " bytes) on drive " + (Drives)drive);
			device.sendFileProgress(this, fileControllerAlias, file);
			return 0;
		}

		public override int PritelixBLEToyFormatDrive(string toyAlias, string fileControllerAlias, int drive)
		{
			Debug.Log("[toy] formatted drive " + (Drives)drive);
			gameObject.SendMessage("_PritelixBLEToyOnNativeControllerUpdated", fileControllerAlias + ",_FormatCompleteEvent");
			return 0;
		}

		public override string PritelixBLEToyGetControllers(string alias)
		{
			return device.controllers();
		}

		public override string PritelixBLEToyGetElementOnHotspot(string toyAlias, string hotspotControllerAlias, string hotspot)
		{
			return device.tagOn(hotspotControllerAlias, hotspot);
		}

		public override string PritelixBLEToyGetSecureSerialNumber(string toyAlias)
		{
			return "0000";
		}

		public override string PritelixBLEToyGetFirmwareVersion(string toyAlias)
		{
			return device.firmwareVersion;
		}

		public override int PritelixBLEToyUpdateRawOutputControllerWithData(string toyAlias, string controllerAlias, byte[] rawData)
		{
			Debug.Log("[toy] " + controllerAlias + " data " + BitConverter.ToString(rawData));
			return 0;
		}

		public override int PritelixBLEToySendCommandToRawOutputController(string toyAlias, string controllerAlias, string command)
		{
			Debug.Log("[toy] " + controllerAlias + " command " + command);
			return 0;
		}

		public override int PritelixBLEToyUpdateRawIOControllerWithData(string toyAlias, string controllerAlias, byte[] rawData)
		{
			Debug.Log("[toy] " + controllerAlias + " data " + BitConverter.ToString(rawData));
			return 0;
		}

		public override int PritelixBLEToySendCommandToRawIOController(string toyAlias, string controllerAlias, string command)
		{
			device.commands.Add(command);
			Debug.Log("[toy] " + controllerAlias + " command " + command);
			return 0;
		}

		private static string _join(Dictionary<string, double> states)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, double> state in states)
				parts.Add(state.Key + "=" + state.Value.ToString(CultureInfo.InvariantCulture));
			return string.Join(" ", parts.ToArray());
		}
	}
}
