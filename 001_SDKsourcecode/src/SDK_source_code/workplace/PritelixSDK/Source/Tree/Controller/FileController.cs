/*
 * Base for file controllers. Subclasses implement SendFile and FormatDrive for their toy and
 * report results by calling the protected Invoke methods, which raise ProgressUpdated,
 * TransferComplete, TransferFailed, FormatComplete or FormatFailed. Each public event uses custom
 * accessors that combine or remove handlers on a private multicast delegate inside a method locked
 * on the instance. Progress reports carry a FileTranferProgressEventArgs, while completion and
 * failure events pass EventArgs.Empty, so handlers learn only which outcome happened.
 */
using System;
using System.Collections.Generic;

namespace Pritelix.Platform.Toy
{
	internal abstract class FileController
		: ToyController, IFileController
	{
		/*
         * File transfer progress event
         */
		private event FileTransferProgressDelegate _progressUpdateDelegateInvoker;

		/*
         * Transfer complete event
         */
		private event FileTransferDelegate _transferCompleteDelegateInvoker;

		/*
         * Transfer failed event
         */
		private event FileTransferDelegate _transferFailedDelegateInvoker;

		/// <summary>
		/// Backing delegates for the two format outcomes, which stay null until a handler is added,
		/// like the transfer ones above.
		/// </summary>
		private event DriveFormatDelegate _formatComplete;
		private event DriveFormatDelegate _formatFailed;

		/// <summary>
		/// Returns nothing, so the outcome is reported only through the transfer events that a
		/// subclass raises with the Invoke methods.
		/// </summary>
		public abstract void SendFile(string fileName, Drives drive, byte[] file);

		/// <summary>
		/// Likewise reports its outcome only through FormatComplete or FormatFailed.
		/// </summary>
		public abstract void FormatDrive(Drives drive);

		/**
         * To initialize the object, make sure to call the super constructor with alias and toy
         */
		public FileController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
		}

		public event FileTransferProgressDelegate ProgressUpdated
		{
			add { AddHandlerToProgressUpdatedDelegateInvoker(value); }
			remove { RemoveHandlerFromProgressUpdatedDelegateInvoker(value); }
		}

		/*
	    * Transfer completion event.
	    */
		public event FileTransferDelegate TransferComplete
		{
			add { AddHandlerToTransferCompleteDelegateInvoker(value); }
			remove { RemoveHandlerFromTransferCompleteDelegateInvoker(value); }
		}

		/*
	    * Transfer failure event.
	    */
		public event FileTransferDelegate TransferFailed
		{
			add { AddHandlerToTransferFailedDelegateInvoker(value); }
			remove { RemoveHandlerFromTransferFailedDelegateInvoker(value); }
		}

		/**
    * The event in which the format of the drive has finished
    */
		public event DriveFormatDelegate FormatComplete
		{
			add { AddHandlerToFormatCompleteDelegateInvoker(value); }
			remove { RemoveHandlerFromFormatCompleteDelegateInvoker(value); }
		}

		/**
    * The event in which the format of the drive has failed
    */
		public event DriveFormatDelegate FormatFailed
		{
			add { AddHandlerToFormatFailedDelegateInvoker(value); }
			remove { RemoveHandlerFromFormatFailedDelegateInvoker(value); }
		}

		/// <summary>
		/// Synchronized locks on this instance, so each read-combine-write of the backing delegate
		/// finishes before another add or remove on the same controller starts.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToProgressUpdatedDelegateInvoker(FileTransferProgressDelegate handler)
		{
			// Delegate.Combine returns the handler alone when the field is null, so the first
			// subscription needs no special case. Adding the same handler twice makes it run
			// twice.
			_progressUpdateDelegateInvoker =
				(FileTransferProgressDelegate)Delegate.Combine(_progressUpdateDelegateInvoker, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromProgressUpdatedDelegateInvoker(FileTransferProgressDelegate handler)
		{
			// Delegate.Remove drops the last matching occurrence. Removing an unknown handler
			// changes nothing, and removing the only one leaves null.
			_progressUpdateDelegateInvoker =
				(FileTransferProgressDelegate)Delegate.Remove(_progressUpdateDelegateInvoker, handler);
		}

		/**
         * Notifies of a progress made while sending a file to the toy
         */
		protected void InvokeProgressUpdated(int percentage, int bytesTransferred, int totalFileSize)
		{
			// The null check skips the call when nobody has subscribed, since invoking a null
			// delegate would throw NullReferenceException.
			if (_progressUpdateDelegateInvoker != null)
			{
				// Handlers run synchronously in subscription order on the thread that called
				// InvokeProgressUpdated. An exception from one stops the rest and reaches that
				// caller.
				_progressUpdateDelegateInvoker(this, new FileTranferProgressEventArgs(percentage, bytesTransferred, totalFileSize));
			}
		}

		/**
         * Adds a handler in case of transfer completion
         *
         * @param handler
         */
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToTransferCompleteDelegateInvoker(FileTransferDelegate handler)
		{
			_transferCompleteDelegateInvoker =
				(FileTransferDelegate)Delegate.Combine(_transferCompleteDelegateInvoker, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromTransferCompleteDelegateInvoker(FileTransferDelegate handler)
		{
			_transferCompleteDelegateInvoker =
				(FileTransferDelegate)Delegate.Remove(_transferCompleteDelegateInvoker, handler);
		}

		
		/**
         * Notifies that the transfer is completed
         */
		protected void InvokeTransferComplete()
		{
			if (_transferCompleteDelegateInvoker != null)
			{
				// EventArgs.Empty is passed because completion carries no data beyond the sender.
				_transferCompleteDelegateInvoker(this, EventArgs.Empty);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToTransferFailedDelegateInvoker(FileTransferDelegate handler)
		{
			_transferFailedDelegateInvoker =
				(FileTransferDelegate)Delegate.Combine(_transferFailedDelegateInvoker, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromTransferFailedDelegateInvoker(FileTransferDelegate handler)
		{
			_transferFailedDelegateInvoker =
				(FileTransferDelegate)Delegate.Remove(_transferFailedDelegateInvoker, handler);
		}

		/**
         * Notifies that the transfer failed
         */
		protected void InvokeTransferFailed()
		{
			// Uses the same null guard and synchronous dispatch as the progress event.
			if (_transferFailedDelegateInvoker != null)
			{
				_transferFailedDelegateInvoker(this, EventArgs.Empty);
			}
		}

		/**
		 * Format notification methods
		 */
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToFormatCompleteDelegateInvoker(DriveFormatDelegate handler)
		{
			// The format events follow the same combine and remove pattern with their own backing
			// fields, so format handlers never fire on transfer outcomes.
			_formatComplete =
				(DriveFormatDelegate)Delegate.Combine(_formatComplete, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromFormatCompleteDelegateInvoker(DriveFormatDelegate handler)
		{
			_formatComplete =
				(DriveFormatDelegate)Delegate.Remove(_formatComplete, handler);
		}

		/**
		 * Notifies that the format has successfully finished
		 */
		protected void InvokeFormatComplete()
		{
			if (_formatComplete != null)
			{
				_formatComplete(this, EventArgs.Empty);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToFormatFailedDelegateInvoker(DriveFormatDelegate handler)
		{
			_formatFailed =
				(DriveFormatDelegate)Delegate.Combine(_formatFailed, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromFormatFailedDelegateInvoker(DriveFormatDelegate handler)
		{
			_formatFailed =
				(DriveFormatDelegate)Delegate.Remove(_formatFailed, handler);
		}

		/**
		 * Notifies that the format has failed
		 */
		protected void InvokeFormatFailed()
		{
			// Handlers receive only the controller as sender and no failure details.
			if (_formatFailed != null)
			{
				_formatFailed(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Holds one progress report. The values are stored as given and never checked against each
	/// other.
	/// </summary>
	public class FileTranferProgressEventArgs : EventArgs
	{
		private readonly int _percentage;
		private readonly int _bytesTransferred;
		private readonly int _totalFileSize;

		public FileTranferProgressEventArgs(int percentage, int bytesTransferred, int totalFileSize)
		{
			_percentage = percentage;
			_bytesTransferred = bytesTransferred;
			_totalFileSize = totalFileSize;
		}

		/// <summary>
		/// Passed through unchanged, so its range depends on what the subclass supplies.
		/// </summary>
		public int Percentage
		{
			get { return _percentage; }
		}

		/**
		 * returns the number of bytes transferred since the file transmission start
		 */
		public int BytesTransferred
		{
			get { return _bytesTransferred; }
		}

		/// <summary>
		/// Total size as supplied to the totalFileSize parameter of InvokeProgressUpdated.
		/// </summary>
		public int FileSize
		{
			get { return _totalFileSize; }
		}
	}
}
