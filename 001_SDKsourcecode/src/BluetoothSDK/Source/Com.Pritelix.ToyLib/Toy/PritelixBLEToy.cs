/*
 * Wraps one BLE toy around a native bridge made for its alias. The constructor builds the bridge,
 * hands it this toy, asks it for the controller list as JSON and adds one controller per entry
 * through the base class. Outgoing calls pass Alias plus a controller alias to the bridge. The
 * internal callbacks send a disconnect to the base event and controller data to the controller
 * with that alias.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Pritelix.Platform.Toy
{
	/// <summary>
	/// A Pritelix toy connected over Bluetooth LE through the platform's native bridge.
	/// Its controllers are those of the configuration the bridge reports for it.
	/// </summary>
	public class PritelixBLEToy : PritelixToy
	{
		#region Members
		private readonly BlePritelixNativeBridge _nativeBridge;
		#endregion

		#region Constructors
		internal PritelixBLEToy(string toyAlias, IBlePritelixNativeBridgeFactory nativeBridgeFactory)
			: base(toyAlias, new BleControllerFactory())
		{
			_nativeBridge = nativeBridgeFactory.CreateBleNativeBridge(toyAlias);
			_nativeBridge.BleToy = this;

			// Expects an object whose "controllers" array holds objects with string "alias" and
			// "type" entries; any other shape fails a cast or a key lookup, and the constructor
			// throws. A repeated alias replaces the earlier controller.
			Dictionary<string, object> root = (Dictionary<string, object>)Json.Deserialize(_nativeBridge.PritelixBLEToyGetControllers(toyAlias));
			foreach (Dictionary<string, object> controllerInfo in (List<object>)root["controllers"])
			{
				AddController((string)controllerInfo["alias"], (string)controllerInfo["type"]);
			}
		}
		#endregion

		#region Properties
		public BlePritelixNativeBridge NativeBridge
		{
			get { return _nativeBridge; }
		}

		public BlePritelixNativeBridge NativeController
		{
			get { return _nativeBridge; }
		}

		public string FirmwareVersion
		{
			get { return _nativeBridge.PritelixBLEToyGetFirmwareVersion(Alias); }
		}
		#endregion

		#region Methods
		internal void OnNativeToyDisconnected()
		{
			OnDisconnected();
		}

		internal void ControllerDataUpdated(string controllerAlias, string[] values)
		{
			GetControllerByAlias<IBleToyControllerDataReceiver>(controllerAlias).DataUpdated(values);
		}

		public void UpdateLEDs(string controllerAlias, Dictionary<string, double> newLEDStates)
		{
			_nativeBridge.PritelixBLEToyUpdateLEDs(Alias, controllerAlias, newLEDStates);
		}

		public void SendFile(string controllerAlias, string fileName, Drives drive, byte[] file)
		{
			_nativeBridge.PritelixBLEToySendFile(Alias, controllerAlias, fileName, (int)drive, file);
		}

		public void FormatDrive(string controllerAlias, Drives drive)
		{
			_nativeBridge.PritelixBLEToyFormatDrive(Alias, controllerAlias, (int)drive);
		}
		#endregion
	}
}
