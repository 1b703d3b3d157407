using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy {
	/// <summary>
	/// The file controller handles
	/// </summary>
	public interface IFileController : IToyController {

		/// <summary>
		/// Occurs when progress updated during sending a file.
		/// </summary>
		event FileTransferProgressDelegate ProgressUpdated;

		/// <summary>
		/// Occurs when transfer has finished.
		/// </summary>
		event FileTransferDelegate TransferComplete;

		/// <summary>
		/// Occurs when transfer fails.
		/// </summary>
		event FileTransferDelegate TransferFailed;

		/// <summary>
		/// Occurs when format has been completed.
		/// </summary>
		event DriveFormatDelegate FormatComplete;

		/// <summary>
		/// Occurs when format fails.
		/// </summary>
		event DriveFormatDelegate FormatFailed;

		/// <summary>
		/// Sends a file to the toy. You need to supply the drive you wish to send the file to, and preferably not
		/// the system drive since that one is not writable to the user.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <param name="drive">Drive.</param>
		/// <param name="file">File.</param>
		void SendFile(string fileName, Drives drive, byte[] file);
		
		/// <summary>
		/// Formats the drive.
		/// </summary>
		/// <param name="drive">Drive.</param>
		void FormatDrive (Drives drive);
	}
}
