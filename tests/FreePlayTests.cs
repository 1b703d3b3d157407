/*
 * Free-play tests boot to the main menu, open free play, wait three seconds, and set every random
 * pick to its lowest choice. Each test then drives the toy with text commands through Host.toy and
 * checks the scripts the world runs, the state of the cookware, or an animation. Every test gets a
 * fresh free-play world because the constructor runs again for each one.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>Free play, driven through Main and the BLE toy stand-in.</summary>
public class FreePlayTests
{
	public FreePlayTests()
	{
		AppTests.BootToMenu();
		Host.Tap("ButtonMenuFreePlay");
		Host.Seconds(3);
		Host.FixedRandom();
	}

	/// <summary>
	/// Reads Main's private field on each access, so it returns whichever world Main holds at that
	/// moment.
	/// </summary>
	private static WorldFreePlay _world
	{
		get { return Host.Field<WorldFreePlay>(Main.instance, "_world"); }
	}

	[Fact]
	public void FoodOnTheBoardRunsItsIntroAndTheKnifeChopsIt()
	{
		// the highest picks lead the apple's intro to a fun fact, then to the apple's branch on the board
		Host.FixedRandom(true);
		Host.toy.Command("put board apple");
		System.Collections.Generic.List<string> scripts = Host.ScriptsIn(40);
		// GetRange(1, 3) skips the script that was already running before the apple was placed.
		Assert.Equal(new[] { "ScriptFreePlayIntroApple", "ScriptFreePlayFunFactIntro", "ScriptFreePlayCuttingBoardAppleBranch" }, scripts.GetRange(1, 3));
		Assert.True(_world.cuttingBoard.requestApple().isOn);
		Assert.True(_world.cuttingBoard.visible);

		// the knife enters, chops, and the carrot says its chop line
		Host.toy.Command("put board knife");
		bool chopLine = false;
		// The flag is ORed on every frame, so the chop line counts if it plays on any frame within
		// those 600.
		Host.Frames(600, () => chopLine |= SoltaRa.instance.sound.isPlaying(SOUND.VO_033));
		Assert.True(chopLine);

		// free play answers the next food
		Host.toy.Command("take board knife");
		Host.toy.Command("take board apple");
		// Both items come off and the world gets five seconds before the next food arrives.
		Host.Seconds(5);
		Host.toy.Command("put stove tomato");
		Assert.Contains("ScriptFreePlayIntroTomato", Host.ScriptsIn(10));
	}

	[Fact]
	public void PotOnTheStoveBoilsWithTheKnobHigh()
	{
		Host.toy.Command("put stove pot");
		Host.Seconds(3);
		Host.toy.Command("knob 500");
		Host.Seconds(1);
		// A knob reading of 500 should give a simmer, and 1000 a boil.
		Assert.Equal(PotCookware.STATE_POT.SIMMER, _world.stove.requestPot().statePot);
		Host.toy.Command("knob 1000");
		Host.Seconds(1);
		Assert.Equal(PotCookware.STATE_POT.BOIL, _world.stove.requestPot().statePot);
	}

	[Fact]
	public void OvenDoorBranchesToTheOvenScriptOnlyInFreePlay()
	{
		Host.toy.Command("oven open");
		Assert.Contains("ScriptFreePlayOvenOpen", Host.ScriptsIn(4));
		Host.toy.Command("oven closed");
		Assert.Contains("ScriptFreePlayOvenClose", Host.ScriptsIn(4));

		// After leaving free play and entering the Guess game, the same oven command must no
		// longer start the free-play oven script.
		ConstantsEvent.dispatchFlowEvent(FLOW.RETURN_TO_MENU);
		Host.Seconds(1);
		SoltaRa.instance.setInt(CLOUD.INT_SELECTED_GAME, (int)ScreenMenuGames.GAME_TYPE.GUESS);
		ConstantsEvent.dispatchFlowEvent(FLOW.ENTER_GAMES);
		Host.Seconds(2);
		Host.toy.Command("oven open");
		Assert.DoesNotContain("ScriptFreePlayOvenOpen", Host.ScriptsIn(4));
	}

	[Fact]
	public void FaucetTurnsTheFaucetOnAndOff()
	{
		// Finds the faucet's Spine animation by its object name so its current animation can be
		// read.
		SkeletonAnimation faucet = System.Array.Find(Engine.Objects(), o => o.name == "FaucetAnimation").GetComponent<SkeletonAnimation>();
		Host.toy.Command("faucet on");
		Host.Seconds(2);
		Assert.Equal("Faucet_Running", faucet.AnimationName);
		Host.toy.Command("faucet off");
		Host.Seconds(0.5f);
		// Half a second after "faucet off", the faucet is playing its on-to-off transition.
		Assert.Equal("Faucet_On_to_Off", faucet.AnimationName);
	}
}
