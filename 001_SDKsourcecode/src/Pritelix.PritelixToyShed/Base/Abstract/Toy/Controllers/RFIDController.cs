/*
 * Defines the args for RFID tag events and a base controller that raises tag-attached and
 * tag-detached events. Handlers are added or removed under a lock on the instance. Subclasses call
 * InvokeTagAttached or InvokeTagDetached with a reader name and a tag, and each call builds a new
 * args object for the handlers.
 */
using System;

namespace Pritelix.Platform.Toy
{
    /// <summary>
    /// Immutable pair of reader and tag. Note that the constructor takes reader first and tag
    /// second.
    /// </summary>
    public class RFIDUpdateEventArgs: EventArgs
    {
        private readonly string _tag;
        private readonly string _reader;

        public RFIDUpdateEventArgs(string reader, string tag)
        {
            _reader = reader;
            _tag = tag;
        }

        public string Reader
        {
            get { return _reader; }
        }

        public string Tag
        {
            get { return _tag; }
        }
    }

    abstract class RFIDController : ToyController, IRFIDController
    {
        #region Constructor
        public RFIDController(string alias, PritelixToy toy) : base(alias,toy) { }
        #endregion

        #region Properties
        private event RFIDDelegate TagAttachedDelegateInvoker;
		public event RFIDDelegate TagAttached {
			add { AddHandlerToTagAttachedDelegateInvoker (value); }
			remove { RemoveHandlerToTagAttachedDelegateInvoker (value); }
		}

        private event RFIDDelegate TagDetachedDelegateInvoker;
		public event RFIDDelegate TagDetached {
			add { AddHandlerToTagDetachedDelegateInvoker (value); }
			remove { RemoveHandlerToTagDetachedDelegateInvoker (value); }
		}
        #endregion

        #region Methods
        #region Listener Methods
		/// <summary>
		/// All four helpers lock the same instance, so attached and detached subscription changes
		/// are serialised together.
		/// </summary>
		private void AddHandlerToTagAttachedDelegateInvoker (RFIDDelegate handler) 
		{
			lock (this) { TagAttachedDelegateInvoker += handler; }
		}

		private void RemoveHandlerToTagAttachedDelegateInvoker (RFIDDelegate handler) 
		{
			lock (this) { TagAttachedDelegateInvoker -= handler; }
		}

		private void AddHandlerToTagDetachedDelegateInvoker (RFIDDelegate handler) 
		{
			lock (this) { TagDetachedDelegateInvoker += handler; }
		}

		private void RemoveHandlerToTagDetachedDelegateInvoker (RFIDDelegate handler) 
		{
			lock (this) { TagDetachedDelegateInvoker -= handler; }
		}
        #endregion

        #region Event Invoker method
		/// <summary>
		/// Arguments keep the reader-then-tag order all the way into RFIDUpdateEventArgs; swapping
		/// them would silently give handlers the wrong fields.
		/// </summary>
		protected void InvokeTagAttached(string reader, string tag) {
			if (TagAttachedDelegateInvoker != null) {
				TagAttachedDelegateInvoker(this, new RFIDUpdateEventArgs (reader,tag));
			}
		}
        
		/// <summary>
		/// Raised with the same args type as attach; with no subscribers, nothing is built.
		/// </summary>
		protected void InvokeTagDetached(string reader, string tag) {
			if (TagDetachedDelegateInvoker != null) {
				TagDetachedDelegateInvoker(this, new  RFIDUpdateEventArgs(reader,tag));
			}
		}
        #endregion
		#endregion
    }
}
