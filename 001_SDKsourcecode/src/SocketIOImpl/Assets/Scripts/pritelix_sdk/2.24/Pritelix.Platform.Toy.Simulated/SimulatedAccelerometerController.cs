/*
 * Turns simulator messages into accelerometer events. The constructor maps each of three message
 * classes to a handler. handleMessage looks up the handler by the message's runtime type and calls
 * it. The handler casts the message and raises the matching shake, continuous tilt or discrete
 * tilt event through the base controller.
 */
using System;
using System.Collections.Generic;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedAccelerometerController : AccelerometerController, ISimulatedToyControllerMessageReceiver
	{

		/// <summary>
		/// Keys are exact runtime types, so the lookup in handleMessage matches only these three
		/// classes and not subclasses of them.
		/// </summary>
		private Dictionary<Type, Action<object>> _mapMessageToHandler;
		public SimulatedAccelerometerController(String alias, PritelixToy toy)
					:base (alias, toy)
		{
			_mapMessageToHandler = new Dictionary<Type, Action<object>>();
			_mapMessageToHandler.Add(typeof(ChangeDiscreteTiltMessage), handleChangeDiscreteTiltMessage);
			_mapMessageToHandler.Add(typeof(UpdateContinuousTiltMessage), handleUpdateContinuousTiltMessage);
			_mapMessageToHandler.Add(typeof(ShakeMessage), handleShakeMessage);
		}

		/// <summary>
		/// A null message throws at GetType before any lookup is made.
		/// </summary>
		public void handleMessage(Object message)
		{
			Type type = message.GetType();
			Action<Object> handler = _mapMessageToHandler[type];
			if (handler != null)
			{
				handler(message);
			}else
			{
				throw new ToyException("SimulatedAccelerometerController: Could not handle message type " + type);
			}
		}

		private void handleShakeMessage(Object shakeMessage)
		{
			this.InvokeShake();
		}

		private void handleUpdateContinuousTiltMessage(Object continuousTiltMessage)
		{
			UpdateContinuousTiltMessage tiltMessage = (UpdateContinuousTiltMessage)continuousTiltMessage;
			double horizontalAngle = tiltMessage.HorizontalAngle;
			double verticalAngle = tiltMessage.VerticalAngle;
			this.InvokeContinousTiltUpdate(horizontalAngle, verticalAngle);
		}

		private void handleChangeDiscreteTiltMessage(Object discreteTiltMessage)
		{
			ChangeDiscreteTiltMessage tiltMessage = (ChangeDiscreteTiltMessage)discreteTiltMessage;
			// The wire values are cast straight to DiscreteTilt, so their numbers must line up
			// with that enum's values.
			DiscreteTilt horizontalDirection = (DiscreteTilt)tiltMessage.Horizontal;
			DiscreteTilt verticalDirection = (DiscreteTilt)tiltMessage.Vertical;
			this.InvokeDiscreteTiltUpdate(horizontalDirection, verticalDirection);
		}
	}
}
