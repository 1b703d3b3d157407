/*
 * Runs a "what's missing" round in the kitchens. The player places a toy on the cutting board, and
 * the script checks it against the hiding spots whose cachedState is not NONE. _setScriptState and
 * the per-frame _update drive a state machine: most states set _timer, and when it runs out
 * _update moves on or hands the round back to the world through handleCorrectAnswer or
 * handleIncorrectAnswer. Some steps wait on voice clips instead, passing _hint,
 * _highlightCuttingboard or _goBackToKitchens as queue callbacks. A separate 20-second input timer
 * triggers a clue when the player does nothing while guesses are accepted.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptGamesMissingPreschool : Script
{
	//===================================================
	//
	//	PUBLIC - CONSTRUCTOR
	//
	//===================================================
	public ScriptGamesMissingPreschool(WorldGamesMissingPreschool pWorld): base(pWorld)
	{
		// The state call cascades at once from NONE to START to ACCEPT_GUESSES, so enterKitchens
		// and SHOW_SKIP run before the fields below are assigned.
		_setScriptState(_SCRIPT_STATE.NONE);

		_missingKitchen = ((WorldGamesMissingPreschool)_world).getMissingKitchen();
		_missingSpots = new List<HidingSpotBase>();
		// Copies the spots in reverse, so an array [a, b, c] becomes the list [c, b, a]. _hint and
		// the cutting-board reveal read index 0 first (c), while the guess check scans from the
		// end (a first).
		for (int i = _missingKitchen.missingSpots.Length; i > 0; --i)
		{
			_missingSpots.Add(_missingKitchen.missingSpots[i - 1]);
		}

		_itemName = SOUND.NONE;

		_canDetectItems = true;
		_incorrect = false;

		_timer = 0f;
		_lastInputTimer = _INPUT_TIME;
	}

	public override void dispose()
	{
		base.dispose();

		_missingKitchen = null;
		_missingSpots.Clear();
		_missingSpots = null;

		_lastCorrectItem = null;
	}

	/// <summary>
	/// Seconds without cutting-board input allowed in ACCEPT_GUESSES before LACK_OF_INPUT_CLUE
	/// starts.
	/// </summary>
	private const float _INPUT_TIME = 20f;

	protected _SCRIPT_STATE _state;
	private MissingKitchen _missingKitchen;
	private List<HidingSpotBase> _missingSpots;
	/// <summary>
	/// Spot matched by the latest correct guess, or revealed after too many wrong ones. CORRECT,
	/// SHOW_CORRECT_GUESS and the board animations all read it, so it must be set before those
	/// states run.
	/// </summary>
	private HidingSpotBase _lastCorrectItem;
	/// <summary>
	/// Voice clip naming the matched item, set as a side effect of _isItemMissingState and queued
	/// by CORRECT. It keeps its last value when no spot matches.
	/// </summary>
	private SOUND _itemName;
	private float _timer;
	/// <summary>
	/// Counts down only in ACCEPT_GUESSES. LACK_OF_INPUT_CLUE sets it to 0 so that CLUE returns to
	/// guessing instead of counting as a wrong answer.
	/// </summary>
	private float _lastInputTimer;
	/// <summary>
	/// True when the last guess matched no spot; decides whether TO_CUTTING_BOARD and
	/// SHOW_CORRECT_GUESS treat the round as lost.
	/// </summary>
	private bool _incorrect;
	/// <summary>
	/// Cleared when the HUD timer completes. Nothing in this class sets it back to true, so any
	/// later guess is ignored.
	/// </summary>
	private bool _canDetectItems;
	//===================================================
	//
	//	PROTECTED
	//
	//===================================================
	protected enum _SCRIPT_STATE
	{
		NONE = 0,
		START,
		ACCEPT_GUESSES,
		TO_CUTTING_BOARD,
		CORRECT,
		INCORRECT,
		INCORRECT_CUTTING_BOARD,
		SHOW_CORRECT_GUESS,
		CLUE,
		LACK_OF_INPUT_CLUE,
	}
	//===================================================
	//
	//	PRIVATE - event handlers
	//
	//===================================================
	protected override void _addEventListeners()
	{
		base._addEventListeners();
		// Paired with the removal in _removeEventListeners so the handler is detached along with
		// the base listeners.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.HUD_TIMER_COMPLETE, _onHudTimerComplete);
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.HUD_TIMER_COMPLETE, _onHudTimerComplete);
	}

	private void _onHudTimerComplete(WMEvent pEvent)
	{
		// Stops accepting guesses and cuts the queued voice lines once the HUD timer ends.
		_canDetectItems = false;
		_stopVO();
	}
	//===================================================
	//
	//	PROTECTED
	//
	//===================================================

	protected void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		//Handle the script state
		switch(_state)
		{
		case _SCRIPT_STATE.NONE:
			_world.setStateHardware(STATE_HARDWARE.NONE);

			_setScriptState(_SCRIPT_STATE.START);

			break;
		case _SCRIPT_STATE.START:
			((WorldGamesMissingPreschool)_world).enterKitchens();

			_setScriptState(_SCRIPT_STATE.ACCEPT_GUESSES);

			break;
		case _SCRIPT_STATE.ACCEPT_GUESSES:
			ConstantsEvent.fireEvent(EVENT.SHOW_SKIP);

			// Each return to guessing restarts the full 20-second idle countdown.
			_lastInputTimer = _INPUT_TIME;
			break;
		case _SCRIPT_STATE.TO_CUTTING_BOARD:
			((WorldGamesMissingPreschool)_world).leaveKitchens();
			// After 0.8 seconds, _update goes to INCORRECT_CUTTING_BOARD when _incorrect is set,
			// else to CORRECT.
			_timer = 0.8f;
			break;
		case _SCRIPT_STATE.CORRECT:
			ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);
			if (_itemName != SOUND.NONE)
			{
				VOManager.instance.queueClip(_itemName, VO_QUEUE_ID.WHATS_MISSING);
			}
			VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.WHATS_MISSING);
			ConstantsLocalization.playSound(SOUND.A_correct, 0.5f);
			// Restores the spot to its cached item so it shows again; the 2-second timer then
			// leads to SHOW_CORRECT_GUESS.
			_lastCorrectItem.setStateHidingSpot(_lastCorrectItem.cachedState);
			_timer = 2;
			break;
		case _SCRIPT_STATE.INCORRECT:
			ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);
			ConstantsLocalization.playSound(SOUND.A_incorrect, 0.4f);
			// The world's wrong-answer count picks the response. At 0 it plays VO_149 and, after
			// 1.5 seconds, hands back via handleIncorrectAnswer. At 1 it plays VO_149 and then
			// gives a clue. At 2 or more it moves to the cutting-board reveal.
			switch(((WorldGamesMissingPreschool)_world).getIncorrectNumber())
			{
			case 0:
				VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.WHATS_MISSING);
				_timer = 1.5f;
				break;
			case 1:
				VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.WHATS_MISSING);
				_setScriptState(_SCRIPT_STATE.CLUE);
				break;
			default:
				_setScriptState(_SCRIPT_STATE.TO_CUTTING_BOARD);
				break;
			}
			break;
		case _SCRIPT_STATE.INCORRECT_CUTTING_BOARD:
			_world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);
			// Reveals the first missing item in list order. Indexes 0 to 2 are read, so the list
			// needs at least three spots. When VO_205 finishes, it calls _goBackToKitchens.
			for (int i = 0; i < 3; ++i)
			{
				if (_missingSpots[i].cachedState != HidingSpotBase.STATE_HIDING_SPOT.NONE)
				{
					TOY_ITEM toyItem = _missingSpots[i].getToyItem(_missingSpots[i].cachedState);
					_enterItemOnCuttingBoard(toyItem);
					_lastCorrectItem = _missingSpots[i];
					VOManager.instance.queueClip(SOUND.VO_205, VO_QUEUE_ID.WHATS_MISSING, 1f, _goBackToKitchens);
					break;
				}
			}
			break;
		case _SCRIPT_STATE.SHOW_CORRECT_GUESS:

			// Switches the hardware back only when the reveal path had set it to CUTTINGBOARD.
			if (WorldMode.currentHardwareState == STATE_HARDWARE.CUTTINGBOARD)
			{
				_world.setStateHardware(STATE_HARDWARE.NONE);
			}
			((WorldGamesMissingPreschool)_world).enterKitchens();

			_lastCorrectItem.performCircleItem();

			// After 2 seconds, _update removes the item from the board, clears the spot's
			// cachedState and reports the outcome.
			_timer = 2f;
			break;
		case _SCRIPT_STATE.CLUE:
			// The clue's timer is started later, by _hint when VO_150 ends, not here.
			VOManager.instance.queueClip(SOUND.VO_150, VO_QUEUE_ID.WHATS_MISSING, 1f, _hint);
			break;
		case _SCRIPT_STATE.LACK_OF_INPUT_CLUE:
			ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);
			ConstantsLocalization.playSound(SOUND.A_attention, 1, 1);
			// Trace: after 1.5 s, _update sets _lastInputTimer to 0 and queues the prompts. CLUE
			// then plays VO_150, and _hint sets 3 s. Since _lastInputTimer is 0, CLUE returns to
			// ACCEPT_GUESSES, which restores the 20 s.
			_timer = 1.5f;
			break;
		}
	}
	//===================================================
	//	Update
	//===================================================
	protected override void _update(float dt)
	{
		// One-shot timer: each expiry fires a single transition for the current state. States that
		// set no timer, such as ACCEPT_GUESSES, never act here.
		if (_timer > 0f)
		{
			_timer -= dt;
			if (_timer <= 0f)
			{
				switch(_state)
				{
				case _SCRIPT_STATE.NONE:
					break;
				case _SCRIPT_STATE.START:
					break;
				case _SCRIPT_STATE.ACCEPT_GUESSES:
					break;
				case _SCRIPT_STATE.TO_CUTTING_BOARD:
					if (_incorrect)
					{
						_setScriptState(_SCRIPT_STATE.INCORRECT_CUTTING_BOARD);
					}
					else
					{
						_setScriptState(_SCRIPT_STATE.CORRECT);
					}
					break;
				case _SCRIPT_STATE.CORRECT:
					_setScriptState(_SCRIPT_STATE.SHOW_CORRECT_GUESS);
					break;
				case _SCRIPT_STATE.INCORRECT:
					((WorldGamesMissingPreschool)_world).handleIncorrectAnswer();
					break;
				case _SCRIPT_STATE.SHOW_CORRECT_GUESS:
					_leaveItemOnCuttingBoard();
					// Clearing cachedState removes the spot from later matches, hints and reveals.
					// The board item leaves first, using the spot's current stateHidingSpot.
					_lastCorrectItem.cachedState = HidingSpotBase.STATE_HIDING_SPOT.NONE;
					if (!_incorrect)
					{
						((WorldGamesMissingPreschool)_world).handleCorrectAnswer();
					}
					else
					{
						((WorldGamesMissingPreschool)_world).handleIncorrectAnswer();
					}
					break;
				case _SCRIPT_STATE.CLUE:
					// _lastInputTimer is 0 only for clues caused by inactivity, and those go back
					// to guessing. Clues after the second wrong answer hand the round back to the
					// world.
					if (_lastInputTimer <= 0)
					{
						_setScriptState(_SCRIPT_STATE.ACCEPT_GUESSES);
					}
					else
					{
						((WorldGamesMissingPreschool)_world).handleIncorrectAnswer();
					}
					break;
				case _SCRIPT_STATE.LACK_OF_INPUT_CLUE:
					_lastInputTimer = 0;
					VOManager.instance.queueClip(SOUND.VO_135, VO_QUEUE_ID.WHATS_MISSING);
					VOManager.instance.queueClip(SOUND.VO_321, VO_QUEUE_ID.WHATS_MISSING, 1f, _highlightCuttingboard);
					_setScriptState(_SCRIPT_STATE.CLUE);
					break;
				case _SCRIPT_STATE.INCORRECT_CUTTING_BOARD:
					ConstantsEvent.characterLeave(CHARACTER.CARROT);

					_goBackToKitchens();
					break;
				}
			}
		}

		//Deal with input timer
		if (_state == _SCRIPT_STATE.ACCEPT_GUESSES && _lastInputTimer > 0)
		{
			// Example: with dt at 0.016, the 20 seconds last about 1250 frames before
			// LACK_OF_INPUT_CLUE.
			_lastInputTimer -= dt;
			if (_lastInputTimer <= 0)
			{
				_setScriptState(_SCRIPT_STATE.LACK_OF_INPUT_CLUE);
			}
		}
	}

	/// <summary>
	/// Shaped as a voice-queue callback. If the world is gone, it completes the script instead of
	/// reporting an answer.
	/// </summary>
	private void _goBackToKitchens(params object[] pParams)
	{
		if (_world != null)
		{
			((WorldGamesMissingPreschool)_world).handleIncorrectAnswer();
		}
		else
		{
			_setScriptComplete();
		}
	}

	protected void _hint(params object[] pParams)
	{
		// Circles the first spot, in list order, that still holds a missing item, and plays a
		// ding. The 3-second timer set afterwards is resolved by _update in the CLUE state.
		for (int i = 0; i < 3; ++i)
		{
			if (_missingSpots[i].cachedState != HidingSpotBase.STATE_HIDING_SPOT.NONE)
			{
				_missingSpots[i].performCircle();
				ConstantsLocalization.playSound(SOUND.A_ding, 1f, 1f);
				break;
			}
		}

		_timer = 3f;
	}

	private void _highlightCuttingboard(params object[] pParams)
	{
		((WorldGamesMissingPreschool)_world).highlighCuttingBoard();
	}
	//===================================================
	//	Script Step Item
	//===================================================
	protected override void _handleScriptStepItem(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pValue = 0)
	{
		//Extract the toy-event
		switch(pEvent)
		{
		// Any removal counts as activity: the idle countdown restarts and nothing else happens,
		// whatever the state.
		case TOY_EVENT.DETACHED:
			//TOY ITEM DETACHED
			_lastInputTimer = _INPUT_TIME;
			return;
		}
		//Handle the script state
		switch(_state)
		{
		case _SCRIPT_STATE.ACCEPT_GUESSES:
			//Extract the toy-sender
			if (_canDetectItems)
			{
				switch(pSender)
				{
				case TOY_SENDER.CUTTING_BOARD:
					//Extract the toy-event
					switch(pEvent)
					{
					case TOY_EVENT.ATTACHED:
						// Reset before each check so the outcome reflects only this placement.
						_incorrect = false;
						bool found = false;

						int len = _missingSpots.Count;

						//If there are no items in the missing spots list
						if (len == 0)
						{
							// With no spots, the guess is only logged and the state stays
							// ACCEPT_GUESSES.
							Debug.Log("[ScriptGamesMissingPreschool](_handleScriptStepItem) Missing items list is empty. Script should not be checking input.");
						}
						else
						{
							//Cutting board item changed detection
							for (; len > 0; --len)
							{
								//If the item detected is in the missing spots, its correct
								if (_isItemMissingState(pItem, _missingSpots[len - 1].cachedState))
								{
									// Scanning from the end means that when several spots hold the
									// same item, the last one in the list (the first in the source
									// array) wins.
									_lastCorrectItem = _missingSpots[len - 1];
									found = true;
									break;
								}
							}

							if (!found)
							{
								_incorrect = true;
								_setScriptState(_SCRIPT_STATE.INCORRECT);
							}
							else
							{
								_setScriptState(_SCRIPT_STATE.CORRECT);
							}
						}
						break;
					}
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Does nothing in any state, so events that name only a sender are ignored.
	/// </summary>
	protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value = 0)
	{
		//Handle the script state
		switch(_state)
		{
		case _SCRIPT_STATE.NONE:
			break;
		}
	}

	/// <summary>
	/// Returns true only when the toy matches the spot's state, e.g. BURGER with HAMBURGER. On a
	/// match it also stores the item's name clip in _itemName. Toys not listed always return false.
	/// </summary>
	private bool _isItemMissingState(TOY_ITEM toy, HidingSpotBase.STATE_HIDING_SPOT state)
	{
		switch (toy)
		{
		case TOY_ITEM.APPLE:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.APPLE)
			{
				_itemName = SOUND.VO_022;
				return true;
			}
			break;
		case TOY_ITEM.BROCCOLI:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.BROCCOLI)
			{
				_itemName = SOUND.VO_024;
				return true;
			}
			break;
		case TOY_ITEM.BURGER:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.HAMBURGER)
			{
				_itemName = SOUND.VO_027;
				return true;
			}
			break;
		case TOY_ITEM.CARROT:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.CARROT)
			{
				_itemName = SOUND.VO_023;
				return true;
			}
			break;
		case TOY_ITEM.CHEESE:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.CHEESE)
			{
				_itemName = SOUND.VO_029;
				return true;
			}
			break;
		case TOY_ITEM.CORN:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.CORN)
			{
				_itemName = SOUND.VO_025;
				return true;
			}
			break;
		case TOY_ITEM.EGG:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.EGG)
			{
				_itemName = SOUND.VO_030;
				return true;
			}
			break;
		case TOY_ITEM.PAN:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.PAN)
			{
				_itemName = SOUND.VO_179;
				return true;
			}
			break;
		case TOY_ITEM.PIE:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.PIE)
			{
				_itemName = SOUND.VO_032;
				return true;
			}
			break;
		case TOY_ITEM.PIZZA:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.PIZZA)
			{
				_itemName = SOUND.VO_031;
				return true;
			}
			break;
		case TOY_ITEM.POT:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.POT)
			{
				_itemName = SOUND.VO_180;
				return true;
			}
			break;
		case TOY_ITEM.TOMATO:
			if (state == HidingSpotBase.STATE_HIDING_SPOT.TOMATO)
			{
				_itemName = SOUND.VO_028;
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Pan and pot drop onto the board; every other listed item bounces in.
	/// </summary>
	private void _enterItemOnCuttingBoard(TOY_ITEM item)
	{
		switch (item)
		{
		case TOY_ITEM.APPLE:
			_world.cuttingBoard.requestApple().enterBounceScale();
			break;
		case TOY_ITEM.BROCCOLI:
			_world.cuttingBoard.requestBroccoli().enterBounceScale();
			break;
		case TOY_ITEM.BURGER:
			_world.cuttingBoard.requestBurger().enterBounceScale();
			break;
		case TOY_ITEM.CARROT:
			_world.cuttingBoard.requestCarrot().enterBounceScale();
			break;
		case TOY_ITEM.CHEESE:
			_world.cuttingBoard.requestCheese().enterBounceScale();
			break;
		case TOY_ITEM.CORN:
			_world.cuttingBoard.requestCorn().enterBounceScale();
			break;
		case TOY_ITEM.EGG:
			_world.cuttingBoard.requestEgg().enterBounceScale();
			break;
		case TOY_ITEM.PAN:
			_world.cuttingBoard.requestPan().enterDrop();
			break;
		case TOY_ITEM.PIE:
			_world.cuttingBoard.requestPie().enterBounceScale();
			break;
		case TOY_ITEM.PIZZA:
			_world.cuttingBoard.requestPizza().enterBounceScale();
			break;
		case TOY_ITEM.POT:
			_world.cuttingBoard.requestPot().enterDrop();
			break;
		case TOY_ITEM.TOMATO:
			_world.cuttingBoard.requestTomato().enterBounceScale();
			break;
		}
	}

	/// <summary>
	/// Picks the item from the spot's stateHidingSpot rather than cachedState. The apple lifts out,
	/// the pan and pot lift away, and the rest scale down.
	/// </summary>
	private void _leaveItemOnCuttingBoard()
	{
		switch (_lastCorrectItem.getToyItem(_lastCorrectItem.stateHidingSpot))
		{
		case TOY_ITEM.APPLE:
			_world.cuttingBoard.requestApple().leaveLiftOut();
			break;
		case TOY_ITEM.BROCCOLI:
			_world.cuttingBoard.requestBroccoli().leaveScaleDown();
			break;
		case TOY_ITEM.BURGER:
			_world.cuttingBoard.requestBurger().leaveScaleDown();
			break;
		case TOY_ITEM.CARROT:
			_world.cuttingBoard.requestCarrot().leaveScaleDown();
			break;
		case TOY_ITEM.CHEESE:
			_world.cuttingBoard.requestCheese().leaveScaleDown();
			break;
		case TOY_ITEM.CORN:
			_world.cuttingBoard.requestCorn().leaveScaleDown();
			break;
		case TOY_ITEM.EGG:
			_world.cuttingBoard.requestEgg().leaveScaleDown();
			break;
		case TOY_ITEM.PAN:
			_world.cuttingBoard.requestPan().leaveLift();
			break;
		case TOY_ITEM.PIE:
			_world.cuttingBoard.requestPie().leaveScaleDown();
			break;
		case TOY_ITEM.PIZZA:
			_world.cuttingBoard.requestPizza().leaveScaleDown();
			break;
		case TOY_ITEM.POT:
			_world.cuttingBoard.requestPot().leaveLift();
			break;
		case TOY_ITEM.TOMATO:
			_world.cuttingBoard.requestTomato().leaveScaleDown();
			break;
		}
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.WHATS_MISSING);
	}

	protected override void _handleAnimationComplete(CHARACTER pCharacter, string pAnimation)
	{
		switch(pCharacter)
		{
		// Any listed carrot voice animation chains into VO_204, played without looping. When
		// VO_204 ends, the carrot leaves.
		case CHARACTER.CARROT:
			switch (pAnimation)
			{
			case "VO_189":
			case "VO_190":
			case "VO_194":
			case "VO_191":
			case "VO_196":
			case "VO_192":
			case "VO_197":
			case "VO_202":
			case "VO_199":
			case "VO_198":
			case "VO_203":
			case "VO_195":
				ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_VO_204, false);
				break;
			case "VO_204":
				ConstantsEvent.characterLeave(CHARACTER.CARROT);
				break;
			}
			break;
		}
	}
}
