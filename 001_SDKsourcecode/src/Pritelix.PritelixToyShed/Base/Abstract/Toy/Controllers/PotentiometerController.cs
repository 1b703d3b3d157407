/*
 * Defines the args carrying a potentiometer reading and a base controller that raises it.
 * Subclasses call InvokePotentiometerUpdted with each new float, which reaches every handler
 * subscribed under the instance lock.
 */
using System;

namespace Pritelix.Platform.Toy
{
    /// <summary>
    /// Immutable: the value is fixed in the constructor and exposed only through a getter.
    /// </summary>
    public class PotentiometerEventArgs : EventArgs
    {
        private readonly float _value;

        public PotentiometerEventArgs(float value)
        {
            _value = value;
        }

        public float Value
        {
            get { return _value; }
        }
    }

    abstract class PotentiometerController : ToyController, IPotentiometerController
    {
        #region Properties
        /// <summary>
        /// Private backing event; outside code reaches it only through PotentiometerUpdated, whose
        /// accessors take the lock.
        /// </summary>
        private event PotentiometerDelegate PotentiometerDelegateInvoker;
        public event PotentiometerDelegate PotentiometerUpdated
        {
            add { AddHandlerToPotentiometerDelegateInvoker(value); }
            remove { RemoveHandlerToPotentiometerDelegateInvoker(value); }
        }
        #endregion

        #region Constructor
        public PotentiometerController(string alias, PritelixToy toy) : base(alias, toy) { }
        #endregion

        #region Methods

        #region Listener Methods
        /// <summary>
        /// Add and remove both lock the instance, so two threads changing subscriptions cannot lose
        /// a handler.
        /// </summary>
        private void AddHandlerToPotentiometerDelegateInvoker(PotentiometerDelegate handler)
        {
            lock (this) { PotentiometerDelegateInvoker += handler; }
        }

        private void RemoveHandlerToPotentiometerDelegateInvoker(PotentiometerDelegate handler)
        {
            lock (this) { PotentiometerDelegateInvoker -= handler; }
        }
        #endregion

        #region Event Invoker method
        /// <summary>
        /// The float is passed through unchanged, with no scaling or range check, so the range is
        /// whatever the subclass supplies.
        /// </summary>
        protected void InvokePotentiometerUpdted(float value)
        {
            if (PotentiometerDelegateInvoker != null)
            {
                PotentiometerDelegateInvoker(this, new PotentiometerEventArgs(value));
            }
        }
        #endregion
        #endregion
    }
}
