using System.Collections.Generic;
using Xunit;

/// <summary>The music world and the recipes, driven from the menu through Main and the BLE toy stand-in.</summary>
public class MusicRecipesTests
{
	public MusicRecipesTests()
	{
		AppTests.BootToMenu();
	}

	/// <summary>Opens the song list with that button and picks the first song (MUSIC_01); the lowest random picks keep the rest of the playlist in order.</summary>
	private static void _playFirstSong(string listButton = "ButtonMenuMusic")
	{
		// The lowest picks are set before the list opens, so the playlist's order is known.
		Host.FixedRandom();
		Host.Tap(listButton);
		Host.Seconds(3);
		Host.Tap("ButtonMusicSong");
		Host.Seconds(2);
		Assert.IsType<ScriptMusicSong01>(Host.CurrentScript());
	}

	/// <summary>Picks the first recipe (vegetable soup: carrot on the board, faucet, carrot in the pot).</summary>
	private static void _cookFirstRecipe()
	{
		Host.Tap("ButtonMenuRecipes");
		Host.Seconds(3);
		Host.Tap("ButtonRecipeMenu");
		Host.Seconds(8);
		Assert.IsType<ScriptRecipeVegetableSoup>(Host.CurrentScript());
	}

	private static T _recipe<T>(string field)
	{
		return Host.Field<T>(Host.CurrentScript(), field);
	}

	/// <summary>Runs the seconds and gives the scripts the music world started in them, a replay counting anew.</summary>
	private static List<string> _songsIn(float seconds)
	{
		List<string> songs = new List<string>();
		Script last = Host.CurrentScript();
		// Instances are compared, not names, so a replay of the same song counts as a new entry,
		// unlike in Host.ScriptsIn.
		Host.Frames((int)System.Math.Round(seconds / UnityEngine.Engine.FRAME_TIME), () =>
		{
			if (Host.CurrentScript() != last)
				songs.Add((last = Host.CurrentScript()).GetType().Name);
		});
		return songs;
	}

	[Fact]
	public void SongPlaysToItsEndThenItselfOnRepeatOrTheNextOneOnShuffle()
	{
		_playFirstSong();
		// The first mode tap gives repeat, so song 01 starts again within four seconds; the second
		// gives shuffle.
		Host.Tap("ButtonMusicHudMode");
		Assert.Equal(new[] { "ScriptMusicSong01", "ScriptMusicSong01" }, _songsIn(4));

		Host.Tap("ButtonMusicHudMode");
		Assert.Equal("ScriptMusicSong02", _songsIn(3)[0]);
	}

	[Fact]
	public void NextAndPreviousButtonsMoveThePlaylistAndWrapAround()
	{
		_playFirstSong();
		Host.Tap("ButtonMusicHudNext");
		Host.Seconds(1);
		Assert.IsType<ScriptMusicSong02>(Host.CurrentScript());
		// From song 02, two taps go back to 01 and then wrap to 10, the playlist's last song.
		Host.Tap("ButtonMusicHudPrevious");
		Host.Tap("ButtonMusicHudPrevious");
		Host.Seconds(1);
		Assert.IsType<ScriptMusicSong10>(Host.CurrentScript());

		// a second visit to the music world: the first one, gone, hears the buttons no more
		_playFirstSong("ButtonNavigationMusicList");
		// One tap from song 01 must land on song 10, and song 10 must still be playing half a
		// second later.
		Host.Tap("ButtonMusicHudPrevious");
		Host.Seconds(0.5f);
		Assert.IsType<ScriptMusicSong10>(Host.CurrentScript());
	}

	[Fact]
	public void RecipeStepWaitsForItsToyItemAndMovesOnWhenItComes()
	{
		_cookFirstRecipe();
		Host.Seconds(5);
		Assert.Equal(0, _recipe<int>("_currentRecipeStep"));
		Host.toy.Command("put board carrot");
		Host.Seconds(5);
		Assert.Equal(1, _recipe<int>("_currentRecipeStep"));
	}

	[Fact]
	public void WrongFoodOnTheStepsPlaceRepeatsTheStepWhileCookwareOrAnotherPlaceDoesNot()
	{
		_cookFirstRecipe();
		// Cookware on the board and a food on the stove must not repeat the step; only the tomato
		// on the board does, and the step stays 0.
		Host.toy.Command("put board pot");
		Host.toy.Command("put stove carrot");
		Host.Seconds(1);
		Assert.False(_recipe<bool>("_isRepeatingStep"));
		Host.toy.Command("put board tomato");
		Host.Seconds(1);
		Assert.True(_recipe<bool>("_isRepeatingStep"));
		Assert.Equal(0, _recipe<int>("_currentRecipeStep"));
	}

	[Fact]
	public void FinishedRecipeAsksForItsStickerAndReturnsToTheRecipeList()
	{
		_cookFirstRecipe();
		Host.toy.Command("put board carrot");
		Host.Seconds(5);
		// The waits let each step of the soup move on before the next item comes.
		Host.toy.Command("faucet on");
		Host.Seconds(6);
		Host.toy.Command("put stove carrot");
		Host.Seconds(10);
		Assert.NotNull(Host.Screen<ScreenRewardStickers>());

		// The sticker screen is closed by its event, with no tap.
		ConstantsEvent.closeStickerScreen();
		Host.Seconds(3);
		Assert.Null(Host.Screen<ScreenRewardStickers>());
		Assert.NotNull(Host.Screen<ScreenMenuRecipes>());
		Assert.Null(Host.Field<World>(Main.instance, "_world"));
	}
}
