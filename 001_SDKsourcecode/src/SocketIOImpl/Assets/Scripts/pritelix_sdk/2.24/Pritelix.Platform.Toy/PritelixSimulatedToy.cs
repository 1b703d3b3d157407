/*
 * Represents a toy driven by a remote simulator over a TCP socket that is already connected. The
 * constructor sends a length-delimited AppIdentifyMessage at once, and after that each UnityUpdate
 * event drains all buffered data from the stream. The first frame read is the pairing response,
 * which carries the toy config used to build controllers and switches the state to paired. Later
 * frames are unwrapped from SimToAppMessage and routed by alias to the matching simulated
 * controller. A lost connection or any read failure moves to the disconnected state, unhooks the
 * update handler and closes the stream.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using MiniJSON;
using Pritelix.Platform.Toy.Simulated;
using Com.Pritelix.Platform.Creator.Protocol;
using SilentOrbit.ProtocolBuffers;
using UnityEngine;

namespace Pritelix.Platform.Toy
{
	/// <summary>
	/// This class represents a simulated Pritelix toy.
	/// An communication is maintained with the remote java simulator
	/// So every event on the toy is replayed on the simulator and
	/// every change in the simulator will reflect in the toy.
	/// </summary>
	public class PritelixSimulatedToy: PritelixToy
	{

		/// <summary>
		/// Only WAITING_PAIRING and PAIRED accept socket data, and nothing moves the state back out
		/// of DISCONNECTED.
		/// </summary>
		private enum SimulatedToyState
		{
			WAITING_PAIRING,
			PAIRED,
			DISCONNECTED
		}

		/// <summary>
		/// Gives each instance a distinct base name, such as PritelixSimulatedToy0 and then
		/// PritelixSimulatedToy1.
		/// </summary>
		private static int _toysCounter = 0;
		internal const String PRITELIX_SDK_VERSION = "Pritelix Unity SDK V2.24.0";

		private readonly String _deviceName;
		private Socket _server;
		private String _simulationId;
		private Action<PritelixSimulatedToy> _pairedHandler;
		private SimulatedToyState _currState;
		private NetworkStream _serverStream;
		/// <summary>
		/// Reads the same network stream; incoming frames are decoded through this reader, while
		/// writes go to _serverStream directly.
		/// </summary>
		private PositionStream _serverStreamReader;
		private SimulatedToyUnityHelper _simulatedToyUnityHelper;


		internal PritelixSimulatedToy(String projectId, String deviceName, Socket server, Action<PritelixSimulatedToy> pairedHandler, SimulatedToyUnityHelper simulatedToyUnityHelper)
			: base("PritelixSimulatedToy" + _toysCounter++, new SimulatedToyControllerFactory())
		{
			_deviceName = deviceName;
			_currState = SimulatedToyState.WAITING_PAIRING;
			_server = server;
			_serverStream = new NetworkStream(_server);
			_serverStreamReader = new PositionStream(_serverStream);
			_pairedHandler = pairedHandler;
			_simulatedToyUnityHelper = simulatedToyUnityHelper;
			// Subscribing here ties all socket reads to the helper's UnityUpdate event rather than
			// to socket callbacks.
			_simulatedToyUnityHelper.UnityUpdate += handleUnityUpdate;
			// Identify is sent last, after the stream and the update handler exist, so the pairing
			// reply is read on a later update.
			identifyToSimulator(projectId);
		}

		private void handleUnityUpdate(object sender, EventArgs e)
		{
			// This check comes before any read; handleDisconnected unsubscribes, so this handler
			// stops running after one disconnect.
			if (!_server.Connected)
			{
				Debug.Log("Disconnected from the server");
				this.handleDisconnected();
				return;
			}
			try
			{
				// Loops while bytes are buffered, so several frames that arrived between updates
				// are all handled in one update.
				while (_serverStream.DataAvailable)
				{
					this.handleSocketData();
				}
			}
			catch (Exception ex)
			{
				// Any exception from decoding or from a controller handler ends the connection,
				// including a failed pairing thrown by handlePairedResponse.
				Debug.LogError("Failed to desieralize message " + ex);
				this.handleDisconnected();
			}
		}

		private void identifyToSimulator(String projectId)
		{
			AppIdentifyMessage appIdentify = new AppIdentifyMessage();
			appIdentify.ProtocolVersion = new ProtocolVersion().Current;
			appIdentify.ClientName = _deviceName;
			appIdentify.ProjectId = projectId;
			appIdentify.SdkVersion = PRITELIX_SDK_VERSION;
			// Length-delimited framing matches the reads on this side, where every incoming frame
			// is also read with DeserializeLengthDelimited.
			AppIdentifyMessage.SerializeLengthDelimited(_serverStream, appIdentify);
			_serverStream.Flush();
		}

		private void createControllers(String toyConfig)
		{
			Dictionary<string, object> root = (Dictionary<string, object>)Json.Deserialize(toyConfig);
			string version = (string) root["version"];
			// Only versions starting with "2." pass; for example "2.1" is accepted, while "3.0" or
			// a JSON null throws.
			if (version == null || !version.StartsWith("2."))
			{
				throw new ToyException("PritelixSimulatedToy: supporting version 2.x, received unsupported version: " + version);
			}
			List<object> controllers = (List<object>)root["controllers"];
			// Each entry must carry string alias and type fields, and controllers are registered
			// through AddController in the order listed.
			foreach (Dictionary<string, object> controllerInfo in controllers)
			{
				string alias = (string)controllerInfo["alias"];
				string type = (string)controllerInfo["type"];
				this.AddController(alias, type);
			}
		}

		private void handleSocketData()
		{
			switch (_currState)
			{
				// Before pairing, the next frame is decoded as a PairedResponseToApp rather than
				// as the general container.
				case SimulatedToyState.WAITING_PAIRING:
					this.handlePairedResponse();
					break;
				case SimulatedToyState.PAIRED:
					this.handleApplicationMessage();
					break;
				default:
					throw new InvalidOperationException("Toy " + this + " receive data from socket when in unknown state " + _currState);
			}
		}


		private void handleApplicationMessage()
		{
			SimToAppMessage container = SimToAppMessage.DeserializeLengthDelimited(_serverStreamReader);
			handleMessage(container);
		}

		/// <summary>
		/// The state switches to PAIRED before controllers are built and the paired callback fires,
		/// so frames read after this one in the same drain loop go to handleApplicationMessage.
		/// </summary>
		private void handlePairedResponse()
		{
			PairedResponseToApp pairedMessage = PairedResponseToApp.DeserializeLengthDelimited(_serverStreamReader);
			if (!pairedMessage.IsPaired)
			{
				throw new ToyException(String.Format("Toy {0} was unable to pair with simulator: {1}", this, pairedMessage.ErrorMessage));
			}
			_simulationId = pairedMessage.SimulationSessionID;
			_currState = SimulatedToyState.PAIRED;
			createControllers(pairedMessage.ToyConfig);
			_pairedHandler(this);
		}


		/// <summary>
		/// Each sub-message names its target controller. Raw input and raw IO use ControllerAlias
		/// instead of Alias. The chosen sub-message is passed on untyped, and the controller casts
		/// it.
		/// </summary>
		private void handleMessage(SimToAppMessage container)
		{
			string alias;
			object message;
			switch (container.Type)
			{
				case SimToAppMessageType.UPDATE_BUTTON_STATE:
					alias = container.UpdateButtonStateMessage.Alias;
					message = container.UpdateButtonStateMessage;
					break;
				case SimToAppMessageType.UPDATE_PIEZO:
					alias = container.UpdatePiezoMessage.Alias;
					message = container.UpdatePiezoMessage;
					break;
				case SimToAppMessageType.UPDATE_CONTINUOUS_TILT:
					alias = container.UpdateContinuousTiltMessage.Alias;
					message = container.UpdateContinuousTiltMessage;
					break;
				case SimToAppMessageType.CHANGE_DISCRETE_TILT:
					alias = container.ChangeDiscreteTiltMessage.Alias;
					message = container.ChangeDiscreteTiltMessage;
					break;
				case SimToAppMessageType.UPDATE_HOTSPOT:
					alias = container.UpdateHotspotMessage.Alias;
					message = container.UpdateHotspotMessage;
					break;
				case SimToAppMessageType.UPDATE_RFID:
					alias = container.UpdateRFIDMessage.Alias;
					message = container.UpdateRFIDMessage;
					break;
				case SimToAppMessageType.SHAKE:
					alias = container.ShakeMessage.Alias;
					message = container.ShakeMessage;
					break;
				case SimToAppMessageType.UPDATE_POTENTIOMETER:
					alias = container.UpdatePotentiometerMessage.Alias;
					message = container.UpdatePotentiometerMessage;
					break;
				case SimToAppMessageType.COLOR_RECOGNIZED:
					alias = container.ColorRecognizedMessage.Alias;
					message = container.ColorRecognizedMessage;
					break;
				case SimToAppMessageType.UPDATE_RAW_INPUT:
					alias = container.UpdateRawInputMessage.ControllerAlias;
					message = container.UpdateRawInputMessage;
					break;
				case SimToAppMessageType.UPDATE_RAW_IO:
					alias = container.UpdateRawIOMessage.ControllerAlias;
					message = container.UpdateRawIOMessage;
					break;
				default:
					throw new ToyException("Unknown client message type " + container.Type);
			}
			handleMessageInToyController(alias, message);
		}

		private void handleMessageInToyController(string controllerAlias, object message)
		{
			// The alias must name a controller built from the toy config in createControllers.
			ISimulatedToyControllerMessageReceiver controllerMessageReceiver =
				GetControllerByAlias<ISimulatedToyControllerMessageReceiver>(controllerAlias);
			controllerMessageReceiver.handleMessage(message);
		}

		private void handleDisconnected()
		{
			// This is captured before the state is overwritten, so OnDisconnected is raised only
			// for a toy that had paired, and a failed pairing closes quietly.
			bool wasPaired = _currState == SimulatedToyState.PAIRED;
			_currState = SimulatedToyState.DISCONNECTED;
			_simulatedToyUnityHelper.UnityUpdate -= handleUnityUpdate;
			_serverStream.Close();
			if (wasPaired)
			{
				OnDisconnected();
			}
		}

		internal void SendMessage(AppToSimMessage container)
		{
			// Messages sent before pairing or after a disconnect are dropped without any error.
			if (_currState == SimulatedToyState.PAIRED)
			{
				AppToSimMessage.SerializeLengthDelimited(_serverStream, container);
			}
		}

		/// <summary>
		/// Closing the socket makes Connected false, so the next update runs handleDisconnected.
		/// </summary>
		public void disconnect()
		{
			_server.Close();
		}
	}
}
