/*
 * Watches one food on one piece of hardware and hands control to another script. While idle,
 * sender and item events pass to the branching-start base. A knife attached to the named hardware,
 * or the named food attached while the hardware already holds a knife, queues _knifeInteractScript
 * and ends this script. Detaching the named food queues a branch script chosen from what the board
 * or stove still holds. _checkInitialStates fires the knife script at start if the food and knife
 * are already together. Each queue is paired with _setScriptComplete.
 */
using UnityEngine;

public class ScriptFreePlayComboFoodBase : ScriptFreePlayBranchingStart
{
	/// <summary>
	/// The enum has only IDLE; the handlers act only while _state is IDLE.
	/// </summary>
	private _SCRIPT_STATE _state;

	private float _timer;

	public ScriptFreePlayComboFoodBase(WorldMode pWorld)
		: base(pWorld)
	{
		if (!isComplete)
		{
			_setScriptQueueEvents();
			// Entering IDLE calls _setScriptHandleEvents, so events reach the handlers from
			// construction onward.
			_setScriptState(_SCRIPT_STATE.IDLE);
		}
	}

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

	protected virtual STATE_FOOD _foodItem
	{
		get
		{
			return STATE_FOOD.NONE;
		}
	}

	protected virtual TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.NONE;
		}
	}

	/// <summary>
	/// NONE turns off every knife hand-off in this class, including the one at startup.
	/// </summary>
	protected virtual SCRIPT _knifeInteractScript
	{
		get
		{
			return SCRIPT.NONE;
		}
	}

	protected virtual bool _carrotEnters
	{
		get
		{
			return false;
		}
	}

	private void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		if (_state == _SCRIPT_STATE.IDLE)
		{
			_setScriptHandleEvents();
		}
	}

	private void _onVOLineComplete(params object[] pParams)
	{
		_setScriptState(_SCRIPT_STATE.IDLE);
		ConstantsEvent.characterLeave(CHARACTER.CARROT);
	}

	protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value)
	{
		// Sender events reach the base only while idle.
		if (_state == _SCRIPT_STATE.IDLE)
		{
			base._handleScriptStepSender(toySender, toyEvent, value);
		}
	}

	protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		ISubStateElement hardware;
		if (_state != _SCRIPT_STATE.IDLE)
		{
			return;
		}
		switch (toyEvent)
		{
		case TOY_EVENT.ATTACHED:
			if (toyItem == TOY_ITEM.KNIFE)
			{
				// The knife is matched on the sender alone, whatever food the hardware holds.
				if (toySender == _senderHardware && _knifeInteractScript != SCRIPT.NONE)
				{
					_world.queueScript(_knifeInteractScript);
					_setScriptComplete();
					// Returns without calling the base handler, so this attach event goes no
					// further.
					return;
				}
			}
			else if (toyItem == _toyItem && toySender == _senderHardware)
			{
				// The hardware is found from the event sender; any sender other than board or
				// stove leaves it null and skips the knife check.
				hardware = null;
				switch (toySender)
				{
				case TOY_SENDER.CUTTING_BOARD:
					hardware = _world.cuttingBoard;
					break;
				case TOY_SENDER.STOVE_TOP:
					hardware = _world.stove;
					break;
				}
				// Example: the knife is on the cutting board and this food is then attached there;
				// stateUtensil is KNIFE, so the knife script is queued now.
				if (hardware != null && hardware.currentState.stateUtensil == STATE_UTENSIL.KNIFE && toySender == _senderHardware && _knifeInteractScript != SCRIPT.NONE)
				{
					_world.queueScript(_knifeInteractScript);
					_setScriptComplete();
					return;
				}
			}
			break;
		case TOY_EVENT.DETACHED:
			// The branch depends on what the hardware still holds after the detach, not on the
			// detached item.
			if (_toyItem == toyItem)
			{
				switch (_senderHardware)
				{
				case TOY_SENDER.CUTTING_BOARD:
					switch (_world.cuttingBoard.currentState.stateFood)
					{
					case STATE_FOOD.APPLE:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.BROCCOLI:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.BURGER:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_HAMBURGER_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.CARROT:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CARROT_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.CHEESE:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CHEESE_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.CORN:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CORN_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.EGG:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_EGG_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.PIE:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIE_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.PIZZA:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIZZA_BRANCH);
						_setScriptComplete();
						break;
					case STATE_FOOD.TOMATO:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_BRANCH);
						_setScriptComplete();
						break;
					// An empty board returns to the branching start.
					case STATE_FOOD.NONE:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_BRANCHING_START);
						_setScriptComplete();
						break;
					}
					break;
				case TOY_SENDER.STOVE_TOP:
					// On the stove, each listed food queues the branching start; NONE or any
					// unlisted food queues nothing and the script stays idle.
					switch (_world.stove.currentState.stateFood)
					{
					case STATE_FOOD.APPLE:
					case STATE_FOOD.PIE:
					case STATE_FOOD.BURGER:
					case STATE_FOOD.EGG:
					case STATE_FOOD.BROCCOLI:
					case STATE_FOOD.CARROT:
					case STATE_FOOD.CORN:
					case STATE_FOOD.CHEESE:
					case STATE_FOOD.PIZZA:
					case STATE_FOOD.TOMATO:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_BRANCHING_START);
						_setScriptComplete();
						break;
					}
					break;
				}
			}
			break;
		}
		// Reached for all events except the two knife hand-offs that return early, including after
		// a detach has completed the script.
		base._handleScriptStepItem(toySender, toyItem, toyEvent, value);
	}

	protected override void _checkInitialStates()
	{
		ISubStateElement hardware = null;
		switch (_senderHardware)
		{
		case TOY_SENDER.CUTTING_BOARD:
			hardware = _world.cuttingBoard;
			break;
		case TOY_SENDER.STOVE_TOP:
			hardware = _world.stove;
			break;
		}
		// Same knife-plus-food test as the attach path, comparing through getStateFoodFromToyItem,
		// for a state that exists before any event.
		if (hardware != null && hardware.currentState.stateFood == ConstantsKitchen.getStateFoodFromToyItem(_toyItem) && hardware.currentState.stateUtensil == STATE_UTENSIL.KNIFE && _knifeInteractScript != SCRIPT.NONE)
		{
			_fireBranchScript(_knifeInteractScript);
		}
	}

	private enum _SCRIPT_STATE
	{
		IDLE = 0,
	}
}
