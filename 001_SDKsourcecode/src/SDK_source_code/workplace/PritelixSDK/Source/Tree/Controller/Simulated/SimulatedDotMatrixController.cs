/*
 * Sends an LED grid to the simulator as a generic update-data message tagged with this
 * controller's alias and the dot-matrix type, with the grid flattened to text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	class SimulatedDotMatrixController :
		DotMatrixController
	{
		private readonly PritelixSimulatedToy _simulatedToy;

		public SimulatedDotMatrixController(String alias, PritelixToy toy) : base(alias, toy)
		{
			_simulatedToy = (PritelixSimulatedToy)toy;
		}

		public override void setMatrix(Int32[][] LEDsMatrix) {
			var message = new GenericMessage();
			message.ControllerAlias = Alias;
			message.ControllerType = TYPE_DOT_MATRIX;
			message.Data = serializeLedMatrix(LEDsMatrix);

			var appMessage = new AppToSimMessage();
			appMessage.GenericMessage = message;
			appMessage.Type = AppToSimMessageType.UPDATE_DATA;

			_simulatedToy.SendMessage(appMessage);
		}

		// serializes an array of binary array of form [[0,1,1],[0,1,0],'... into a string like:
		// "0 1 1,0 1 0,0 1 1..."
		private String serializeLedMatrix(Int32[][] LEDsMatrix) {
	        StringBuilder builder = new StringBuilder();

	        foreach(Int32[] row in LEDsMatrix) {
	            // A comma is written before every row, and the spare leading one is cut at the
	            // end. For [[0,1,1],[0,1,0]] the builder holds ",0 1 1" and then ",0 1 1,0 1 0",
	            // which is returned as "0 1 1,0 1 0".
	            builder.Append(",");
	            foreach(Int32 LEDstate in row)
	                builder.Append(LEDstate.ToString()).Append(" ");

				builder.Remove(builder.Length-1, 1); // remove the last space
	        }

			builder.Remove(0, 1);
			return builder.ToString();
		}
	}
}
