/*
 * A base for piezo controllers that raises one integer-valued event. Handlers are added or removed
 * under a lock on the instance, and subclasses call InvokePiezoUpdted with each new value.
 */
using UnityEngine;

namespace Pritelix.Platform.Toy
{
    abstract class PiezoController : ToyController, IPiezoController
    {
        #region Properties
        private event PiezoDelegate _piezoDelegateInvoker;
        public event PiezoDelegate PiezoUpdated
        {
            add { AddHandlerToPiezoDelegateInvoker(value); }
            remove { RemoveHandlerToPiezoDelegateInvoker(value); }
        }
        #endregion

        #region Constructor
        public PiezoController(string alias, PritelixToy toy) : base(alias, toy) { }
        #endregion

        #region Methods

        #region Listener Methods
        private void AddHandlerToPiezoDelegateInvoker(PiezoDelegate handler)
        {
            lock (this) { _piezoDelegateInvoker += handler; }
        }

        /// <summary>
        /// Unsubscribing a handler that was never added leaves the delegate unchanged.
        /// </summary>
        private void RemoveHandlerToPiezoDelegateInvoker(PiezoDelegate handler)
        {
            lock (this) { _piezoDelegateInvoker -= handler; }
        }
        #endregion

        #region Event Invoker method
        /// <summary>
        /// The integer is wrapped as given in PiezoEventArgs; with no subscribers, the value is
        /// dropped.
        /// </summary>
        protected void InvokePiezoUpdted(int value)
        {
            if (_piezoDelegateInvoker != null)
            {
                _piezoDelegateInvoker(this, new PiezoEventArgs(value));
            }
        }
        #endregion
        #endregion
    }
}
