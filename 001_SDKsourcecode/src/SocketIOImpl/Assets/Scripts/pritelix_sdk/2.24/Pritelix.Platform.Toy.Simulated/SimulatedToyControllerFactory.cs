/*
 * Maps a controller type string to the matching simulated controller class and constructs it with
 * the given alias and owning toy. Matching is exact and case-sensitive, so "Button" or " led" fall
 * through to the default case. Each call builds a new instance, and the factory keeps no state of
 * its own.
 */
using System;

namespace Pritelix.Platform.Toy.Simulated
{
	/// <summary>
	/// Creates a ToyController, that handle communication with simulation
	/// </summary>
	internal class SimulatedToyControllerFactory : IControllerFactory
	{

		public SimulatedToyControllerFactory()
		{
		}

		public IToyController Create(string controllerAlias, String controllerType, PritelixToy toy)
		{
			IToyController controller;
			// The "preloadedsound" type maps to SimulatedPreloadedController, so the type string
			// and the class name do not share a stem.
			switch (controllerType)
			{
				case "button":
					controller = new SimulatedButtonController(controllerAlias, toy);
					break;

				case "accelerometer":
					controller = new SimulatedAccelerometerController(controllerAlias, toy);
					break;

				case "hotspot":
					controller = new SimulatedHotspotController(controllerAlias, toy);
					break;

				case "piezo":
					controller = new SimulatedPiezoController(controllerAlias, toy);
					break;

				case "led":
					controller = new SimulatedLEDController(controllerAlias, toy);
					break;

				case "rfid":
					controller = new SimulatedRFIDController(controllerAlias, toy);
					break;

				case "potentiometer":
					controller = new SimulatedPotentiometerController(controllerAlias, toy);
					break;

				case "colorsensor":
					controller = new SimulatedColorSensorController(controllerAlias, toy);
					break;

				case "preloadedsound":
					controller = new SimulatedPreloadedController(controllerAlias, toy);
					break;

				case "motor":
					controller = new SimulatedMotorController(controllerAlias, toy);
					break;

				case "dotmatrix":
					controller = new SimulatedDotMatrixController(controllerAlias, toy);
					break;


				case "lcdscreen":
					controller = new SimulatedLCDController(controllerAlias, toy);
					break;
				case "rawinput":
					controller = new SimulatedRawInputController(controllerAlias, toy);
					break;
				case "rawoutput":
					controller = new SimulatedRawOutputController(controllerAlias, toy);
					break;
				case "rawio":
					controller = new SimulatedRawIOController(controllerAlias, toy);
					break;
				// An unrecognised type, including a null string, throws a ToyException that names
				// the type. A caller never gets a null controller back.
				default:
					throw new ToyException("Unknown controller type " + controllerType);
			}
			return controller;
		}
	}
}
