using UnityEngine;
using Xunit;

/// <summary>The app intro, the characters' voices and the kitchen's item table.</summary>
public class IntroTests
{
	[Fact]
	public void IntroPlaysToTheMainMenu()
	{
		AppTests.BootToSplash();
		Host.Tap("ButtonStart");
		Host.Seconds(3);
		Assert.IsType<WorldAppIntro>(Main.instance.world);
		Assert.Equal(Main.WORLD_TRANSITION_STATE.TO_APP_INTRO, Main.instance.worldTransitionState);

		Host.Seconds(40);
		Assert.NotNull(Host.Screen<ScreenMenu>());
		Assert.Null(Main.instance.world);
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

	[Fact]
	public void CharacterSpeaksWithItsAnimationAndCompletes()
	{
		Host.Boot();
		CarrotCharacterGameplay carrot = new CarrotCharacterGameplay(new WMTweener());
		string completed = null;
		carrot.skeletonAnimation.state.Complete += (state, track, loop) => completed = state.GetCurrent(track).animation.Name;

		carrot.setAnimationAndVoice(SOUND.VO_033, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_033);
		Host.Frames(1);
		Assert.True(SoltaRa.instance.sound.isPlaying(SOUND.VO_033));
		Assert.Equal("VO_033", carrot.skeletonAnimation.AnimationName);

		Host.Seconds(1.2f);
		Assert.Equal("VO_033", completed);
		Assert.False(SoltaRa.instance.sound.isPlaying(SOUND.VO_033));
	}

	[Fact]
	public void KitchenMapsToyItemsToFoodsAndCookwareBothWays()
	{
		Assert.Equal(STATE_FOOD.BURGER, ConstantsKitchen.getStateFoodFromToyItem(TOY_ITEM.BURGER));
		Assert.Equal(TOY_ITEM.PIE, ConstantsKitchen.getToyItemFromStateFood(STATE_FOOD.PIE));
		Assert.Equal(STATE_COOKWARE.POT, ConstantsKitchen.getStateCookwareFromToyItem(TOY_ITEM.POT));
		Assert.Equal(STATE_FOOD.NONE, ConstantsKitchen.getStateFoodFromToyItem(TOY_ITEM.KNIFE));
		Assert.Equal(STATE_COOKWARE.NONE, ConstantsKitchen.getStateCookwareFromToyItem(TOY_ITEM.APPLE));
		Assert.True(ConstantsKitchen.isToyItemFood(TOY_ITEM.CORN));
		Assert.False(ConstantsKitchen.isToyItemFood(TOY_ITEM.SPATULA));
	}
}
