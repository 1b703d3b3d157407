/*
 * Shows an image on the simulated LCD by sending its name as a generic update-data message with
 * this controller's alias and the LCD-screen type.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	class SimulatedLCDController :
		LCDScreenController
	{
		private readonly PritelixSimulatedToy _simulatedToy;

		public SimulatedLCDController(string alias, PritelixToy toy) : base(alias, toy)
		{
			// The cast throws InvalidCastException unless the toy is a PritelixSimulatedToy.
			_simulatedToy = (PritelixSimulatedToy) toy;
		}

		public override void setImage(string imageName) {
			var message = new GenericMessage();
			message.ControllerAlias = Alias;
			message.ControllerType = TYPE_LCD_SCREEN;
			message.Data = imageName;
			var appMessage = new AppToSimMessage();
			appMessage.GenericMessage = message;
			appMessage.Type = AppToSimMessageType.UPDATE_DATA;


		    _simulatedToy.SendMessage(appMessage);
		}
	}
}
