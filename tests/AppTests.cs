/*
 * End-to-end checks that drive the app as a user would. Host.Boot starts it and Host.Seconds
 * advances game time, while taps by button name or screen position, flow events and mouse drags
 * move it between screens. Assertions then look at which screens exist through Host.Screen, at
 * Main.instance and at SaveData.savedGame, with private fields read through Host.Field.
 * BootToSplash and BootToMenu are shared setups: the first boots, saves firstTimePlay as false and
 * boots again with true, and the second adds a SKIP_HIT flow event. Each tap or event is followed
 * by some seconds, so the transition it starts has run before anything is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The app's flows, from Main's start, driven as a user does: frames, taps and the toy.</summary>
public class AppTests
{
	/// <summary>Boots past the loading screen; a later launch, with the first use done, reaches the splash.</summary>
	public static void BootToSplash()
	{
		Host.Boot();
		// The second boot starts from this saved state, with firstTimePlay cleared, and its five
		// seconds are expected to end at the splash rather than at first use.
		SaveData.savedGame.firstTimePlay = false;
		SaveData.Save();
		Host.Boot(true);
		Host.Seconds(5);
	}

	public static void BootToMenu()
	{
		BootToSplash();
		ConstantsEvent.dispatchFlowEvent(FLOW.SKIP_HIT);
		Host.Seconds(2);
	}

	[Fact]
	public void FirstLaunchOpensFirstUse_ALaterLaunchTheSplashWithTheMusicMuteKept()
	{
		Host.Boot();
		Assert.NotNull(Host.Screen<ScreenLoading>());
		Host.Seconds(4);
		Assert.NotNull(Host.Screen<ScreenFirstUse>());
		Assert.Null(Host.Screen<ScreenLoading>());
		Assert.Equal(Main.WORLD_TRANSITION_STATE.TO_FIRST_USE, Main.instance.worldTransitionState);

		// the toy is already connected: Connect goes straight to the splash
		Host.Seconds(2);
		// This music tap is what the last assertion checks after the relaunch, where mutedMusic
		// must still be true.
		Host.Tap("ButtonNavigationMusic");
		Host.Tap("ButtonFirstUseConnect");
		Host.Seconds(3);
		Assert.NotNull(Host.Screen<ScreenSplash>());

		Host.Boot(true);
		Host.Seconds(5);
		Assert.NotNull(Host.Screen<ScreenSplash>());
		Assert.Null(Host.Screen<ScreenFirstUse>());
		// A count of 2 after two boots shows that timesOpened, like the mute set above, survives
		// Host.Boot(true).
		Assert.Equal(2, SaveData.savedGame.timesOpened);
		Assert.True(SoltaRa.instance.sound.mutedMusic);
	}

	[Fact]
	public void AgeGateRejectsAWrongDigitAndOpensTheUpdateAfterTheFourRightOnes()
	{
		BootToSplash();
		Host.Tap("ButtonNavigationSettings");
		Host.Seconds(2);
		Assert.NotNull(Host.Screen<ScreenAgeGate>());

		List<int> code = Host.AgeGateDigits();
		// code[0] % 9 + 1 differs from code[0] for any digit from 0 to 9: 4 gives 5, 8 gives 9,
		// and 9 and 0 both give 1, so this tap is always wrong.
		Host.TapAgeGateDigit(code[0] % 9 + 1);
		Host.Seconds(1);
		Assert.NotNull(Host.Screen<ScreenAgeGateError>());
		// The dialog is closed by tapping the world position of the parent of the text reading ok,
		// that is, the object holding that label.
		Host.Tap(Host.Texts().First(t => t.text == "ok").transform.parent.position);
		Host.Seconds(1);
		Assert.Null(Host.Screen<ScreenAgeGateError>());

		// Reading the digits again instead of reusing code means the check still holds if closing
		// the error shows a new code.
		foreach (int digit in Host.AgeGateDigits())
			Host.TapAgeGateDigit(digit);
		Host.Seconds(2);
		Assert.NotNull(Host.Screen<ScreenUpdate>());
	}

	[Fact]
	public void MainMenuButtonsLeadToFreePlayGamesMusicAndRecipes()
	{
		BootToMenu();
		Assert.NotNull(Host.Screen<ScreenMenu>());

		Host.Tap("ButtonMenuGames");
		Host.Seconds(3);
		Assert.NotNull(Host.Screen<ScreenMenuGameDifficulty>());
		Host.Tap("ButtonDifficultyToddler");
		Host.Seconds(4);
		Assert.NotNull(Host.Screen<ScreenMenuGames>());

		// Each pass first returns to the menu, because the pass before left the music or recipes
		// menu open.
		foreach (KeyValuePair<FLOW, Type> menu in new Dictionary<FLOW, Type> {
			{ FLOW.OPEN_MUSIC_MENU, typeof(ScreenMenuMusic) }, { FLOW.OPEN_RECIPES_MENU, typeof(ScreenMenuRecipes) } })
		{
			ConstantsEvent.dispatchFlowEvent(FLOW.RETURN_TO_MENU);
			Host.Seconds(2);
			Host.Tap(menu.Key == FLOW.OPEN_MUSIC_MENU ? "ButtonMenuMusic" : "ButtonMenuRecipes");
			Host.Seconds(3);
			// The screen type comes from the dictionary at run time, so Main's private _screens
			// list is searched for an open screen of exactly that type.
			Assert.Contains(Host.Field<System.Collections.Generic.List<ScreenBase>>(Main.instance, "_screens"), s => s.GetType() == menu.Value && s.state == SCREEN_STATE.OPEN);
		}

		ConstantsEvent.dispatchFlowEvent(FLOW.RETURN_TO_MENU);
		Host.Seconds(2);
		Host.Tap("ButtonMenuFreePlay");
		Host.Seconds(3);
		Assert.Equal(Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY, Main.instance.worldTransitionState);
		// Assert.IsType requires exactly WorldFreePlay, not a subtype, in Main's private _world.
		Assert.IsType<WorldFreePlay>(Host.Field<World>(Main.instance, "_world"));
	}

	[Fact]
	public void StickerScreenPlacesAStickerAndTheFifthGivesATrophy()
	{
		BootToMenu();
		for (int round = 1; round <= 5; round++)
		{
			// Rounds 1 to 4 each add a sticker at index round - 1. Round 5 is expected to turn
			// them into the single trophy, since the end checks one trophy and no stickers.
			ConstantsEvent.rewardSticker();
			Host.Seconds(2);
			Assert.NotNull(Host.Screen<ScreenRewardStickers>());
			StickerType picked = _dragStickerToBoard();
			Assert.NotEqual(StickerType.None, picked);
			Host.Seconds(12);
			Assert.Null(Host.Screen<ScreenRewardStickers>());
			if (round < 5)
				Assert.Equal(picked, SaveData.savedGame.stickerData[round - 1].type);
		}
		Assert.Single(SaveData.savedGame.trophyData);
		Assert.Empty(SaveData.savedGame.stickerData);

		// Finding the trophy again after the relaunch shows that it outlives Host.Boot(true) and
		// is not only held in memory.
		Host.Boot(true);
		Assert.Single(SaveData.savedGame.trophyData);
	}

	/// <summary>Presses over a tray icon, moves to the board and releases there; gives the type the press picked.</summary>
	private static StickerType _dragStickerToBoard()
	{
		Camera camera = GameObject.Find("UICamera").GetComponent<Camera>();
		// WorldToScreenPoint gives the pixels that Engine.SetMouse takes. With the stub camera at
		// orthographicSize 5, a point 1 unit right of the camera maps to x = 1024 + 1536 / 10 =
		// 1177.6.
		Vector3 from = camera.WorldToScreenPoint(Host.Find("StickerTray").transform.Find("BasicImage(Clone)").position);
		Vector3 to = camera.WorldToScreenPoint(Host.Find("StickerBoard").transform.position);
		Engine.SetMouse(from.x, from.y, true);
		// Press, move while held, release: each SetMouse is only read at the start of the next
		// Frame, so one Frame must follow each call.
		Engine.Frame();
		// The type is read between press and release, while the drag is under way.
		StickerType picked = Host.Field<StickerType>(Host.Screen<ScreenRewardStickers>(), "_dragStickerType");
		Engine.SetMouse(to.x, to.y, true);
		Engine.Frame();
		Engine.SetMouse(to.x, to.y, false);
		Engine.Frame();
		return picked;
	}

	[Fact]
	public void TrophyCaseOpensFromTheHudAndBackReturns()
	{
		BootToMenu();
		Host.Tap("ButtonNavigationRewardZone");
		Host.Seconds(2);
		Assert.NotNull(Host.Screen<ScreenRewardTrophies>());
		Assert.Equal(Main.WORLD_TRANSITION_STATE.TO_TROPHIES, Main.instance.worldTransitionState);

		Host.Tap("ButtonNavigationBack");
		Host.Seconds(2);
		Assert.Null(Host.Screen<ScreenRewardTrophies>());
		Assert.NotNull(Host.Screen<ScreenMenu>());
	}
}
