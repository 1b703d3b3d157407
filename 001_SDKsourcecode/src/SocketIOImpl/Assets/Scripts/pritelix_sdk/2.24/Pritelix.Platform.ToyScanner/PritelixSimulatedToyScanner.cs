/*
 * Singleton that connects the app to a simulated toy in two steps. It POSTs a JSON description of
 * the app to the creator service to learn the simulator's host and port. It then opens a TCP
 * connection there and creates a PritelixSimulatedToy on it. Both steps finish on async callbacks,
 * and the toy waits in a list until it reports pairing, which raises Connected. _server also
 * serves as the busy flag: it is non-null while an attempt is in progress and cleared on failure
 * or after pairing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using MiniJSON;
using Com.Pritelix.Platform.Creator.Protocol;

using Pritelix.Platform.Toy;
using Pritelix.Platform.Toy.Simulated;
using UnityEngine;

namespace Pritelix.Platform.ToyScanner
{
	
	/// <summary>
	/// This class contains all the interface for discovering, and connecting to simulated toys from remote os.
	/// </summary>
	public class PritelixSimulatedToyScanner 
	{
		private const String DEFAULT_CREATOR_ADDRESS = "http://creator.example";
		/// <summary>
		/// Read when the scanner is created, and the same name goes into both the HTTP body and the
		/// toy's identify message.
		/// </summary>
		private readonly String _deviceName = SystemInfo.deviceName;
		private Socket _server;
		private String _remoteIP;
		private int _remotePort;
		private String _projectId;
		private String _creatorAddress;
		private SimulatedToyUnityHelper _simulatedToyUnityHelper;
		private HttpWebRequest getSimulatorAddressRequest;
		private GameObject _unityHelperObject;
		/// <summary>
		/// Created on first access to SimulatedToyScanner.
		/// </summary>
		private static PritelixSimulatedToyScanner _pritelixSimulatedToyScanner;
		
		private PritelixSimulatedToyScanner()
		{
			_waitingForPair = new List<PritelixSimulatedToy>();
		}


		/// <summary>
		/// Singleton instance.
		/// </summary>
		/// <value>Singleton instance.</value>
		public static PritelixSimulatedToyScanner SimulatedToyScanner
		{
			get
			{
				if (_pritelixSimulatedToyScanner == null)
				{
					_pritelixSimulatedToyScanner = new PritelixSimulatedToyScanner();
				}
				return _pritelixSimulatedToyScanner;
			}
		}

		private event ConnectEventHandler _connectedDelegateInvoker;

		/// <summary>
		/// Occurs when a connection has been successfully established with a Pritelix Toy.
		/// </summary>
		public event ConnectEventHandler Connected
		{
			// Adds and removes go through methods marked Synchronized, which lock on this
			// instance.
			add { AddHandlerToConnectedInvoker(value); }
			remove { RemoveHandlerFromConnectedInvoker(value); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void AddHandlerToConnectedInvoker(ConnectEventHandler handler)
		{
			_connectedDelegateInvoker += handler;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromConnectedInvoker(ConnectEventHandler handler)
		{
			_connectedDelegateInvoker -= handler;
		}

		/// <summary>
		/// Create a connection to the simulator service of the supplied Pritelix project.
		/// Once a simulator is connected to the project the toy will be connected.
		/// </summary>
		/// <param name="projectId">Project identifier.</param>
		public void ConnectToy(String projectId)
		{
			ConnectToy(projectId, DEFAULT_CREATOR_ADDRESS);
		}

		/// <summary>
		/// Create a TCP connection and register to the simulator service exposed by the given creator address.
		/// </summary>
		/// <param name="projectId">Project identifier.</param>
		/// <param name="creatorAddress">Creator address.</param>
		public void ConnectToy(String projectId, String creatorAddress)
		{
			// A second call throws until the current attempt fails or its toy pairs, because both
			// of those paths set _server back to null.
			if (_server != null)
			{
				throw new InvalidOperationException("SimulatedToy: Already connected/connecting to another client");
			}
			_projectId = projectId;
			_creatorAddress = creatorAddress;
			_server = new Socket(AddressFamily.InterNetwork,
									   SocketType.Stream,
									   ProtocolType.Tcp);
			// A persistent GameObject named after the project hosts the helper whose update event
			// drives the toy's socket reads, and DontDestroyOnLoad keeps it across scene loads.
			_unityHelperObject = new GameObject(_projectId);
			_unityHelperObject.AddComponent(typeof(SimulatedToyUnityHelper));
			GameObject.DontDestroyOnLoad(_unityHelperObject);
			_simulatedToyUnityHelper = (SimulatedToyUnityHelper)_unityHelperObject.GetComponent(typeof(SimulatedToyUnityHelper));
			string creatorGetSimulatorAddressUrl = creatorAddress + "/api/simulator_endpoint";
			getSimulatorAddressRequest = (HttpWebRequest) WebRequest.Create(creatorGetSimulatorAddressUrl);
			getSimulatorAddressRequest.Method = "POST";
			addGetSimulatorAddressRequestBody(getSimulatorAddressRequest);
			// Returns at once and the response is handled on a callback; the body was already
			// written synchronously just above.
			getSimulatorAddressRequest.BeginGetResponse(new AsyncCallback(handleGetSimulatorAddress), null);
		}

		private void addGetSimulatorAddressRequestBody(HttpWebRequest request)
		{
			ProtocolVersion protocolVersion = new ProtocolVersion();
			// Doubled braces are String.Format escapes that produce literal JSON braces.
			string body = String.Format("{{\"protocolVersion\": \"{0}\"," +
			                            "\"clientName\": \"{1}\"," +
			                            "\"projectId\": \"{2}\"," +
			                            "\"sdkVersion\": \"{3}\"}}",
			                            protocolVersion.Current, _deviceName, _projectId, PritelixSimulatedToy.PRITELIX_SDK_VERSION);
			byte[] requestArray = System.Text.Encoding.UTF8.GetBytes(body);  
			request.ContentType = "application/json";  
			request.ContentLength = requestArray.Length;  
			request.GetRequestStream().Write(requestArray, 0, requestArray.Length);  
		}

		private void handleGetSimulatorAddress(IAsyncResult ar)
		{
			try
			{
				HttpWebResponse response = (HttpWebResponse) getSimulatorAddressRequest.EndGetResponse(ar);
				string responseBody;
				using (StreamReader sr = new StreamReader(response.GetResponseStream()))  
				{  
					responseBody = sr.ReadToEnd();  
				}  
				// The body is read first so it can be logged on a non-OK reply, although error
				// statuses usually surface as a WebException from EndGetResponse and take the
				// catch path.
				if (response.StatusCode != HttpStatusCode.OK)
				{
					Debug.LogError("Fail to get simulator endpoint: " + responseBody);
					resetServer();
					return;
				}
				Dictionary<string, object> responseJson = (Dictionary<string, object>)Json.Deserialize(responseBody);
				// Expects a JSON object with address and port fields, and a missing key or a
				// non-numeric port throws into the catch block.
				_remoteIP = Convert.ToString(responseJson["address"]);
				_remotePort = Convert.ToInt32(responseJson["port"]);
			}
			catch (Exception e)
			{
				Debug.LogError("Exception thrown while requesting simulator endpoint. " + e);
				resetServer();
				return;
			}
			// Reached only after both fields were parsed, because every failure returns earlier.
			tryConnect();
		}

		/// <summary>
		/// Closing and nulling _server releases the busy flag, so ConnectToy can be called again.
		/// </summary>
		private void resetServer()
		{
			if (_server != null)
			{
				_server.Close();
				_server = null;
			}
		}

		private void tryConnect()
		{
			_server.BeginConnect(_remoteIP, _remotePort, new AsyncCallback(onSocketConnected), null);
		}

		private List<PritelixSimulatedToy> _waitingForPair;
		/// <summary>
		/// The toy calls this from its update handler once the simulator confirms pairing, and the
		/// toy keeps its own reference to the socket after _server is cleared here.
		/// </summary>
		internal void SimulatedToyPairedWithSimulatorHandelr(PritelixSimulatedToy pairedToy)
		{
			int pairedToyIndex = _waitingForPair.IndexOf(pairedToy);
			if (pairedToyIndex == -1)
			{
				/*Can not happen since PritelixSimulatedToy is internal and constructed in this class and the finction is called
				* from within the toy when it pairs.
				*/
				throw new ToyException("Pair with toy that was not waiting to be paired. Toy " + pairedToy);
			}
			_waitingForPair.Remove(pairedToy);
			// Connected is raised before _server is cleared, so a handler that calls ConnectToy
			// from inside the event still throws.
			OnToyConnected(pairedToy);
			_server = null;
		}
		
		protected virtual void OnToyConnected(PritelixSimulatedToy pairedToy)
		{
			if (_connectedDelegateInvoker != null)
			{
				_connectedDelegateInvoker( this, new ConnectEventArgs(pairedToy));
			}
		}


		private void onSocketConnected(IAsyncResult asyncResult)
		{
			try
			{
				_server.EndConnect(asyncResult);
				// The toy sends its identify message in its constructor, so the socket must
				// already be connected; EndConnect throws first when the connect failed.
				PritelixSimulatedToy pairedToy = new PritelixSimulatedToy(_projectId, _deviceName, _server, SimulatedToyPairedWithSimulatorHandelr, _simulatedToyUnityHelper);
				_waitingForPair.Add(pairedToy);
				string simulatorAddress = String.Format("{0}/#/proj/{1}/simulator", _creatorAddress, _projectId);
				Debug.Log("Connected to Creator " + simulatorAddress + ", waiting for simulator paring...");
			}
			catch (Exception e)
			{
				// A failure to connect or to send the identify message resets the scanner so the
				// caller can retry.
				Debug.LogError("PritelixSimulatedToyScanner unhandled exception during connection " + e.Message);
				resetServer();
			}
		}
	}
}
