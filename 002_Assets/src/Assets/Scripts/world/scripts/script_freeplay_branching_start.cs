/*
 * Turns toy sensor events during free play into branch scripts. Oven door events and food
 * attachments each start one script and then return without calling the base handler. Other sender
 * events fall through to the base handler, including stove high heat, which sometimes starts an
 * intro script first. A pot or pan placed on the cutting board or stove top sets the world's
 * cookware voice-over flag, starts its branch script and also reaches the base handler. The world
 * is cast to WorldFreePlay, so this script assumes it runs in free-play mode.
 */
using UnityEngine;

public class ScriptFreePlayBranchingStart : Script
{
	public ScriptFreePlayBranchingStart(WorldMode pWorld)
		: base(pWorld)
	{
	}

	protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value)
	{
		switch (toySender)
		{
		case TOY_SENDER.OVEN_DOOR:
			switch (toyEvent)
			{
			// Both oven cases return, so the base sender handler never sees door open or close
			// events. Other door events break and reach it.
			case TOY_EVENT.OPEN:
				_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_OVEN_OPEN);
				return;
			case TOY_EVENT.CLOSED:
				_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_OVEN_CLOSE);
				return;
			}
			break;
		case TOY_SENDER.STOVE_SWITCH:
			// The intro fires only when the random draw equals 3. Any other draw, or any other
			// stove event, just passes through to the base handler.
			if (toyEvent == TOY_EVENT.STOVE_HEAT_HIGH)
			{
				int randomInt = SoltaRa.instance.random.getRandomInt(0, 3);
				if (randomInt == 3)
				{
					_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_HIGH_INTRO);
				}
			}
			break;
		}
		base._handleScriptStepSender(toySender, toyEvent, value);
	}

	/// <summary>
	/// Caches every item event on the world before the switch, so the cache is updated even on the
	/// paths that return early.
	/// </summary>
	protected override void _handleScriptStepItem(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pValue)
	{
		(_world as WorldFreePlay).setCachedEvent(pSender, pItem, pEvent);
		if (pEvent == TOY_EVENT.ATTACHED)
		{
			switch (pItem)
			{
			// Each food item hands its matching food state and intro script to
			// _checkPrimedAndFire, then returns, skipping the base item handler.
			case TOY_ITEM.CORN:
				_checkPrimedAndFire(pSender, STATE_FOOD.CORN, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CORN);
				return;
			case TOY_ITEM.BURGER:
				_checkPrimedAndFire(pSender, STATE_FOOD.BURGER, SCRIPT.SCRIPT_FREE_PLAY_INTRO_HAMBURGER);
				return;
			case TOY_ITEM.TOMATO:
				_checkPrimedAndFire(pSender, STATE_FOOD.TOMATO, SCRIPT.SCRIPT_FREE_PLAY_INTRO_TOMATO);
				return;
			case TOY_ITEM.CHEESE:
				_checkPrimedAndFire(pSender, STATE_FOOD.CHEESE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CHEESE);
				return;
			case TOY_ITEM.EGG:
				_checkPrimedAndFire(pSender, STATE_FOOD.EGG, SCRIPT.SCRIPT_FREE_PLAY_INTRO_EGG);
				return;
			case TOY_ITEM.PIZZA:
				_checkPrimedAndFire(pSender, STATE_FOOD.PIZZA, SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIZZA);
				return;
			case TOY_ITEM.PIE:
				_checkPrimedAndFire(pSender, STATE_FOOD.PIE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIE);
				return;
			case TOY_ITEM.APPLE:
				_checkPrimedAndFire(pSender, STATE_FOOD.APPLE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_APPLE);
				return;
			case TOY_ITEM.CARROT:
				_checkPrimedAndFire(pSender, STATE_FOOD.CARROT, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CARROT);
				return;
			case TOY_ITEM.BROCCOLI:
				_checkPrimedAndFire(pSender, STATE_FOOD.BROCCOLI, SCRIPT.SCRIPT_FREE_PLAY_INTRO_BROCCOLI);
				return;
			// The pot and pan cases break instead of returning, so these attachments still reach
			// the base handler. The cookware flag is set only for the two listed senders.
			case TOY_ITEM.POT:
				switch (pSender)
				{
				case TOY_SENDER.CUTTING_BOARD:
					(_world as WorldFreePlay).setShouldUseCookwareVO(true);
					_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_POT);
					break;
				case TOY_SENDER.STOVE_TOP:
					(_world as WorldFreePlay).setShouldUseCookwareVO(true);
					_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_POT);
					break;
				}
				break;
			case TOY_ITEM.PAN:
				switch (pSender)
				{
				case TOY_SENDER.CUTTING_BOARD:
					(_world as WorldFreePlay).setShouldUseCookwareVO(true);
					_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PAN);
					break;
				case TOY_SENDER.STOVE_TOP:
					(_world as WorldFreePlay).setShouldUseCookwareVO(true);
					_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_PAN);
					break;
				}
				break;
			}
		}
		base._handleScriptStepItem(pSender, pItem, pEvent, pValue);
	}
}
