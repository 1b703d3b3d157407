/*
 * Connects a raw IO controller to a BLE toy. Outgoing data and commands go to the native bridge,
 * keyed by the toy's alias and this controller's alias. Incoming values[1] is read as a hex
 * string, decoded to bytes and raised as a raw IO update.
 */
using System;

namespace Pritelix.Platform.Toy
{
    class BleRawIOController
		: RawIOController, IBleToyControllerDataReceiver
	{
		private readonly PritelixBLEToy _bleToy;

		public BleRawIOController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
			_bleToy = (PritelixBLEToy)toy;
		}

		public override void UpdateData(byte[] rawData) {
			_bleToy.NativeBridge.PritelixBLEToyUpdateRawIOControllerWithData (_bleToy.Alias, Alias, rawData);
		}

		public override void SendCommand(string commandName) {
			_bleToy.NativeBridge.PritelixBLEToySendCommandToRawIOController(_bleToy.Alias, Alias, commandName);
		}

		public void DataUpdated(String[] values) {
			String hexString = values [1];
			byte[] data = toByteArray(hexString);
			InvokeRawIOUpdated(data);
		}
		
		/// <summary>
		/// Reads two hex digits per byte, so "0A1F" gives {0x0A, 0x1F}; an odd length throws
		/// ArgumentException, and a non-hex pair makes Convert.ToByte throw.
		/// </summary>
		private byte[] toByteArray(String hexString) {
		    int len = hexString.Length;
			if (len % 2 != 0 || hexString == null) {
				throw new ArgumentException("invalid hex string");
			}

		    byte[] data = new byte[len / 2];
		    for (int i = 0; i < len; i += 2) {
		        data[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
		    }
		    return data;
		}
	}
}
