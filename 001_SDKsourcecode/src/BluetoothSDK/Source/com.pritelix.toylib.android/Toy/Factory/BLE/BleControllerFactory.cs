/*
 * Builds the BLE implementation of a toy controller from its type string, so a toy description can
 * name its controllers by type and alias. Each call returns a new instance bound to the given toy.
 * The type is matched exactly against lowercase names, so "Button" or "LED" falls through to the
 * error case.
 */
using System;

namespace Pritelix.Platform.Toy {
	internal class BleControllerFactory : IControllerFactory {

		public BleControllerFactory() {
		}



		public IToyController Create(String controllerAlias, String controllerType, PritelixToy toy) {

			IToyController controller;

			switch (controllerType) {
				case "button":
					controller = new BleButtonController(controllerAlias, toy);
					break;
				case "accelerometer":
					controller = new BleAccelerometerController(controllerAlias, toy);
					break;
				case "hotspot":
					controller = new BleHotspotController(controllerAlias, toy);
					break;
				case "piezo":
					controller = new BlePiezoController(controllerAlias, toy);
					break;
				case "led":
					controller = new BleLEDController(controllerAlias, toy);
					break;
				case "colorsensor":
					controller = new BleColorSensorController(controllerAlias, toy);
					break;
				case "preloadedsound":
					controller = new BlePreloadedSoungController(controllerAlias, toy);
					break;
				case "rfid":
					controller = new BleRFIDController(controllerAlias, toy);
					break;
				case "file":
					controller = new BleFileController(controllerAlias, toy);
					break;
				case "rawinput":
					controller = new BleRawInputController(controllerAlias, toy);
					break;
				case "rawoutput":
					controller = new BleRawOutputController(controllerAlias, toy);
					break;
				case "rawio":
					controller = new BleRawIOController(controllerAlias, toy);
					break;
				// Any type string with no matching case, null included, throws ToyException
				// instead of returning null, so callers never receive an empty controller.
				default:
					throw new ToyException("Unknown controller type " + controllerType);
			}

			return controller;
		}
	}
}
