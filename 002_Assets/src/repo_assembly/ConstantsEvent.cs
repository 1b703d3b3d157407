/*
 * Wraps each game event in a WMEvent and dispatches it at once on SoltaRa's dispatcher, so its
 * listeners have run before the call returns. Data goes in as flat key, value pairs that
 * EventWithKeysAndObjects pairs up, and listeners read them back by the same keys, as GardenPlant
 * reads "character" and "animation" from REQUEST_ANIMATION. The sticker calls go out as
 * EVENT.FLOW, which Main handles.
 */
using UnityEngine;

/// <summary>
/// Builds the game's events with their data and dispatches them on SoltaRa's dispatcher.
/// </summary>
public static class ConstantsEvent
{
	private static void _dispatch(EVENT pId, params object[] pKeysAndObjects)
	{
		// Keys sit at even positions and values after them; with an odd count the last key is
		// dropped, so ("id") alone gives empty data, and one lone WMDictionary becomes the data
		// itself.
		SoltaRa.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(pId, pKeysAndObjects));
	}

	public static void fireEvent(EVENT pId)
	{
		_dispatch(pId);
	}

	/// <summary>Asks Main to carry out a step of the app's flow.</summary>
	public static void dispatchFlowEvent(FLOW pFlow)
	{
		// Main's _onFlow reads "id" and also takes a string naming the FLOW member.
		_dispatch(EVENT.FLOW, "id", pFlow);
	}

	public static void requestAnimation(CHARACTER pCharacter, SPINE_ANIM pAnimation, bool pEnter = false)
	{
		// "enter" is sent every time, false unless given; GardenPlant ignores it and matches only
		// character, then animation.
		_dispatch(EVENT.REQUEST_ANIMATION, WMEvent.CHARACTER, pCharacter, "animation", pAnimation, "enter", pEnter);
	}

	public static void characterLeave(CHARACTER pCharacter)
	{
		_dispatch(EVENT.CHARACTER_LEAVE, WMEvent.CHARACTER, pCharacter);
	}

	public static void animationComplete(CHARACTER pCharacter, string pAnimation)
	{
		_dispatch(EVENT.ANIMATION_COMPLETE, WMEvent.CHARACTER, pCharacter, "animation", pAnimation);
	}

	public static void requestQueueEvent(CHARACTER pCharacter, QUEUE_EVENT_ID pQueueEventId)
	{
		_dispatch(EVENT.REQUEST_QUEUE, WMEvent.CHARACTER, pCharacter, WMEvent.QUEUE_EVENT_ID, pQueueEventId);
	}

	public static void changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR pColor)
	{
		_dispatch(EVENT.MENU_BACKGROUND_COLOR, "color", pColor);
	}

	public static void itemActionComplete(TOY_ITEM pItem)
	{
		_dispatch(EVENT.ITEM_ACTION_COMPLETE, "toyItem", pItem);
	}

	public static void itemEnterComplete(TOY_ITEM pItem)
	{
		_dispatch(EVENT.ITEM_ENTER_COMPLETE, "toyItem", pItem);
	}

	public static void itemLeaveComplete(TOY_ITEM pItem)
	{
		_dispatch(EVENT.ITEM_LEAVE_COMPLETE, "toyItem", pItem);
	}

	public static void senderEnterComplete(TOY_SENDER pSender)
	{
		_dispatch(EVENT.SENDER_ENTER_COMPLETE, "toySender", pSender);
	}

	public static void senderLeaveComplete(TOY_SENDER pSender)
	{
		_dispatch(EVENT.SENDER_LEAVE_COMPLETE, "toySender", pSender);
	}

	public static void enterAgeGateNumber(int pValue)
	{
		_dispatch(EVENT.ENTER_AGE_GATE_NUMBER, "value", pValue);
	}

	public static void downloadComplete(WWW pDownload)
	{
		_dispatch(EVENT.DOWNLOAD_COMPLETE, "download", pDownload);
	}

	public static void sendFileComplete()
	{
		_dispatch(EVENT.SEND_FILE_COMPLETE);
	}

	public static void privacyPolicyFailed()
	{
		_dispatch(EVENT.PRIVACY_POLCITY_FAILED);
	}

	public static void musicNext()
	{
		_dispatch(EVENT.MUSIC_NEXT);
	}

	public static void musicPrevious()
	{
		_dispatch(EVENT.MUSIC_PREVIOUS);
	}

	public static void checkTrophies()
	{
		_dispatch(EVENT.CHECK_TROPHIES);
	}

	/// <summary>A finished round or recipe earns a sticker: Main opens the sticker screen.</summary>
	public static void rewardSticker()
	{
		dispatchFlowEvent(FLOW.OPEN_REWARD_STICKER);
	}

	/// <summary>Main closes the sticker screen, then fires RESUME_FROM_STICKER.</summary>
	public static void closeStickerScreen()
	{
		// The world stays paused until Main removes the closed screen in a later Update, where
		// isPausedWorld is cleared.
		dispatchFlowEvent(FLOW.CLOSE_REWARD_STICKER);
	}
}
