/*
 * Intro tests start from the splash screen and tap Start. They check that Main runs the intro
 * world and, after it plays out or is skipped, ends at the main menu.
 */
using Xunit;

/// <summary>The app intro.</summary>
public class IntroTests
{
	[Fact]
	public void IntroPlaysToTheMainMenu()
	{
		AppTests.BootToSplash();
		Host.Tap("ButtonStart");
		Host.Seconds(3);
		Assert.IsType<WorldAppIntro>(Host.Field<World>(Main.instance, "_world"));
		Assert.Equal(Main.WORLD_TRANSITION_STATE.TO_APP_INTRO, Main.instance.worldTransitionState);

		Host.Seconds(40);
		Assert.NotNull(Host.Screen<ScreenMenu>());
		Assert.Null(Host.Field<World>(Main.instance, "_world"));
	}

	[Fact]
	public void SkipEndsTheIntro()
	{
		AppTests.BootToSplash();
		Host.Tap("ButtonStart");
		Host.Seconds(4);
		Host.Tap("ButtonNavigationSkip");
		Host.Seconds(2);
		Assert.NotNull(Host.Screen<ScreenMenu>());
		Assert.Equal(Main.WORLD_TRANSITION_STATE.TO_MENUS, Main.instance.worldTransitionState);
	}
}
