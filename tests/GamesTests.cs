/*
 * Game tests for Guess, Missing (toddler and preschool) and Plant. Each one enters its game the
 * way a user does, with random picks fixed to their lowest choices. Answers go through _answer,
 * which places an item on the board or stove, waits, and removes it. The tests read the world's
 * and the script's private counters and lists with Host.Field, then check the tracker values, the
 * next food, and whether the sticker or transition screens are open. The waits in seconds are
 * sized to the game's intros and timers.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>The three games, entered through the games menus, answered through the BLE toy stand-in.</summary>
public class GamesTests
{
	/// <summary>From the main menu through the games, difficulty and game buttons, as a user enters a game.</summary>
	private static World _enter(string difficultyButton, string gameButton)
	{
		AppTests.BootToMenu();
		Host.Tap("ButtonMenuGames");
		Host.Seconds(3);
		Host.Tap(difficultyButton);
		Host.Seconds(4);
		// Random picks are fixed after the difficulty is chosen and before the game starts, so
		// every pick the game makes is its lowest.
		Host.FixedRandom();
		Host.Tap(gameButton);
		// Reads the world right after the tap, and the callers cast it to the world type they
		// expect.
		return Host.Field<World>(Main.instance, "_world");
	}

	/// <summary>Puts the item on the board or stove, lets the game answer, then takes it off.</summary>
	private static void _answer(string where, object item, float seconds)
	{
		// An enum item turns into its name in the command, for example "put board APPLE".
		Host.toy.Command("put " + where + " " + item);
		Host.Seconds(seconds);
		// Removing the item leaves the place empty for the next answer.
		Host.toy.Command("take " + where + " " + item);
	}

	private static TOY_ITEM _missingItem(HidingSpotBase spot)
	{
		// The item shares its name with the spot's state, except that HAMBURGER maps to BURGER;
		// Enum.Parse throws when no TOY_ITEM has that name.
		return spot.cachedState == HidingSpotBase.STATE_HIDING_SPOT.HAMBURGER ? TOY_ITEM.BURGER : (TOY_ITEM)Enum.Parse(typeof(TOY_ITEM), spot.cachedState.ToString());
	}

	[Fact]
	public void GuessThreeRightFoodsFinishARoundAndAskForASticker()
	{
		World world = _enter("ButtonDifficultyToddler", "ButtonGamesGuess");
		Host.Seconds(5);
		for (int question = 0; question < 3; question++)
		{
			// Reads the expected answer from the world's private food list at the current question
			// index.
			TOY_ITEM food = Host.Field<List<TOY_ITEM>>(world, "_foods")[Host.Field<int>(world, "_currentQuestion")];
			_answer("board", food, 15);
			Host.Seconds(3);
		}
		// The sticker screen is open after three correct answers.
		Assert.NotNull(Host.Screen<ScreenRewardStickers>());
	}

	[Fact]
	public void GuessSkipAsksAFoodTheRoundDoesNotHoldYet()
	{
		World world = _enter("ButtonDifficultyToddler", "ButtonGamesGuess");
		Host.Seconds(12);
		Host.Tap("ButtonNavigationSkip");
		Host.Seconds(1);
		List<TOY_ITEM> foods = Host.Field<List<TOY_ITEM>>(world, "_foods");
		int current = Host.Field<int>(world, "_currentQuestion");
		// the lowest picks give apple, broccoli, carrot; the skipped apple gives way to neither its pair, tomato, nor a food still to come
		Assert.Equal(new[] { TOY_ITEM.BROCCOLI, TOY_ITEM.CARROT, TOY_ITEM.CHEESE }, foods.GetRange(current, foods.Count - current));
	}

	[Fact]
	public void GuessWrongFoodCountsAsWrong_AfterTheTimerRunsOutTheNextRoundTakesTheRightFood()
	{
		World world = _enter("ButtonDifficultyPreschool", "ButtonGamesGuess");
		Host.Seconds(5);
		TOY_ITEM food = Host.Field<List<TOY_ITEM>>(world, "_foods")[Host.Field<int>(world, "_currentQuestion")];
		// Uses PIE as the wrong answer unless pie is the food being asked, and EGG in that case.
		_answer("board", food == TOY_ITEM.PIE ? TOY_ITEM.EGG : TOY_ITEM.PIE, 5);
		Assert.Equal(1, Host.Field<int>(world, "_incorrectTracker"));
		Assert.Equal(0, Host.Field<int>(world, "_correctTracker"));

		// 95 seconds lets the question's timer run out before the next round begins.
		Host.Seconds(95);
		food = Host.Field<List<TOY_ITEM>>(world, "_foods")[Host.Field<int>(world, "_currentQuestion")];
		_answer("board", food, 8);
		Assert.Equal(1, Host.Field<int>(world, "_correctTracker"));
	}

	[Fact]
	public void MissingToddlerThreeFoundFoodsAskForASticker_AWrongOneCountsAsWrong()
	{
		WorldGamesMissingToddler world = (WorldGamesMissingToddler)_enter("ButtonDifficultyToddler", "ButtonGamesMissing");
		Host.Seconds(25);
		MissingCuttingboard board = world.getMissingCuttingboard();
		// The test takes the third entry of stateFoods as the food to find.
		TOY_ITEM missing = board.getToyItem(board.stateFoods[2]);
		_answer("board", missing == TOY_ITEM.PIE ? TOY_ITEM.EGG : TOY_ITEM.PIE, 12);
		Assert.Equal(1, world.getIncorrectNumber());

		for (int round = 0; round < 3; round++)
		{
			Host.Seconds(8);
			missing = board.getToyItem(board.stateFoods[2]);
			_answer("board", missing, 8);
			// There is no sticker screen after the first two finds, and one appears on the third.
			Assert.Equal(round < 2, Host.Screen<ScreenRewardStickers>() == null);
		}
	}

	[Fact]
	public void MissingPreschoolThreeFoundItemsAskForASticker_AWrongOneCountsAsWrong()
	{
		WorldGamesMissingPreschool world = (WorldGamesMissingPreschool)_enter("ButtonDifficultyPreschool", "ButtonGamesMissing");
		Host.Seconds(25);
		HidingSpotBase[] spots = world.getMissingKitchen().missingSpots;
		// The knife is never a hidden item here, so it counts as a wrong answer.
		_answer("board", TOY_ITEM.KNIFE, 8);
		Assert.Equal(1, world.getIncorrectNumber());

		for (int found = 0; found < 3; found++)
		{
			// Finds the three hidden spots in order, each one through the item its state names.
			_answer("board", _missingItem(spots[found]), 8);
		}
		Assert.NotNull(Host.Screen<ScreenRewardStickers>());
	}

	[Fact]
	public void MissingPreschoolTimerEndResetsTheRound()
	{
		WorldGamesMissingPreschool world = (WorldGamesMissingPreschool)_enter("ButtonDifficultyPreschool", "ButtonGamesMissing");
		Host.Seconds(25);
		_answer("board", _missingItem(world.getMissingKitchen().missingSpots[0]), 8);
		Assert.Equal(1, Host.Field<int>(world, "_correctTracker"));
		// Keeps the running script so the test can show below that a new one replaces it.
		Script round = Host.CurrentScript();

		Host.Seconds(90);
		Assert.Equal(0, Host.Field<int>(world, "_correctTracker"));
		Assert.NotSame(round, Host.CurrentScript());
		// The timer's end starts a new ScriptGamesMissingPreschool with the correct count back at
		// 0, and no reward is shown.
		Assert.IsType<ScriptGamesMissingPreschool>(Host.CurrentScript());
		Assert.Null(Host.Screen<ScreenRewardStickers>());
	}

	[Fact]
	public void PlantThreeStepsOfItsFoodAskForASticker_AWrongFoodCountsAsWrong()
	{
		_enter("ButtonDifficultyPreschool", "ButtonGamesPlant");
		// the lowest picks give the apple in the pot: on the board, on the stove, on the board
		Assert.Contains("ScriptGamesPlantPotApple", Host.ScriptsIn(10));
		// A carrot is the wrong food for the apple pot, so the current script counts one incorrect
		// answer.
		_answer("board", TOY_ITEM.CARROT, 3);
		Assert.Equal(1, Host.Field<int>(Host.CurrentScript(), "_incorrectCounter"));

		Host.Seconds(3);
		// The apple's three steps take place on the board, then the stove, then the board again.
		_answer("board", TOY_ITEM.APPLE, 6);
		_answer("stove", TOY_ITEM.APPLE, 6);
		_answer("board", TOY_ITEM.APPLE, 6);
		Assert.NotNull(Host.Screen<ScreenRewardStickers>());
	}

	[Fact]
	public void PlantSkipAtTheIntrosEndLeavesNoTransitionOverTheGame()
	{
		_enter("ButtonDifficultyPreschool", "ButtonGamesPlant");
		// the skip lands as the garden intro ends: both ask for the transition
		Host.Seconds(1.5f);
		Host.Tap("ButtonNavigationSkip");
		Host.Seconds(5);
		// No transition screen is left over the game, and the games-list button still reaches the
		// games menu.
		Assert.Null(Host.Screen<ScreenTransition>());
		Host.Tap("ButtonNavigationGamesList");
		Host.Seconds(3);
		Assert.NotNull(Host.Screen<ScreenMenuGames>());
	}
}
