/*
 * Plays one chop on the cutting board for one food, then resets the kitchen. On construction it
 * checks the cutting board is active, brings the knife in if it is not already on, and slices the
 * knife and the food. It then waits and may play a carrot voice line. Knife enter and knife action
 * completion events advance KNIFE_ENTER and CHOP, _update runs the CHOP_WAIT and CARROT_ENTER
 * timers, and the rest moves within _setScriptState. After a chop the script finishes in
 * _returnToKitchen, called from the sound callback, a listed VO animation ending, or directly when
 * there is no voice line.
 */
using UnityEngine;

public class ScriptFreePlayBasicKnifeChop : Script
{
	/// <summary>
	/// Set only through _setScriptState; _update and the completion handlers act only in matching
	/// states.
	/// </summary>
	private _SCRIPT_STATE _state;
	/// <summary>
	/// Seconds left in CHOP_WAIT or CARROT_ENTER.
	/// </summary>
	private float _timer;

	public ScriptFreePlayBasicKnifeChop(WorldMode pWorld)
		: base(pWorld)
	{
		if (!isComplete)
		{
			_setScriptQueueEvents();
			_setScriptState(_SCRIPT_STATE.IN);
		}
	}

	/// <summary>
	/// NONE skips the carrot entirely and makes the chop wait 2 s instead of 1 s.
	/// </summary>
	protected virtual SOUND _voLine
	{
		get
		{
			return SOUND.NONE;
		}
	}

	/// <summary>
	/// When set, the line plays as a carrot animation and ends through _handleAnimationComplete;
	/// when NONE, _voLine plays as a sound instead.
	/// </summary>
	protected virtual SPINE_ANIM _voAnim
	{
		get
		{
			return SPINE_ANIM.NONE;
		}
	}

	protected virtual TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.NONE;
		}
	}

	protected virtual STATE_FOOD _stateFood
	{
		get
		{
			return STATE_FOOD.NONE;
		}
	}

	/// <summary>
	/// Defaults to true: the carrot gets a 0.3 s start animation before the line.
	/// </summary>
	protected virtual bool _carrotEnter
	{
		get
		{
			return true;
		}
	}

	private void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		switch (_state)
		{
		case _SCRIPT_STATE.IN:
		{
			// The chop runs only on the cutting board; on any other hardware it logs an error and
			// completes at once.
			if (WorldMode.currentHardwareState != STATE_HARDWARE.CUTTINGBOARD)
			{
				Debug.LogError("[ScriptFreePlayBasicKnifeChop](_setScriptSTate) Stove should not be active during a knife script.");
				_setScriptComplete();
			}
			else if (_world.cuttingBoard.requestKnife().isOn)
			{
				// A knife already on skips the enter animation.
				_setScriptState(_SCRIPT_STATE.CHOP);
			}
			else
			{
				_setScriptState(_SCRIPT_STATE.KNIFE_ENTER);
			}
			break;
		}
		case _SCRIPT_STATE.KNIFE_ENTER:
			// CHOP follows once _handleItemEnterComplete sees the knife.
			_world.cuttingBoard.requestKnife().enter(-80f, -80f, 40f);
			break;
		case _SCRIPT_STATE.CHOP:
			_world.cuttingBoard.requestKnife().slice(-80f, 0f, -0.121f);
			// Only the ten listed foods are sliced; for any other item only the knife moves.
			switch (_toyItem)
			{
			case TOY_ITEM.APPLE:
				_world.cuttingBoard.requestApple().slice();
				break;
			case TOY_ITEM.BROCCOLI:
				_world.cuttingBoard.requestBroccoli().slice();
				break;
			case TOY_ITEM.BURGER:
				_world.cuttingBoard.requestBurger().slice();
				break;
			case TOY_ITEM.CARROT:
				_world.cuttingBoard.requestCarrot().slice();
				break;
			case TOY_ITEM.CHEESE:
				_world.cuttingBoard.requestCheese().slice();
				break;
			case TOY_ITEM.CORN:
				_world.cuttingBoard.requestCorn().slice();
				break;
			case TOY_ITEM.EGG:
				_world.cuttingBoard.requestEgg().slice();
				break;
			case TOY_ITEM.PIE:
				_world.cuttingBoard.requestPie().slice();
				break;
			case TOY_ITEM.PIZZA:
				_world.cuttingBoard.requestPizza().slice();
				break;
			case TOY_ITEM.TOMATO:
				_world.cuttingBoard.requestTomato().slice();
				break;
			}
			break;
		case _SCRIPT_STATE.CHOP_WAIT:
			// Example: with a voice line, wait 1 s, then ZOOM goes to the carrot; without one,
			// wait 2 s, then ZOOM returns straight to the kitchen.
			if (_voLine != SOUND.NONE)
			{
				_timer = 1f;
			}
			else
			{
				_timer = 2f;
			}
			break;
		// ZOOM sets no timer; it picks the next step at once.
		case _SCRIPT_STATE.ZOOM:
			if (_voLine != SOUND.NONE)
			{
				if (_carrotEnter)
				{
					_setScriptState(_SCRIPT_STATE.CARROT_ENTER);
				}
				else
				{
					_setScriptState(_SCRIPT_STATE.CARROT_VO);
				}
			}
			else
			{
				_returnToKitchen();
			}
			break;
		case _SCRIPT_STATE.CARROT_ENTER:
			ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_Final_VO_chopchopstart);
			_timer = 0.3f;
			break;
		case _SCRIPT_STATE.CARROT_VO:
			if (_voAnim != 0)
			{
				ConstantsEvent.requestAnimation(CHARACTER.CARROT, _voAnim, false);
			}
			else
			{
				ConstantsLocalization.playSound(_voLine).onComplete(_returnToKitchen);
			}
			break;
		}
	}

	private void _returnToKitchen(params object[] pParams)
	{
		// The carrot leaves, the kitchen is reset, then the script completes, in that order.
		ConstantsEvent.characterLeave(CHARACTER.CARROT);
		_world.resetDefaultKitchenState();
		_setScriptComplete();
	}

	protected override void _handleAnimationComplete(CHARACTER character, string animation)
	{
		// Matches only these names, for any character and in any state.
		switch (animation)
		{
		case "VO_033":
		case "VO_034":
		case "VO_035":
		case "VO_036":
		case "VO_038":
		case "VO_039":
		case "VO_040":
		case "VO_041":
		case "VO_036_uk":
		case "VO_033_fr":
		case "VO_034_fr":
		case "VO_035_fr":
		case "VO_036_fr":
		case "VO_038_fr":
		case "VO_039_fr":
		case "VO_040_fr":
		case "VO_041_fr":
			_returnToKitchen();
			break;
		}
	}

	protected override void _update(float dt)
	{
		base._update(dt);
		switch (_state)
		{
		case _SCRIPT_STATE.CHOP_WAIT:
			_timer -= dt;
			if (_timer < 0f)
			{
				_setScriptState(_SCRIPT_STATE.ZOOM);
			}
			break;
		case _SCRIPT_STATE.CARROT_ENTER:
			_timer -= dt;
			if (_timer < 0f)
			{
				_setScriptState(_SCRIPT_STATE.CARROT_VO);
			}
			break;
		}
	}

	protected override void _handleItemEnterComplete(TOY_ITEM toyItem)
	{
		switch (_state)
		{
		case _SCRIPT_STATE.KNIFE_ENTER:
			if (toyItem == TOY_ITEM.KNIFE)
			{
				_setScriptState(_SCRIPT_STATE.CHOP);
			}
			break;
		}
	}

	protected override void _handleItemActionComplete(TOY_ITEM toyItem)
	{
		switch (_state)
		{
		case _SCRIPT_STATE.CHOP:
			if (toyItem == TOY_ITEM.KNIFE)
			{
				// The knife slice finishing starts the wait timer.
				_setScriptState(_SCRIPT_STATE.CHOP_WAIT);
			}
			break;
		}
	}

	private enum _SCRIPT_STATE
	{
		IN = 0,
		KNIFE_ENTER = 1,
		CHOP = 2,
		CHOP_WAIT = 3,
		ZOOM = 4,
		CARROT_ENTER = 5,
		CARROT_VO = 6,
	}
}
