/*
 * Base for color sensor controllers. Subclasses call InvokeColorUpdate or
 * InvokeColorRecognitionUpdate when the toy reports a reading, and these raise ColorUpdated or
 * ColorRecognized to the subscribed handlers. Subscriptions go through custom event accessors that
 * rebuild private multicast delegates inside methods locked on the instance, so concurrent add and
 * remove calls are serialized. ColorUpdateEventArgs carries the three channel values of a raw
 * reading.
 */
using System;
using System.Collections.Generic;
using Com.Pritelix.Platform.Creator.Protocol;

namespace Pritelix.Platform.Toy
{
	internal abstract class ColorSensorController
		: ToyController, IColorSensorController
	{
		/// <summary>
		/// Private backing delegates, which are null while no handler is subscribed.
		/// </summary>
		private event ColorDelegate _colorDelegateInvoker;
		private event ColorRecognitionDelegate _colorRecognitionDelegateInvoker;

		public ColorSensorController(string alias, PritelixToy toy)
			: base(alias, toy)
		{
		}

		public event ColorDelegate ColorUpdated
		{
			add { AddHandlerToColorDelegateInvoker(value); }
			remove { RemoveHandlerFromColorDelegateInvoker(value); }
		}

		public event ColorRecognitionDelegate ColorRecognized
		{
			add { AddHandlerToColorRecognitionDelegateInvoker(value); }
			remove { RemoveHandlerFromColorRecognitionDelegateInvoker(value); }
		}

		/// <summary>
		/// Synchronized takes a lock on this instance, so the read-combine-write of the delegate is
		/// not interleaved with another add or remove on the same controller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToColorDelegateInvoker(ColorDelegate handler)
		{
			_colorDelegateInvoker =
				(ColorDelegate)Delegate.Combine(_colorDelegateInvoker, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromColorDelegateInvoker(ColorDelegate handler)
		{
			// Removing a handler that was never added leaves the delegate unchanged, and removing
			// the last one sets it back to null.
			_colorDelegateInvoker =
				(ColorDelegate)Delegate.Remove(_colorDelegateInvoker, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void AddHandlerToColorRecognitionDelegateInvoker(ColorRecognitionDelegate handler)
		{
			_colorRecognitionDelegateInvoker =
				(ColorRecognitionDelegate)Delegate.Combine(_colorRecognitionDelegateInvoker, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void RemoveHandlerFromColorRecognitionDelegateInvoker(ColorRecognitionDelegate handler)
		{
			_colorRecognitionDelegateInvoker =
				(ColorRecognitionDelegate)Delegate.Remove(_colorRecognitionDelegateInvoker, handler);
		}

		/// <summary>
		/// Handlers run synchronously on the caller's thread in subscription order. With none
		/// subscribed, the reading is dropped.
		/// </summary>
		protected void InvokeColorUpdate(int red, int green, int blue)
		{
			if (_colorDelegateInvoker != null)
			{
				_colorDelegateInvoker(this, new ColorUpdateEventArgs(red, green, blue));
			}
		}

		protected void InvokeColorRecognitionUpdate(string colorSensor, string colorName)
		{
			if (_colorRecognitionDelegateInvoker != null)
			{
				_colorRecognitionDelegateInvoker(this, new ColorRecognitionEventArgs(colorSensor, colorName));
			}
		}
	}

	// which color is seen by the sensor
	public class ColorUpdateEventArgs : EventArgs
	{
		private readonly int _red;
		private readonly int _green;
		private readonly int _blue;

		public ColorUpdateEventArgs(int red, int green, int blue)
		{
			_red = red;
			_green = green;
			_blue = blue;
		}
		public int Red
		{
			get { return _red; }
		}

		public int Green
		{
			get { return _green; }
		}

		public int Blue
		{
			get { return _blue; }
		}
	}
}
