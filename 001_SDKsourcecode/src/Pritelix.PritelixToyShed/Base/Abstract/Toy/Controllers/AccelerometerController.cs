/*
 * A base for accelerometer controllers that exposes four events: raw readings, discrete tilt,
 * continuous tilt and shake. Each public event has custom add and remove accessors that take a
 * lock on the controller instance while they change a private backing delegate. Subclasses decode
 * device data and call the protected Invoke methods, which build the matching event args and call
 * every subscriber synchronously on the calling thread. Subscribing and raising are therefore
 * separate paths that share only the backing delegates.
 */
using UnityEngine;

namespace Pritelix.Platform.Toy
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly, while the events it
    /// raises are reached through IAccelerometerController.
    /// </summary>
    abstract class AccelerometerController : ToyController, IAccelerometerController
    {
        #region Properties
        // Events
        private event AccelerometerDelegate _accelerometerDelegateInvoker;
        /// <summary>
        /// Subscriptions go through a helper so that adding or removing a handler happens under the
        /// instance lock instead of through the compiler-generated accessor.
        /// </summary>
        public event AccelerometerDelegate AccelerometerUpdated
        {
            add { AddHandlerToAccelerometerDelegateInvoker(value); }
            remove { RemoveHandlerFromAccelerometerDelegateInvoker(value); }
        }

        private event DiscreteTiltDelegate _discreteTiltDelegateInvoker;
        public event DiscreteTiltDelegate DiscreteTiltUpdated
        {
            add { AddHandlerToDiscreteTiltDelegateInvoker(value); }
            remove { RemoveHandlerFromDiscreteTiltDelegateInvoker(value); }
        }

        private event ContinousTiltDelegate _continousTiltDelegateInvoker;
        public event ContinousTiltDelegate ContinousTiltUpdated
        {
            add { AddHandlerToContinousTiltDelegateInvoker(value); }
            remove { RemoveHandlerFromContinousTiltDelegateInvoker(value); }
        }

        private event ShakeDelegate _shakeDelegateInvoker;
        public event ShakeDelegate ShakeOccured
        {
            add { AddHandlerToShakeDelegateInvoker(value); }
            remove { RemoveHandlerFromShakeDelegateInvoker(value); }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Alias and owning toy are passed straight to ToyController, which stores them unchanged.
        /// </summary>
        public AccelerometerController(string alias, PritelixToy toy) : base(alias, toy) { }
        #endregion

        #region Methods
        #region Listener Methods
        /// <summary>
        /// Every add and remove helper in this class locks on the same object, so concurrent
        /// subscription changes to different events also wait for one another.
        /// </summary>
        private void AddHandlerToAccelerometerDelegateInvoker(AccelerometerDelegate handler)
        {
            lock (this) { _accelerometerDelegateInvoker += handler; }
        }

        private void RemoveHandlerFromAccelerometerDelegateInvoker(AccelerometerDelegate handler)
        {
            lock (this) { _accelerometerDelegateInvoker -= handler; }
        }

        private void AddHandlerToDiscreteTiltDelegateInvoker(DiscreteTiltDelegate handler)
        {
            lock (this) { _discreteTiltDelegateInvoker += handler; }
        }
        private void RemoveHandlerFromDiscreteTiltDelegateInvoker(DiscreteTiltDelegate handler)
        {
            lock (this) { _discreteTiltDelegateInvoker -= handler; }
        }

        private void AddHandlerToContinousTiltDelegateInvoker(ContinousTiltDelegate handler)
        {
            lock (this) { _continousTiltDelegateInvoker += handler; }
        }

        private void RemoveHandlerFromContinousTiltDelegateInvoker(ContinousTiltDelegate handler)
        {
            lock (this) { _continousTiltDelegateInvoker -= handler; }
        }

        private void AddHandlerToShakeDelegateInvoker(ShakeDelegate handler)
        {
            lock (this) { _shakeDelegateInvoker += handler; }
        }

        private void RemoveHandlerFromShakeDelegateInvoker(ShakeDelegate handler)
        {
            lock (this) { _shakeDelegateInvoker -= handler; }
        }
        #endregion

        #region Event Invoker method
        /// <summary>
        /// Args are only built when at least one handler is subscribed; with none, the reading is
        /// discarded silently.
        /// </summary>
        protected void InvokeAccelerometerUpdate(double x, double y, double z, int timestamp)
        {
            if (_accelerometerDelegateInvoker != null)
            {
                _accelerometerDelegateInvoker(this, new AccelerometerEventArgs(x, y, z, timestamp));
            }
        }

        /// <summary>
        /// Horizontal and vertical directions are passed through as given; this class does not
        /// check or combine them.
        /// </summary>
        protected void InvokeDiscreteTiltUpdate(DiscreteTilt horizontalDirection, DiscreteTilt verticalDirection)
        {
            if (_discreteTiltDelegateInvoker != null)
            {
                _discreteTiltDelegateInvoker(this, new DiscreteTiltEventArgs(horizontalDirection, verticalDirection));
            }
        }

        protected void InvokeContinousTiltUpdate(double horizontalAngle, double verticalAngle)
        {
            if (_continousTiltDelegateInvoker != null)
            {
                _continousTiltDelegateInvoker(this, new ContinousTiltEventArgs(horizontalAngle, verticalAngle));
            }
        }

        /// <summary>
        /// Handlers receive null as the event args, unlike the button events, which pass
        /// EventArgs.Empty, so shake handlers must not read the args.
        /// </summary>
        protected void InvokeShake()
        {
            if (_shakeDelegateInvoker != null)
            {
                _shakeDelegateInvoker(this, null);
            }
        }
        #endregion
        #endregion
    }
}
