/*
 * Connects the kitchen toy over BLE when the scene starts and tries to connect again after each
 * disconnect. Start subscribes to the shared scanner's Connected event once, then requests a
 * connection with a JSON description of the toy's controllers. When the toy connects, the handler
 * keeps a reference to it, subscribes to its Disconnected event, initializes controllers through
 * ToyManager and raises the connected flag. On disconnect it clears the flag, sends the flow back
 * to the menu, logs an analytics event and requests a new connection. That new connection is
 * handled by the same Connected handler.
 */
using System;
using UnityEngine;
using Pritelix.Platform.Toy;
using Pritelix.Platform.ToyScanner;

public class ConnectToToy : MonoBehaviour {
	
	/// <summary>
	/// Set in handleToyConnected to the toy carried by the connect event.
	/// </summary>
	PritelixToy _pritelixToy;

	// Use this for initialization
	void Start () {
		
		// Required to make this coroutine respond well to platform suspend
		Application.runInBackground = true;
		
		// Get the scanner
		PritelixBleToyScanner scanner = PritelixBleToyScannerFactory.Scanner;
		
		// Register event handlers
		scanner.Connected += handleToyConnected;
		
		// Connect to toy
		_connectToToy();
	}
	
	/// <summary>
	/// Only starts a connection attempt; the result arrives later through the scanner's Connected
	/// event. Both Start and handleDisconnected call it.
	/// </summary>
	private void _connectToToy() {
		Debug.Log("Connecting to kitchen toy...");
		PritelixBleToyScanner scanner = PritelixBleToyScannerFactory.Scanner;
		// Connect to the toy
		String spec = @"{""version"":""2.0.0"",""controllers"":[{""type"":""button"",""alias"":""ConnectivityButton"",""componentId"":0,""pin"":""1.1""},{""type"":""button"",""alias"":""SwitchFaucet"",""componentId"":1,""pin"":""2.0""},{""type"":""button"",""alias"":""OvenDoorReader"",""componentId"":2,""pin"":""2.3""},{""type"":""piezo"",""alias"":""SwitchStove"",""componentId"":3,""pin"":""0.2""},{""type"":""led"",""alias"":""led"",""leds"":{""ConnectivityGreenLed"":""2.8"",""Stove_LED"":""2.1"",""OvenLED"":""2.2"",""LowPower"":""2.7""},""componentId"":5},{""type"":""rawio"",""alias"":""AppSpecific"",""componentId"":4,""commands"":{""SOUND_OFF"":[0],""SOUND_BOILING_HIGH"":[1],""SOUND_BOILING_LOW"":[2],""SOUND_FAUCET_OFF"":[3],""SOUND_FAUCET_ON"":[4],""SOUND_FRY_HIGH"":[5],""SOUND_FRY_LOW"":[6],""SOUND_HARD_SLICE"":[7],""SOUND_INACTIVE"":[8],""SOUND_LOW_BUTTERY"":[9],""SOUND_CLOSE_OVEN"":[10],""SOUND_OPEN_OVEN"":[11],""SOUND_POWER_DOWN"":[12],""SOUND_POWER_UP"":[13],""SOUND_SPLASH"":[14],""SOUND_SQUISHY_SLICE"":[15],""SOUND_STIRRING"":[16],""SOUND_THUMP"":[17],""SOUND_TURN_STOVE_KNOB"":[18]},""characteristic"":""0C00AFB2-C919-E493-E74B-A26912E081FA"",""writeWithResponse"":true,""appSpecific"":true,""ackType"":""indication""},{""type"":""file"",""alias"":""File""}],""toyTypeId"":4176}";

		scanner.ConnectToy(spec);
	}
	
	/// <summary>
	/// Runs for every successful connection, including reconnects, and subscribes to Disconnected
	/// on the toy it is given.
	/// </summary>
	private void handleToyConnected(object sender, ConnectEventArgs e)
	{
		Debug.Log("Pritelix toy is now connected, alright!");
		
		// Store a reference to the toy
		_pritelixToy = e.Toy;
		
		// Register disconnect event handler
		_pritelixToy.Disconnected += handleDisconnected;
		
		//Initialize controllers
		ToyManager.instance.initializeControllers(_pritelixToy);

		// Set only after the controllers are initialized.
		ToyManager.instance.isKitchenConnected = true;
	}
	
	private void handleDisconnected(object sender, EventArgs e)
	{
		Debug.Log("Pritelix toy disconnected");
		
		ToyManager.instance.isKitchenConnected = false;
		
		// The menu flow event and analytics log come first, then the reconnect request is made
		// right away, with no delay or attempt limit.
		ConstantsEvent.dispatchFlowEvent(FLOW.RETURN_TO_MENU_DISCONNECT);
		ConstantsApp.requestAnalytics().LogEvent("ToyDisconnection");
		_connectToToy();
	}
}
