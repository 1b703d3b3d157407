/*
 * A base for button controllers that raises Up and Down events to subscribers. Adding and removing
 * handlers happens under a lock on the controller instance, and subclasses call InvokeUp or
 * InvokeDown when the device reports a change.
 */
using System;
using UnityEngine;

namespace Pritelix.Platform.Toy
{
    abstract class ButtonController : ToyController, IButtonController
	{
        #region Properties
        private event ButtonDelegate _upDelegateInvoker;
        public event ButtonDelegate Up
		{
			add	{ AddHandlerToUp (value); }
			remove { RemoveHandlerToUp (value); }
		}

        private event ButtonDelegate _downDelegateInvoker;
        public event ButtonDelegate Down 
		{
			add { AddHandlerToDown (value); }
			remove { RemoveHandlerToDown (value); }
		}
        #endregion

        #region Constructor
        public ButtonController(string alias, PritelixToy toy) : base(alias, toy) { }
        #endregion

        #region Methods

        #region Listener Methods
        /// <summary>
        /// Both the Up and Down helpers lock the same instance, so subscription changes never
        /// interleave.
        /// </summary>
        private void AddHandlerToUp (ButtonDelegate handler) 
		{
			lock (this) { _upDelegateInvoker += handler; }
		}
        
		private void RemoveHandlerToUp (ButtonDelegate handler) 
		{
			lock (this) { _upDelegateInvoker -= handler; }
		}

        /// <summary>
        /// Has no access modifier, so it is private like the other helpers.
        /// </summary>
        void AddHandlerToDown (ButtonDelegate handler) 
		{
			lock (this) { _downDelegateInvoker += handler; }
		}
        
		private void RemoveHandlerToDown (ButtonDelegate handler) 
		{
			lock (this) { _downDelegateInvoker -= handler; }
		}
        #endregion

        #region Event Invoker method
        /// <summary>
        /// Handlers get the shared EventArgs.Empty rather than null; the event carries no data
        /// beyond which button controller sent it.
        /// </summary>
        protected void InvokeUp() {
            if (_upDelegateInvoker != null)
            {
                _upDelegateInvoker(this, EventArgs.Empty);
            }
        }

        protected void InvokeDown() {
            if (_downDelegateInvoker != null)
            {
                _downDelegateInvoker(this, EventArgs.Empty);
            }
        }
        #endregion

        #endregion
    }
}
