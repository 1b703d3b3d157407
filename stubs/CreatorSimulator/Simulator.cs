// Stand-in for the Pritelix Creator simulator service: the Creator's web page that simulates a toy of a
// project for an app built with the SDK. It answers POST /api/simulator_endpoint with its own address and
// port (127.0.0.1), accepts the app's TCP link there, reads its AppIdentifyMessage, pairs it with the toy
// configuration it was given (the ToyConfig JSON), sends the app a SimToAppMessage for each typed command
// (Command) and prints every AppToSimMessage the app sends. Messages are the SDK's own classes, framed as
// the SDK frames them (a varint length, then the protobuf bytes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using Com.Pritelix.Platform.Creator.Protocol;
using SilentOrbit.ProtocolBuffers;

namespace CreatorSimulator
{
	public class Simulator : IDisposable
	{
		private readonly string _toyConfig;
		private readonly HttpListener _http = new HttpListener();
		private readonly TcpListener _link = new TcpListener(IPAddress.Loopback, 0);
		private readonly object _lock = new object();
		private TcpClient _app;
		private NetworkStream _stream;
		private int _sessions;

		/// <summary>What the app sent, in order.</summary>
		public readonly List<AppToSimMessage> received = new List<AppToSimMessage>();
		/// <summary>While true the endpoint answers 503 (no simulator open for the project).</summary>
		public bool endpointError;
		public string address;

		public Simulator(string toyConfig)
		{
			_toyConfig = toyConfig;
		}

		public bool paired
		{
			get { return _stream != null; }
		}

		/// <summary>Listens on 127.0.0.1: HTTP on the port (0: a free one), the toy link on a free one.</summary>
		public void Start(int port)
		{
			_link.Start();
			if (port == 0)
			{
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			address = "http://127.0.0.1:" + port;
			_http.Prefixes.Add(address + "/");
			_http.Start();
			new Thread(_answerEndpoint) { IsBackground = true }.Start();
			new Thread(_acceptLinks) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			_http.Close();
			_link.Stop();
			lock (_lock)
			{
				if (_app != null)
					_app.Close();
				_stream = null;
			}
		}

		private void _answerEndpoint()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = _http.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				int status = 200;
				string answer;
				try
				{
					string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/api/simulator_endpoint")
					{
						status = 404;
						answer = "{\"error\": \"not found\"}";
					}
					else
					{
						JsonElement request = JsonDocument.Parse(body).RootElement;
						_print("endpoint asked by " + request.GetProperty("clientName").GetString() + " for project " + request.GetProperty("projectId").GetString()
							+ " (protocol " + request.GetProperty("protocolVersion").GetString() + ", " + request.GetProperty("sdkVersion").GetString() + ")");
						if (endpointError)
						{
							status = 503;
							answer = "{\"error\": \"no simulator is open for this project\"}";
						}
						else
							answer = "{\"address\": \"127.0.0.1\", \"port\": " + ((IPEndPoint)_link.LocalEndpoint).Port + "}";
					}
				}
				catch (Exception e)
				{
					status = 400;
					answer = "{\"error\": \"bad request\"}";
					_print("bad endpoint request: " + e.Message);
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		/// <summary>One app at a time: a new link replaces the last.</summary>
		private void _acceptLinks()
		{
			while (true)
			{
				TcpClient app;
				try
				{
					app = _link.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				new Thread(() => _serve(app)) { IsBackground = true }.Start();
			}
		}

		private void _serve(TcpClient app)
		{
			NetworkStream stream = app.GetStream();
			PositionStream reader = new PositionStream(stream);
			try
			{
				AppIdentifyMessage identify = AppIdentifyMessage.DeserializeLengthDelimited(reader);
				_print("app " + identify.ClientName + " links for project " + identify.ProjectId + " (protocol " + identify.ProtocolVersion + ", " + identify.SdkVersion + ")");
				lock (_lock)
				{
					if (_app != null)
						_app.Close();
					_app = app;
					_stream = stream;
					PairedResponseToApp.SerializeLengthDelimited(stream, new PairedResponseToApp {
						IsPaired = true, SimulationSessionID = "session-" + ++_sessions, ToyConfig = _toyConfig });
				}
				_print("paired, session-" + _sessions);
				while (true)
				{
					AppToSimMessage message = AppToSimMessage.DeserializeLengthDelimited(reader);
					lock (received)
						received.Add(message);
					_print(describe(message));
				}
			}
			catch (Exception)
			{
				lock (_lock)
					if (_app == app)
					{
						_app = null;
						_stream = null;
						_print("the app's link closed");
					}
				app.Close();
			}
		}

		public static string describe(AppToSimMessage message)
		{
			switch (message.Type)
			{
				case AppToSimMessageType.SET_LEDS_STATE:
					List<string> leds = new List<string>();
					foreach (LEDState led in message.SetLEDsStateMessage.LedsState)
						leds.Add(led.Alias + "=" + led.Brightness.ToString(CultureInfo.InvariantCulture));
					return "leds " + message.SetLEDsStateMessage.Alias + ": " + string.Join(" ", leds.ToArray());
				case AppToSimMessageType.PLAY_PRELOADED_SOUND:
					return "sound " + message.PlayPreloadedSoundMessage.Alias + ": " + message.PlayPreloadedSoundMessage.SongName;
				case AppToSimMessageType.UPDATE_DATA:
					return message.GenericMessage.ControllerType + " " + message.GenericMessage.ControllerAlias + ": " + message.GenericMessage.Data;
				case AppToSimMessageType.RAW_OUTPUT:
					return "rawoutput " + message.RawOutputMessage.ControllerAlias + ": " + _raw(message.RawOutputMessage.Command, message.RawOutputMessage.Data);
				case AppToSimMessageType.RAW_IO:
					return "rawio " + message.RawIOMessage.ControllerAlias + ": " + _raw(message.RawIOMessage.Command, message.RawIOMessage.Data);
				default:
					return "message of type " + message.Type;
			}
		}

		private static string _raw(string command, byte[] data)
		{
			return command != null ? "command " + command : "data " + BitConverter.ToString(data ?? new byte[0]);
		}

		public const string USAGE = "button ALIAS down|up, piezo ALIAS VALUE, potentiometer ALIAS VALUE, rfid ALIAS read|remove READER TAG, "
			+ "hotspot ALIAS attach|detach HOTSPOT TAG, tilt ALIAS right|left|up|down|center right|left|up|down|center, "
			+ "ctilt ALIAS HORIZONTAL VERTICAL, shake ALIAS, color ALIAS READER COLOR, rawinput ALIAS HEX, rawio ALIAS HEX, endpoint ok|error";

		/// <summary>Sends the app the message that the typed command describes; says what it did.</summary>
		public string Command(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return "commands: " + USAGE;
			if (w.Length == 2 && w[0] == "endpoint")
			{
				endpointError = w[1] == "error";
				return "the endpoint answers " + (endpointError ? "503" : "200");
			}
			SimToAppMessage m = new SimToAppMessage();
			try
			{
				switch (w[0] + "/" + w.Length)
				{
					case "button/3":
						m.Type = SimToAppMessageType.UPDATE_BUTTON_STATE;
						m.UpdateButtonStateMessage = new UpdateButtonStateMessage { Alias = w[1], State = w[2] == "down" };
						break;
					case "piezo/3":
						m.Type = SimToAppMessageType.UPDATE_PIEZO;
						m.UpdatePiezoMessage = new UpdatePiezoMessage { Alias = w[1], Value = int.Parse(w[2]) };
						break;
					case "potentiometer/3":
						m.Type = SimToAppMessageType.UPDATE_POTENTIOMETER;
						m.UpdatePotentiometerMessage = new UpdatePotentiometerMessage { Alias = w[1], Value = int.Parse(w[2]) };
						break;
					case "rfid/5":
						m.Type = SimToAppMessageType.UPDATE_RFID;
						m.UpdateRFIDMessage = new UpdateRFIDMessage { Alias = w[1], Rfid = w[3], Tag = w[4],
							Type = w[2] == "read" ? UpdateRFIDType.TAG_UPDATE_READ : UpdateRFIDType.TAG_UPDATE_REMOVE };
						break;
					case "hotspot/5":
						m.Type = SimToAppMessageType.UPDATE_HOTSPOT;
						m.UpdateHotspotMessage = new UpdateHotspotMessage { Alias = w[1], Hotspot = w[3], Tag = w[4],
							Type = w[2] == "attach" ? UpdateHotspotType.TAG_UPDATE_ATTACH : UpdateHotspotType.TAG_UPDATE_DETACH };
						break;
					case "tilt/4":
						m.Type = SimToAppMessageType.CHANGE_DISCRETE_TILT;
						m.ChangeDiscreteTiltMessage = new ChangeDiscreteTiltMessage { Alias = w[1], Horizontal = _tilt(w[2]), Vertical = _tilt(w[3]) };
						break;
					case "ctilt/4":
						m.Type = SimToAppMessageType.UPDATE_CONTINUOUS_TILT;
						m.UpdateContinuousTiltMessage = new UpdateContinuousTiltMessage { Alias = w[1],
							HorizontalAngle = double.Parse(w[2], CultureInfo.InvariantCulture), VerticalAngle = double.Parse(w[3], CultureInfo.InvariantCulture) };
						break;
					case "shake/2":
						m.Type = SimToAppMessageType.SHAKE;
						m.ShakeMessage = new ShakeMessage { Alias = w[1] };
						break;
					case "color/4":
						m.Type = SimToAppMessageType.COLOR_RECOGNIZED;
						m.ColorRecognizedMessage = new ColorRecognizedMessage { Alias = w[1], Reader = w[2], Color = w[3] };
						break;
					case "rawinput/3":
						m.Type = SimToAppMessageType.UPDATE_RAW_INPUT;
						m.UpdateRawInputMessage = new UpdateRawInputMessage { ControllerAlias = w[1], Data = Convert.FromHexString(w[2]) };
						break;
					case "rawio/3":
						m.Type = SimToAppMessageType.UPDATE_RAW_IO;
						m.UpdateRawIOMessage = new UpdateRawIOMessage { ControllerAlias = w[1], Data = Convert.FromHexString(w[2]) };
						break;
					default:
						return "commands: " + USAGE;
				}
			}
			catch (Exception)
			{
				return "commands: " + USAGE;
			}
			lock (_lock)
			{
				if (_stream == null)
					return "no app is linked";
				try
				{
					SimToAppMessage.SerializeLengthDelimited(_stream, m);
				}
				catch (IOException)
				{
					return "the app's link closed";
				}
			}
			return "sent " + line.Trim();
		}

		private static DiscreteTiltType _tilt(string direction)
		{
			return (DiscreteTiltType)Enum.Parse(typeof(DiscreteTiltType), "TILT_" + direction.ToUpperInvariant());
		}

		private static void _print(string what)
		{
			Console.WriteLine("[creator] " + what);
		}
	}
}
