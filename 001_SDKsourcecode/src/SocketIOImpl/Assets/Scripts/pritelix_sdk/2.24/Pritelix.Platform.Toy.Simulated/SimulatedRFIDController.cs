/*
 * Turns simulator RFID messages into tag events. A read update raises tag-attached for the reader
 * and tag, and every other update type raises tag-detached.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedRFIDController : RFIDController, ISimulatedToyControllerMessageReceiver
	{
		public SimulatedRFIDController(String alias, PritelixToy toy)
			: base(alias, toy)
		{}
		
		public void handleMessage(Object message)
		{
			UpdateRFIDMessage tagMessage = (UpdateRFIDMessage) message;										
			if (tagMessage.Type == UpdateRFIDType.TAG_UPDATE_READ)
			{
				this.InvokeTagAttached(tagMessage.Rfid, tagMessage.Tag);
			}else
			{
				this.InvokeTagDetached(tagMessage.Rfid, tagMessage.Tag);
			}
		}
	}
}
