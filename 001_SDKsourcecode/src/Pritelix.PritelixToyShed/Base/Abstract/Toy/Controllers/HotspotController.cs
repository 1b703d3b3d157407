/*
 * A base for hotspot controllers that reports elements being attached to or detached from named
 * hotspots. Subscription changes are made under a lock on the instance. Subclasses raise the
 * events through the protected Invoke methods and must provide GetTagOnHotspot to look up what
 * currently sits on a hotspot.
 */
using UnityEngine;

namespace Pritelix.Platform.Toy
{
	abstract class HotspotController : ToyController, IHotspotController
	{
        #region Properties
		private event HotspotDelegate _tagAttachedDelegateInvoker;
		public event HotspotDelegate Attached 
		{
			add { AddHandlerToTagAttachedDelegateInvoker (value); }
			remove { RemoveHandlerFromTagAttachedDelegateInvoker (value); }
		}

		private event HotspotDelegate _tagDetachedDelegateInvoker;
		public event HotspotDelegate Detached 
		{
			add { AddHandlerToTagDetachedDelegateInvoker (value); }
			remove { RemoveHandlerFromTagDetachedDelegateInvoker (value); }
		}
        #endregion

        #region Constructor
		public HotspotController(string alias, PritelixToy toy) : base(alias, toy) { }
        #endregion

		/// <summary>
		/// Subclasses decide how the lookup works; this base class never calls it itself.
		/// </summary>
		public abstract string GetTagOnHotspot(string hotspotName);

		#region Methods
        #region Listener Methods

		/// <summary>
		/// All four helpers lock the same instance, so attach and detach subscription changes are
		/// serialised together.
		/// </summary>
		private void AddHandlerToTagAttachedDelegateInvoker (HotspotDelegate handler) 
		{
			lock (this) { _tagAttachedDelegateInvoker += handler; }
		}

		private void RemoveHandlerFromTagAttachedDelegateInvoker (HotspotDelegate handler) 
		{
			lock (this) { _tagAttachedDelegateInvoker -= handler; }
		}

		private void AddHandlerToTagDetachedDelegateInvoker (HotspotDelegate handler) 
		{
			lock (this) { _tagDetachedDelegateInvoker += handler; }
		}

		private void RemoveHandlerFromTagDetachedDelegateInvoker (HotspotDelegate handler) 
		{
			lock (this) { _tagDetachedDelegateInvoker -= handler; }
		}
        #endregion

		#region Event Invoker method
		/// <summary>
		/// Attach and detach use the same args type, so a handler tells them apart only by the
		/// event it subscribed to.
		/// </summary>
		protected void InvokeElementAttached(string hotspot, string tag) 
		{
			if (_tagAttachedDelegateInvoker != null) 
			{
				_tagAttachedDelegateInvoker(this, new HotspotUpdateEventArgs(hotspot, tag));
			}
		}

		/// <summary>
		/// The hotspot and tag are passed through as given, so the tag is whatever the subclass
		/// supplies for the element that left.
		/// </summary>
		protected void InvokeElementDetached(string hotspot, string tag)
		{
			if (_tagDetachedDelegateInvoker != null) 
			{
				_tagDetachedDelegateInvoker(this, new HotspotUpdateEventArgs(hotspot, tag));
			}
		}
        #endregion
		#endregion
	}
}
