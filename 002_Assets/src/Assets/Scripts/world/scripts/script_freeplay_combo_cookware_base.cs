/*
 * Runs a free-play combo for one piece of cookware on the cutting board or stove. Construction
 * enters IN, which switches the world to the hardware the subclass names and re-drops any foods
 * into a pan. IN then replays a cached toy event, plays an entry sound, or goes straight to IDLE.
 * In IDLE, a food entering can trigger a carrot food line (optionally after a 0.3 s carrot idle)
 * before returning to IDLE. Subclasses steer everything through the virtual properties, whose
 * NONE/false defaults send the script to IDLE.
 */
using UnityEngine;

public class ScriptFreePlayComboCookwareBase : Script
{
	/// <summary>
	/// Set only through _setScriptState; _update and the event handlers branch on it.
	/// </summary>
	protected _SCRIPT_STATE _state;

	/// <summary>
	/// Becomes true when the food line first plays; unless _repeatVoFoodLine is true, it blocks
	/// later food lines for this instance.
	/// </summary>
	protected bool _voFoodPlayed;

	/// <summary>
	/// Seconds left in VO_FOOD_CARROT_ENTER, set to 0.3 on entry and counted down in _update.
	/// </summary>
	protected float _timer;

	public ScriptFreePlayComboCookwareBase(WorldMode pWorld)
		: base(pWorld)
	{
		if (!isComplete)
		{
			_setScriptQueueEvents();
			_voFoodPlayed = false;
			_setScriptState(_SCRIPT_STATE.IN);
		}
	}

	/// <summary>
	/// Hardware the world switches to in IN; only CUTTINGBOARD and STOVE trigger food re-entry and
	/// the cookware check.
	/// </summary>
	protected virtual STATE_HARDWARE _stateHardware
	{
		get
		{
			return STATE_HARDWARE.NONE;
		}
	}

	protected virtual TOY_SENDER _senderHardware
	{
		get
		{
			return TOY_SENDER.NONE;
		}
	}

	protected virtual STATE_COOKWARE _stateCookware
	{
		get
		{
			return STATE_COOKWARE.NONE;
		}
	}

	protected virtual TOY_ITEM _itemCookware
	{
		get
		{
			return TOY_ITEM.NONE;
		}
	}

	/// <summary>
	/// NONE makes IN skip VO_ENTER and go straight to IDLE.
	/// </summary>
	protected virtual SOUND _voEnterLine
	{
		get
		{
			return SOUND.NONE;
		}
	}

	/// <summary>
	/// An animation rather than a sound, so its end is reported through _handleAnimationComplete.
	/// </summary>
	protected virtual SPINE_ANIM _voFoodLine
	{
		get
		{
			return SPINE_ANIM.NONE;
		}
	}

	/// <summary>
	/// True puts a 0.3 s carrot idle animation before the food line.
	/// </summary>
	protected virtual bool _voFoodLineCarrotEnters
	{
		get
		{
			return false;
		}
	}

	protected virtual bool _repeatVoFoodLine
	{
		get
		{
			return false;
		}
	}

	private void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		switch (_state)
		{
		case _SCRIPT_STATE.IN:
			_setScriptQueueEvents();
			_world.setStateHardware(_stateHardware);
			switch (_stateHardware)
			{
			case STATE_HARDWARE.CUTTINGBOARD:
				_tellFoodsToEnter(_world.cuttingBoard);
				// If the hardware already shows this cookware, no enter event will come, so the
				// handler is called directly to move IN forward.
				if (_world.cuttingBoard.currentState.stateCookware == ConstantsKitchen.getStateCookwareFromToyItem(_itemCookware))
				{
					_handleItemEnterComplete(_itemCookware);
				}
				break;
			case STATE_HARDWARE.STOVE:
				_tellFoodsToEnter(_world.stove);
				if (_world.stove.currentState.stateCookware == ConstantsKitchen.getStateCookwareFromToyItem(_itemCookware))
				{
					_handleItemEnterComplete(_itemCookware);
				}
				break;
			}
			break;
		case _SCRIPT_STATE.VO_ENTER:
			_setScriptQueueEvents();
			if (_voEnterLine != SOUND.NONE)
			{
				// _onVOLineComplete moves the script to IDLE when the sound ends.
				ConstantsLocalization.playSound(_voEnterLine).onComplete(_onVOLineComplete);
			}
			else
			{
				_setScriptState(_SCRIPT_STATE.IDLE);
			}
			break;
		case _SCRIPT_STATE.VO_FOOD_CARROT_ENTER:
			_setScriptQueueEvents();
			ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_idle);
			_timer = 0.3f;
			break;
		case _SCRIPT_STATE.VO_FOOD:
			_setScriptQueueEvents();
			// With no food line the carrot is sent away and the script returns to IDLE at once.
			if (_voFoodLine != 0)
			{
				ConstantsEvent.requestAnimation(CHARACTER.CARROT, _voFoodLine, false);
			}
			else
			{
				ConstantsEvent.characterLeave(CHARACTER.CARROT);
				_setScriptState(_SCRIPT_STATE.IDLE);
			}
			break;
		case _SCRIPT_STATE.IDLE:
			_setScriptHandleEvents();
			break;
		}
	}

	private void _onVOLineComplete(params object[] pParams)
	{
		// The carrot leaves after a food line only on the stove; after the entry sound the state
		// is VO_ENTER, so it never leaves here.
		if (_state == _SCRIPT_STATE.VO_FOOD && WorldMode.currentHardwareState == STATE_HARDWARE.STOVE)
		{
			ConstantsEvent.characterLeave(CHARACTER.CARROT);
		}
		_setScriptState(_SCRIPT_STATE.IDLE);
	}

	protected override void _update(float dt)
	{
		base._update(dt);
		switch (_state)
		{
		case _SCRIPT_STATE.VO_FOOD_CARROT_ENTER:
			_timer -= dt;
			if (_timer < 0f)
			{
				_setScriptState(_SCRIPT_STATE.VO_FOOD);
			}
			break;
		}
	}

	protected override void _handleAnimationComplete(CHARACTER pCharacter, string pAnimation)
	{
		if (pCharacter == CHARACTER.CARROT)
		{
			switch (_state)
			{
			case _SCRIPT_STATE.VO_FOOD:
				// Ignores the idle animation from VO_FOOD_CARROT_ENTER so that only the food line
				// ends VO_FOOD.
				if (pAnimation != "idle")
				{
					_onVOLineComplete();
				}
				break;
			}
		}
	}

	protected override void _handleItemEnterComplete(TOY_ITEM pItem)
	{
		switch (_state)
		{
		case _SCRIPT_STATE.IN:
			if (pItem != _itemCookware)
			{
				break;
			}
			// The flag is cleared and the state set to IDLE before replaying the cached event, so
			// the replay runs as an idle event and is not replayed again.
			if ((_world as WorldFreePlay).useCachedEvent)
			{
				(_world as WorldFreePlay).setShouldUseCachedEvent(false);
				_setScriptState(_SCRIPT_STATE.IDLE);
				_handleScriptStepItem((_world as WorldFreePlay).cachedEventToySender, (_world as WorldFreePlay).cachedEventToyItem, (_world as WorldFreePlay).cachedEventToyEvent, 0f);
			}
			else if (_voEnterLine != SOUND.NONE)
			{
				_setScriptState(_SCRIPT_STATE.VO_ENTER);
			}
			else
			{
				_setScriptState(_SCRIPT_STATE.IDLE);
			}
			break;
		case _SCRIPT_STATE.IDLE:
		{
			// Knife and spatula enters never count as food. Example: the first tomato entering
			// plays the line; a second plays it again only if _repeatVoFoodLine is true.
			bool hasFoodLine = pItem != TOY_ITEM.KNIFE && pItem != TOY_ITEM.SPATULA && _voFoodLine != 0;
			if (hasFoodLine && (!_voFoodPlayed || _repeatVoFoodLine))
			{
				_voFoodPlayed = true;
				if (_voFoodLineCarrotEnters)
				{
					_setScriptState(_SCRIPT_STATE.VO_FOOD_CARROT_ENTER);
				}
				else
				{
					_setScriptState(_SCRIPT_STATE.VO_FOOD);
				}
			}
			break;
		}
		}
	}

	protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		base._handleScriptStepItem(toySender, toyItem, toyEvent, value);
	}

	private void _tellFoodsToEnter(ISubStateElement hardware)
	{
		TOY_ITEM itemCookware = _itemCookware;
		// Only a pan has its foods re-dropped.
		if (itemCookware == TOY_ITEM.PAN)
		{
			_returnFoodToPan(hardware);
		}
	}

	private void _returnFoodToPan(ISubStateElement hardware)
	{
		Food foodFromFoodState = null;
		float dropX = 0f;
		float dropY = -25f;
		float dropLayer = -0.12f;
		// Only the first three foods get a spot: index 0 at (0, -25, layer -0.12), 1 at (40, -50,
		// -0.11), 2 at (-40, -50, -0.1); a fourth is looked up but not moved.
		for (int i = 0; i < hardware.currentState.stateFoods.Count; i++)
		{
			foodFromFoodState = _getFoodFromFoodState(hardware, hardware.currentState.stateFoods[i]);
			switch (i)
			{
			case 0:
				dropX = 0f;
				dropY = -25f;
				dropLayer = -0.12f;
				foodFromFoodState.enterBounceScale(dropX, dropY, dropLayer);
				break;
			case 1:
				dropX = 40f;
				dropY = -50f;
				dropLayer = -0.11f;
				foodFromFoodState.enterBounceScale(dropX, dropY, dropLayer);
				break;
			case 2:
				dropX = -40f;
				dropY = -50f;
				dropLayer = -0.1f;
				foodFromFoodState.enterBounceScale(dropX, dropY, dropLayer);
				break;
			}
		}
	}

	protected enum _SCRIPT_STATE
	{
		IN = 0,
		VO_ENTER = 1,
		VO_FOOD_CARROT_ENTER = 2,
		VO_FOOD = 3,
		IDLE = 4,
	}
}
