using System;
using System.Collections.Generic;

namespace Pritelix.Platform.Toy
{
	/// <summary>
	/// A connected Pritelix toy: its controllers, found by alias, and its disconnection.
	/// </summary>
	public class PritelixToy
	{
		#region Members
		private readonly string _alias;
		private readonly IControllerFactory _controllerFactory;
		private readonly Dictionary<string, IToyController> _controllers;
		#endregion

		#region Constructors
		internal PritelixToy(string alias, IControllerFactory controllerFactory)
		{
			_alias = alias;
			_controllerFactory = controllerFactory;
			_controllers = new Dictionary<string, IToyController>();
		}
		#endregion

		#region Properties
		public string Alias
		{
			get { return _alias; }
		}

		/// <summary>
		/// The toy's controllers, those its configuration names.
		/// </summary>
		public IEnumerable<IToyController> Controllers
		{
			get { return _controllers.Values; }
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the toy is disconnected.
		/// </summary>
		public event DisconnectEventHandler Disconnected;

		internal void OnDisconnected()
		{
			if (Disconnected != null)
			{
				Disconnected(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Methods
		internal void AddController(string alias, string type)
		{
			_controllers[alias] = _controllerFactory.Create(alias, type, this);
		}

		/// <summary>
		/// Gets the controller with the given alias, as the given controller interface.
		/// </summary>
		public T GetControllerByAlias<T>(string alias)
		{
			IToyController controller;
			if (!_controllers.TryGetValue(alias, out controller) || !(controller is T))
			{
				throw new ToyException(String.Format("Toy {0} has no {1} controller with alias {2}", this, typeof(T).Name, alias));
			}
			return (T)controller;
		}

		public override string ToString()
		{
			return _alias;
		}
		#endregion
	}
}
