/*
 * Exercises the framework's event dispatcher, tweener, one-shot Spine animations, localisation,
 * saving and activity queue, each against a framework booted afresh by the constructor. Tests
 * advance time through Host.Frames and Host.Seconds and drive their own WMTweener instances by
 * hand with Time.deltaTime. They touch shared static state such as SaveData and SoltaRa.instance,
 * so parallel test runs are turned off for the assembly.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the framework boots before every one.
	/// </summary>
	public FrameworkTests()
	{
		Host.BootFramework();
	}

	[Fact]
	public void DispatcherCallsListenersUntilTheyAreRemoved()
	{
		WMEventDispatcher dispatcher = new WMEventDispatcher();
		List<object> seen = new List<object>();
		WMEventDispatcher.EventDelegate listener = e => seen.Add(e.data.getValue<FLOW>("id"));
		dispatcher.addEventListener(EVENT.FLOW, listener);
		// This second listener removes the first on its own first call. seen holding only
		// OPEN_SPLASH needs the first listener to run on the first FLOW dispatch and nothing to
		// reach it afterwards, while the CLICK event reaches neither listener.
		dispatcher.addEventListener(EVENT.FLOW, e => dispatcher.removeEventListener(EVENT.FLOW, listener));

		dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.FLOW, "id", FLOW.OPEN_SPLASH));
		dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.CLICK));
		dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.FLOW, "id", FLOW.CLOSE_LOADING));

		Assert.Equal(new object[] { FLOW.OPEN_SPLASH }, seen);
	}

	[Fact]
	public void TweenOfAnElementReachesItsEndValuesOverFramesAndCompletes()
	{
		WMTweener tweener = new WMTweener();
		Element element = new Element(ASSET.NONE, "tweened", 0, 0, 0);
		bool completed = false;
		tweener.tween(element, 0.5f, new Dictionary<string, float> { { "alpha", 0f }, { "x", 300f } }, true, EASE.EASE_QUAD_OUT)
			.onComplete(() => completed = true);

		// Five frames must leave x strictly between 0 and 300 and the tween not yet complete.
		Host.Frames(5, () => tweener.update(Time.deltaTime));
		Assert.InRange(element.x, 1f, 299f);
		Assert.False(completed);

		// Twelve more frames run past the 0.5 second duration; render is called before checking
		// that x also reached rootTransform's local position.
		Host.Frames(12, () => tweener.update(Time.deltaTime));
		element.render();
		Assert.Equal(0f, element.alpha);
		Assert.Equal(300f, element.x);
		Assert.Equal(300f, element.rootTransform.localPosition.x);
		Assert.True(completed);
	}

	[Fact]
	public void TweensCompleteWhenACompletionStopsAnotherTargetOrItsOwn()
	{
		WMTweener tweener = new WMTweener();
		Element first = new Element(ASSET.NONE, "first", 0, 0, 0);
		Element second = new Element(ASSET.NONE, "second", 0, 0, 0);
		Element third = new Element(ASSET.NONE, "third", 0, 0, 0);
		tweener.tween(first, 1f, new Dictionary<string, float> { { "x", 100f } });
		// The second tween ends first, at 0.1 seconds, and stops the first from its completion
		// while the tweener is updating. The third stops itself inside its own completion; both
		// must still finish and leave no tween behind.
		tweener.tween(second, 0.1f, new Dictionary<string, float> { { "x", 100f } }).onComplete(() => tweener.stop(first));
		tweener.tween(third, 0.5f, new Dictionary<string, float> { { "x", 100f } }).onComplete(() => tweener.stop(third));

		Host.Frames(20, () => tweener.update(Time.deltaTime));
		Assert.Equal(100f, third.x);
		Assert.False(tweener.hasTween(second) || tweener.hasTween(third));
	}

	[Fact]
	public void PopcornDisposedWhileItFallsStopsItsTweens()
	{
		WMTweener tweener = new WMTweener();
		Popcorn popcorn = new Popcorn(tweener);
		popcorn.enterAsCornFalling(100f, 0f, 1f);
		popcorn.dispose();

		// There is no assertion: the test passes if the twenty frames after dispose throw nothing.
		Host.Frames(20, () => tweener.update(Time.deltaTime));
	}

	[Fact]
	public void OneShotAnimationsOfTheMasonJarAndTheEggEndOnTheirIdle()
	{
		MasonJar jar = new MasonJar(new WMTweener(), MasonJar.TYPE_MASON_JAR.TOMATO);
		EggFood egg = new EggFood(new WMTweener());
		jar.pick();
		egg.visible = true;
		egg.performEggPlateLand();
		// Host.Field reads the egg's private _frontAnimation so its current animation name can be
		// compared.
		SpineAnimatedElement eggAnimation = Host.Field<SpineAnimatedElement>(egg, "_frontAnimation");
		Assert.Equal(ConstantsLocalization.getSpineAnimationString(SPINE_ANIM.MasonJar_tomato_pluck), jar.animationName);
		Assert.Equal(ConstantsLocalization.getSpineAnimationString(SPINE_ANIM.Egg_plate_land), eggAnimation.animationName);

		// Two seconds must cover both one-shot animations, after which each has moved on to its
		// idle.
		Host.Seconds(2);
		Assert.Equal(ConstantsLocalization.getSpineAnimationString(SPINE_ANIM.MasonJar_tomato_endidle), jar.animationName);
		Assert.Equal(ConstantsLocalization.getSpineAnimationString(SPINE_ANIM.Egg_plate_idle), eggAnimation.animationName);
	}

	[Fact]
	public void LocalisedIdsResolveForEachRegionAndAnUnknownRegionFallsBackToEnglish()
	{
		WMLocalization localization = SoltaRa.instance.localization;
		localization.setRegion("fr");
		Assert.Equal("ok", localization.getLocalizationString("ok"));
		Assert.Equal(FONT.Cocogoose, localization.getLocalizationFont("firmware_update"));
		localization.setRegion("en");
		Assert.Equal("update_available <v>", localization.getLocalizationString("update_available"));
		// An unknown region must still resolve known ids, and an id found nowhere yields an empty
		// string.
		localization.setRegion("xx");
		Assert.True(localization.hasLocalizationData("connecting"));
		Assert.Equal(string.Empty, localization.getLocalizationString("no_such_text"));
	}

	[Fact]
	public void SavedGameWithStickersAndTrophiesLoadsBack()
	{
		SaveData.savedGame.logOpen();
		// a trophy takes the stickers of the board
		SaveData.savedGame.addTrophy(TrophyTopType.Type3, TrophyBottomType.Type9, TrophyColor.Blue);
		SaveData.savedGame.addSticker(StickerType.Apple, 10, 20, -1);
		SaveData.Save();
		Assert.True(File.Exists(Path.Combine(Host.persistentPath, "saveData.sav")));

		// Clears the cached save through its private static field, so Load has to read
		// saveData.sav back from disk instead of returning the object just saved.
		typeof(SaveData).GetField("_savedGame", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		SaveData.Load();

		Assert.Equal(1, SaveData.savedGame.timesOpened);
		// The sticker is added after the trophy, so it is the first entry of stickerData.
		Assert.Equal(StickerType.Apple, SaveData.savedGame.stickerData[0].type);
		Assert.Equal(20f, SaveData.savedGame.stickerData[0].y);
		Assert.Equal(TrophyBottomType.Type9, SaveData.savedGame.trophyData[0].trophyBottomType);
		Assert.Equal(TrophyColor.Blue, SaveData.savedGame.trophyData[0].trophyColor);
	}

	[Fact]
	public void ActivityQueueStartsItsEntriesInOrderAsEachFinishes()
	{
		ActivityQueue<FLOW> queue = new ActivityQueue<FLOW>();
		List<FLOW> started = new List<FLOW>();
		queue.eventActivityStart += activity => started.Add(activity.id);
		queue.queueActivity(FLOW.OPEN_SPLASH);
		queue.queueActivity(FLOW.OPEN_AGE_GATE, "gate");
		queue.queueActivity(FLOW.OPEN_UPDATE);

		// Trace: SPLASH starts on queueing while the string entry and UPDATE wait. This call is
		// ignored because UPDATE is not current; finishing SPLASH then starts the gate entry with
		// its string, and finishAnyActivity ends that entry and starts UPDATE.
		queue.finishActivity(FLOW.OPEN_UPDATE);
		Assert.Equal(new[] { FLOW.OPEN_SPLASH }, started);
		queue.finishActivity(FLOW.OPEN_SPLASH);
		Assert.Equal("gate", ((ActivityQueue<FLOW>.ActivityString)queue.currentActivity).stringValue);
		queue.finishAnyActivity();
		Assert.Equal(new[] { FLOW.OPEN_SPLASH, FLOW.OPEN_AGE_GATE, FLOW.OPEN_UPDATE }, started);
	}

	[Fact]
	public void ActivityQueueStartsTheNextEntryWhenAStartFinishesItsActivityAtOnce()
	{
		ActivityQueue<FLOW> queue = new ActivityQueue<FLOW>();
		List<FLOW> started = new List<FLOW>();
		queue.eventActivityStart += activity =>
		{
			started.Add(activity.id);
			if (activity.id == FLOW.OPEN_AGE_GATE && started.Count == 2)
				queue.finishActivity(FLOW.OPEN_AGE_GATE);
		};
		queue.queueActivity(FLOW.OPEN_SPLASH);
		queue.queueActivity(FLOW.OPEN_AGE_GATE);
		queue.queueActivity(FLOW.OPEN_UPDATE);
		// Trace: finishing SPLASH starts AGE_GATE, whose start listener finishes it at once. That
		// starts UPDATE inside the same event, and UPDATE is left current.
		queue.finishActivity(FLOW.OPEN_SPLASH);

		Assert.Equal(new[] { FLOW.OPEN_SPLASH, FLOW.OPEN_AGE_GATE, FLOW.OPEN_UPDATE }, started);
		Assert.Equal(FLOW.OPEN_UPDATE, queue.currentActivity.id);
	}
}
