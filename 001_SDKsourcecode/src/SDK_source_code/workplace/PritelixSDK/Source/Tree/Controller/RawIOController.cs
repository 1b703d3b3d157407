/*
 * Holds the raw IO event plumbing that transport-specific controllers share. Subclasses implement
 * UpdateData and SendCommand for outgoing traffic. When data arrives they call InvokeRawIOUpdated,
 * which raises RawIODataUpdated with the bytes wrapped in RawIOUpdateEventArgs. Handlers are added
 * and removed by rebuilding the delegate chain with Delegate.Combine and Delegate.Remove.
 */
using System;
using System.Collections.Generic;
using Com.Pritelix.Platform.Creator.Protocol;


namespace Pritelix.Platform.Toy
{
    /**
	 * Abstract raw IO controller
	 */
    internal abstract class RawIOController : ToyController, IRawIOController
    {
        /*
	        * raw io updated event
	        */
        private event RawIOUpdateDelegate _rawIOUpdateDelegateInvoker;
        
        /**
	     * Raw IO device constructor, called from the child constructor
         * @param alias
         * @param toy
         */
        public RawIOController(string alias, PritelixToy toy)
            : base(alias, toy)
        {
        }

        public abstract void UpdateData(byte[] rawData);

        public abstract void SendCommand(string commandName);

        /// <summary>
        /// Custom accessors send every subscribe and unsubscribe through the synchronized helpers
        /// below.
        /// </summary>
        public event RawIOUpdateDelegate RawIODataUpdated
        {
            add { AddHandlerToRawIOUpdateDelegateInvoker(value); }
            remove { RemoveHandlerToRawIODelegateInvoker(value); }
        }

        /// <summary>
        /// Synchronized on an instance method locks this object, so two concurrent subscribes
        /// cannot overwrite each other's read-combine-write of the chain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void AddHandlerToRawIOUpdateDelegateInvoker(RawIOUpdateDelegate handler)
        {
            _rawIOUpdateDelegateInvoker =
                (RawIOUpdateDelegate)Delegate.Combine(_rawIOUpdateDelegateInvoker, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RemoveHandlerToRawIODelegateInvoker(RawIOUpdateDelegate handler)
        {
            _rawIOUpdateDelegateInvoker =
                (RawIOUpdateDelegate)Delegate.Remove(_rawIOUpdateDelegateInvoker, handler);
        }

        /**
         * Notifies the handlers of a raw IO update
         *
         * @param data
         */
        protected void InvokeRawIOUpdated(byte[] data)
        {
            // With no handlers subscribed the update is dropped; otherwise each handler gets this
            // controller as sender and the same array reference that was passed in.
            if (_rawIOUpdateDelegateInvoker != null)
            {
                _rawIOUpdateDelegateInvoker(this, new RawIOUpdateEventArgs(data));
            }
        }
    }

    /// <summary>
    /// Carries one raw IO update; Data returns the array given to the constructor, not a copy.
    /// </summary>
    public class RawIOUpdateEventArgs : EventArgs
    {
        private readonly byte[] _data;

        public RawIOUpdateEventArgs(byte[] data)
        {
            _data = data;
        }

        public byte[] Data
        {
            get { return _data; }
        }
    }
}
