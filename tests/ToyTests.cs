/*
 * Exercises the toy connection against a simulated kitchen toy: each test instance boots the
 * framework, adds a ConnectToToy component, and records every cutting board, stove, heat, faucet
 * and oven door event as a string. Tests drive Host.toy with text commands, then check the
 * recorded events alongside ToyManager state, the toy's LEDs and the commands sent to it. xUnit
 * builds a new instance for each test, so the event list always starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ToyTests
{
	private readonly List<string> _events = new List<string>();

	public ToyTests()
	{
		Host.BootFramework();
		new GameObject("Toy").AddComponent<ConnectToToy>();
		// The subscriptions come after these frames, so events raised while connecting are not
		// recorded and each test can assert its exact list.
		Host.Frames(3);
		// The data argument is dropped, so a heat change with no item is recorded as "STOVE_SWITCH
		// NONE STOVE_HEAT_MED".
		ToyManager.ToyEvent record = (sender, item, toyEvent, data) => _events.Add(sender + " " + item + " " + toyEvent);
		ToyManager.instance.eventItemCuttingBoard += record;
		ToyManager.instance.eventItemStoveTop += record;
		ToyManager.instance.eventStoveHeat += record;
		ToyManager.instance.eventFaucet += record;
		ToyManager.instance.eventOvenDoor += record;
	}

	[Fact]
	public void ScannerConnectsTheKitchenAndPushesItsLeds()
	{
		Assert.True(ToyManager.instance.isKitchenConnected);
		Assert.Equal(1.0, Host.toy.leds["ConnectivityGreenLed"]);
		Assert.Equal(0.0, Host.toy.leds["Stove_LED"]);
		Assert.Equal(new[] { "SOUND_OFF" }, Host.toy.commands);
	}

	[Fact]
	public void ItemsPutOnAndTakenOffTheBoardAndStoveAreAttachedAndDetached()
	{
		Host.toy.Command("put board apple");
		Host.toy.Command("put stove pot");
		Host.toy.Command("take board apple");

		Assert.Equal(new[] { "CUTTING_BOARD APPLE ATTACHED", "STOVE_TOP POT ATTACHED", "CUTTING_BOARD APPLE DETACHED" }, _events);
		Assert.True(ToyManager.instance.isTagConnected(TOY_ITEM.POT, TOY_SENDER.STOVE_TOP));
		Assert.Equal("SOUND_THUMP", Host.toy.commands[Host.toy.commands.Count - 1]);
	}

	[Fact]
	public void StoveKnobCrossingItsThresholdsRaisesTheHeatEventsInOrder()
	{
		foreach (string value in new[] { "100", "150", "200", "899", "900", "199" })
			Host.toy.Command("knob " + value);

		// Six readings yield four events, so not every reading raises one, and the list ends on
		// OFF after the last reading, 199.
		Assert.Equal(new[] { "STOVE_SWITCH NONE STOVE_HEAT_OFF", "STOVE_SWITCH NONE STOVE_HEAT_MED", "STOVE_SWITCH NONE STOVE_HEAT_HIGH", "STOVE_SWITCH NONE STOVE_HEAT_OFF" }, _events);
		Assert.Equal(0.0, Host.toy.leds["Stove_LED"]);
	}

	[Fact]
	public void FaucetAndOvenButtonsTurnOnAndOffAndOpenAndClose()
	{
		Host.toy.Command("faucet on");
		Host.toy.Command("oven open");
		Host.toy.Command("faucet off");
		Host.toy.Command("oven closed");

		Assert.Equal(new[] { "FAUCET NONE ON", "OVEN_DOOR NONE OPEN", "FAUCET NONE OFF", "OVEN_DOOR NONE CLOSED" }, _events);
		Assert.False(ToyManager.instance.isFaucetOn);
		Assert.Equal(1.0, Host.toy.leds["OvenLED"]);
	}

	[Fact]
	public void SendFileReportsProgressThenCompletion()
	{
		List<int> percents = new List<int>();
		bool complete = false;
		// Samples the send percentage at each display update, so the final sample must read 100.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.UPDATE_DISPLAY, e => percents.Add(SoltaRa.instance.getInt(CLOUD.INT_PERCENT_SEND_FILE)));
		SoltaRa.instance.dispatcher.addEventListener(EVENT.SEND_FILE_COMPLETE, e => complete = true);

		ToyManager.instance.sendFile(new byte[10000]);
		Host.Frames(2);
		// Two frames are not enough to send 10000 bytes, and completion is only checked after
		// twelve.
		Assert.False(complete);
		Host.Frames(10);

		Assert.True(complete);
		Assert.True(percents.Count > 2);
		Assert.Equal(100, percents[percents.Count - 1]);
		Assert.Equal(10000, Host.toy.installedFile.Length);
	}

	[Fact]
	public void MisconstructedTagDataIsRejected()
	{
		// counts that promise more or fewer tags than the data carries
		Host.toy.Command("data AppSpecific,0100080707");
		Host.toy.Command("data AppSpecific,0203");
		Host.toy.Command("data AppSpecific,01");

		Assert.Empty(_events);
	}

	[Fact]
	public void DisconnectDetachesTheItemsOnTheToy()
	{
		Host.toy.Command("put board carrot");
		Host.toy.Command("disconnect");

		Assert.False(ToyManager.instance.isKitchenConnected);
		Assert.False(ToyManager.instance.isTagConnected(TOY_ITEM.CARROT, TOY_SENDER.CUTTING_BOARD));
		// The detach comes from the disconnect itself, after the attach raised by the put.
		Assert.Equal("CUTTING_BOARD CARROT DETACHED", _events[_events.Count - 1]);
	}
}
