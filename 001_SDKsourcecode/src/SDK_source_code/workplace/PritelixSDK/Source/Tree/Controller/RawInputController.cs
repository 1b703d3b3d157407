using System;
using System.Collections.Generic;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	/**
     * An implementation of a raw input device
     */
	internal class RawInputController
		: ToyController, IRawInputController
	{
		/*
	     * Raw input updated event
	     */
		private event RawInputDelegate _rawInputDelegateInvoker;

		/**
	     * initialized the object, MUST be called by the child constructor
	     *
	     * @param alias
	     * @param toy
	     */
		public RawInputController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
		}

		public event RawInputDelegate RawDataUpdated
		{
			add { AddHandlerToRawInputDelegateInvoker(value); }
			remove { RemoveHandlerToRawInputDelegateInvoker(value); }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToRawInputDelegateInvoker(RawInputDelegate handler)
		{
			_rawInputDelegateInvoker =
				(RawInputDelegate)Delegate.Combine(_rawInputDelegateInvoker, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerToRawInputDelegateInvoker(RawInputDelegate handler)
		{
			_rawInputDelegateInvoker =
				(RawInputDelegate)Delegate.Remove(_rawInputDelegateInvoker, handler);
		}
		
	    /**
	     * Notifies the handlers of a raw input update
	     *
	     * @param data
	     */
	    protected void InvokeRawInputUpdted(byte[] data) {
			if (_rawInputDelegateInvoker != null)
			{
				_rawInputDelegateInvoker(this, new RawInputEventArgs(data));
			}
		}
	}
	
		/**
	 * Abstract raw output controller
	 */
		internal abstract
		class RawOutputController : ToyController, IRawOutputController
	
	{/**
	     * Raw output device constructor, called from the child constructor
	     */
    public RawOutputController(string alias, PritelixToy toy) : base(alias, toy)
    {
    	}

	    public abstract void UpdateData(byte[] rawData);

	    public abstract void SendCommand(string commandName);
    }

    public class RawInputEventArgs : EventArgs
    {
        private readonly byte[] _data;

        public RawInputEventArgs(byte[] data)
        {
            _data = data;
        }

        /**
         * Gets the raw input data
         * @return the raw input data
         */
        public byte[] Data
        {
            get { return _data; }
        }
    }
}
