/*
 * Controller contract with Up and Down events that carry only plain EventArgs.
 */
namespace Pritelix.Platform.Toy {
	public interface IButtonController : IToyController {
		
		event ButtonDelegate Up;
		event ButtonDelegate Down;
	}
}
