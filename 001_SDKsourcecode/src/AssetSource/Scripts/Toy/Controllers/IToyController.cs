namespace Pritelix.Platform.Toy {
	
	/// <summary>
	/// The basic interface of a controller (potentiometer, accelerometer etc.)
	/// </summary>
	public interface IToyController {
		/// <summary>
		/// Gets the alias.
		/// The alias is set in the studio and would most likely be the same as the name of the hardware service that
		/// it is related to in the toy editor.
		/// </summary>
		/// <value>The alias.</value>
		string Alias {
			// The interface exposes only a getter, so callers cannot rename a controller through
			// it.
			get;
		}

		/// <summary>
		/// A reference to its parent, the toy.
		/// </summary>
		/// <value>The toy.</value>
		PritelixToy Toy {
			// Lets a handler holding just the controller reach the toy it belongs to.
			get;
		}
	}
}
