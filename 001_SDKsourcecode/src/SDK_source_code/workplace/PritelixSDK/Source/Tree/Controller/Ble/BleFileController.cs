/*
 * Forwards file sends and drive formats to the BLE toy under this controller's alias, and turns
 * the toy's text replies back into the base class's progress, transfer and format events.
 * DataUpdated reads the event type from field 1, and only the progress event carries further
 * fields.
 */
using System;

namespace Pritelix.Platform.Toy
{
	internal class BleFileController
		: FileController, IBleToyControllerDataReceiver
	{
		private readonly PritelixBLEToy _bleToy;

		//Native interface event names
		private const String PROGRESS_UPDATE_EVENT = "_ProgressUpdateEvent";

		private const String TRANSFER_COMPLETE_EVENT = "_TransferCompleteEvent";
		private const String TRANSFER_FAILED_EVENT = "_TransferFailedEvent";
		private const String FORMAT_COMPLETE_EVENT = "_FormatCompleteEvent";
		private const String FORMAT_FAILED_EVENT = "_FormatFailedEvent";

		public BleFileController(string alias, PritelixToy toy) : base(alias, toy)
		{
			// The cast throws InvalidCastException unless the toy passed in is a PritelixBLEToy.
			_bleToy = (PritelixBLEToy)toy;
		}

		public override void SendFile(string fileName, Drives drive, byte[] file) {
			_bleToy.SendFile(Alias, fileName, drive, file);
		}

		public override void FormatDrive(Drives drive) {
			_bleToy.FormatDrive(Alias, drive);
		}

		public void DataUpdated(string[] values) {
			String eventType = values [1];

			switch (eventType) {
			case PROGRESS_UPDATE_EVENT:
				// Fields 2 to 4 are parsed in that order as percentage, bytes transferred and
				// total file size, and a non-numeric field makes int.Parse throw.
				int percentage = int.Parse(values[2]);
				int bytesTransferred = int.Parse(values[3]);
				int fileSize = int.Parse(values[4]);
				InvokeProgressUpdated(percentage, bytesTransferred, fileSize);
				break;
			case TRANSFER_COMPLETE_EVENT:
				InvokeTransferComplete();
				break;
			case TRANSFER_FAILED_EVENT:
				InvokeTransferFailed();
				break;
			case FORMAT_COMPLETE_EVENT:
				InvokeFormatComplete();
				break;
			case FORMAT_FAILED_EVENT:
				InvokeFormatFailed();
				break;
			default:
				throw new ToyException(String.Format("{0} event not supported", eventType));
			}
		}
	}
}
