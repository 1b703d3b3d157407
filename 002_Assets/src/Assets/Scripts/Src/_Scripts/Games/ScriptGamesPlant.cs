/*
 * Runs a three-step guided round as a state machine driven by two countdowns that _update ticks
 * each frame. _timer moves timed states forward through _handleTimerComplete, and _repeatTimer
 * replays a clue when the player stays idle while input is accepted. Construction clears the
 * kitchen and plays the ready-set-go intro; start() then walks through STEP_1 to STEP_3. Each step
 * goes through instruction, initial check, input, and a correct or incorrect outcome, with a
 * pre-hint, hint and post-hint sequence after repeated mistakes. Virtual hooks let subclasses
 * choose the target toy, the hint animations and the per-step visuals, and after STEP_3 the END
 * state clears the kitchen and asks the world for the next round.
 */
using UnityEngine;

/*===============================================
=            class ScriptGamesPlant            =
===============================================*/
public class ScriptGamesPlant : Script
{
	#region CONSTANTS

	/// <summary>
	/// Seconds of idle input before _repeatClue fires; the repeat timer is reset to this on
	/// entering ACCEPT_INPUT, after each clue and on every toy-sender event.
	/// </summary>
	protected const float _REPEAT_DURATION = 15;
	/// <summary>
	/// Base hint display time in seconds; GIVE_HINT uses it as is, or times 2.5 (5 seconds) once
	/// three or more mistakes were made in the step.
	/// </summary>
	protected const float _SHOW_DURATION = 2;

	#endregion


	#region VARIABLES

	/// <summary>
	/// Once END or FORCE_END is stored here, _setScriptState ignores every later change.
	/// </summary>
	protected SCRIPT_STATE _state;
	protected SCRIPT_STEP _step;
	/// <summary>
	/// Mistakes in the current step; _goToNextStep resets it, and _handleTimerComplete reads it to
	/// pick the response after INCORRECT.
	/// </summary>
	protected int _incorrectCounter;
	/// <summary>
	/// One-shot countdown in seconds where zero means idle; _update calls _handleTimerComplete once
	/// when it crosses zero.
	/// </summary>
	protected float _timer;

	protected float _repeatTimer;
	/// <summary>
	/// Clues given since the last toy-sender event or step change; the first clue is always hint 2,
	/// and later ones give the answer on toddler difficulty.
	/// </summary>
	protected int _repeatCount;
	/// <summary>
	/// Gates the repeat countdown; _repeatClue clears it and entering ACCEPT_INPUT sets it again,
	/// so the countdown stays off until input is accepted again.
	/// </summary>
	protected bool _flagRepeatTimerEnabled;

	protected Plate _plate;

	#endregion


	#region FUNCTIONS

	public ScriptGamesPlant(WorldGamesPlant pWorld)
		: base (pWorld)
	{
		_timer = 0;
		_repeatCount = 0;
		_repeatTimer = _REPEAT_DURATION;
		_flagRepeatTimerEnabled = false;

		_incorrectCounter = 0;

		// add plate
		_plate = _world.cuttingBoard.addElement<Plate>(new Plate(_world.getTweener(), 0f, -20f, -0.05f));
		_plate.setColorInt(255, 166, 53, 255);
		// Created hidden on the cutting board; a subclass reveals it when needed, and
		// _setScriptComplete marks it for deletion.
		_plate.visible = false;
		_plate.render();		

		// Enum fields start at NONE, so the guard passes; NONE clears the kitchen, selects STEP_1
		// and moves straight to READY_SET_GO, which plays the intro.
		_setScriptState(SCRIPT_STATE.NONE);
	}

	/// <summary>
	/// Target toy for every step; NONE here, and subclasses override it.
	/// </summary>
	virtual protected TOY_ITEM _plantToyItem
	{
		get
		{
			return( TOY_ITEM.NONE );
		}
	}

	/// <summary>
	/// Animation requested after the step-1 hint 2 voice clip ends; _hint2Dialog and _hint3Dialog
	/// serve steps 2 and 3 the same way.
	/// </summary>
	virtual protected SPINE_ANIM _hint1Dialog
	{
		get
		{
			return( SPINE_ANIM.NONE );
		}
	}

	virtual protected SPINE_ANIM _hint2Dialog
	{
		get
		{
			return( SPINE_ANIM.NONE );
		}
	}

	virtual protected SPINE_ANIM _hint3Dialog
	{
		get
		{
			return( SPINE_ANIM.NONE );
		}
	}

	/// <summary>
	/// Per-step hooks called from _setScriptState and _handleTimerComplete with the current step;
	/// they are empty here, so subclasses supply the visuals.
	/// </summary>
	virtual protected void _onSetStateGiveInstruction( SCRIPT_STEP pStep )
	{
	}

	virtual protected void _onSetStateInitialCheck( SCRIPT_STEP pStep )
	{
	}

	virtual protected void _onSetStatePreHint( SCRIPT_STEP pStep )
	{
	}

	virtual protected void _onSetStateGiveHint( SCRIPT_STEP pStep )
	{
	}

	virtual protected void _onSetStatePostHint( SCRIPT_STEP pStep )
	{
	}

	virtual protected void _handleTimerCompleteGiveInstuction( SCRIPT_STEP pStep )
	{
	}

	virtual protected void _cleanUpAfterIncorrectInput( SCRIPT_STEP pStep )
	{
	}

	/// <summary>
	/// _update is called once per frame.
	/// </summary>
	/// <param name="dt">delta time in seconds.</param>
	protected override void _update( float dt )
	{
		// timer
		if (_timer > 0)
		{
			_timer -= dt;
			if (_timer <= 0)
			{
				// The timer is zeroed before the handler runs, so a handler that starts a new
				// countdown is not overwritten.
				_timer = 0;
				_handleTimerComplete();
			}
		}
		if (_flagRepeatTimerEnabled)
		{
			// After expiring, the repeat timer is not reset here; _repeatClue resets it to
			// _REPEAT_DURATION and clears the flag.
			if (_repeatTimer > 0)
			{
				_repeatTimer -= dt;
				if (_repeatTimer <= 0)
				{
					_repeatClue();
				}
			}
		}
	}

	public void start()
	{
		_flagRepeatTimerEnabled = true;
		// This resets the STEP_1 chosen during construction, so that _goToNextStep lands on STEP_1
		// instead of skipping to STEP_2.
		_setScriptStep(SCRIPT_STEP.NONE);
		_goToNextStep();
	}

	/// <summary>
	/// _setState sets the current state of the script.
	/// </summary>
	/// <param name="pState">P state.</param>
	virtual protected void _setScriptState(SCRIPT_STATE pState)
	{
		// check
		if (_state == SCRIPT_STATE.END ||
		    _state == SCRIPT_STATE.FORCE_END)
		{
			return;
		}

		// set
		_state = pState;
		// A case can set another state recursively, directly or through a subclass hook; the outer
		// case's remaining statements still run afterwards. For example, PRE_HINT sets its 0.25 s
		// timer after its hook returns.
		switch (_state)
		{
			case SCRIPT_STATE.NONE:
				{
					_hideAllItems();
					_setScriptStep( SCRIPT_STEP.STEP_1 );
					_setScriptState( SCRIPT_STATE.READY_SET_GO );
				}
				break;
			case SCRIPT_STATE.READY_SET_GO:
				{
					(_world as WorldGamesPlant).playReadySetGo();
				}
				break;
			case SCRIPT_STATE.GIVE_INSTUCTION:
				{
					_onSetStateGiveInstruction( _step );
				}
				break;
			case SCRIPT_STATE.INITIAL_CHECK:
				{
					_onSetStateInitialCheck( _step );
				}
				break;
			case SCRIPT_STATE.ACCEPT_INPUT:
				{
					// Input opens here: the skip control is shown, the 15 s idle countdown
					// restarts, and toy events are routed to the step handlers.
					ConstantsEvent.fireEvent( EVENT.SHOW_SKIP );
					_flagRepeatTimerEnabled = true;
					_repeatTimer = _REPEAT_DURATION;
					_setScriptHandleEvents();
				}
				break;
			case SCRIPT_STATE.CORRECT:
				{
					ConstantsEvent.fireEvent( EVENT.HIDE_SKIP );
					ConstantsLocalization.playSound(SOUND.A_correct, 0.5f, 1f, true);
					_onStepCorrect( _step );
				}
				break;
			case SCRIPT_STATE.INCORRECT:
				{
					ConstantsEvent.fireEvent( EVENT.HIDE_SKIP );

					// The counter counts up across retries within a step: the first wrong answer
					// makes it 1, the second 2, and so on.
					++_incorrectCounter;

					(_world as WorldGamesPlant).showX(0, 35f);

					ConstantsLocalization.playSound(SOUND.A_incorrect, 0.5f, 1f, true);
					_onStepIncorrect( _step, _incorrectCounter );
				}
				break;
			case SCRIPT_STATE.END:
				{
					// END waits 1 s before the timer handler clears the kitchen and requests the
					// next round.
					_timer = 1f;
				}
				break;
			case SCRIPT_STATE.FORCE_END:
				{
					// FORCE_END cleans up at once and sets no timer, and the guard then blocks any
					// further state, so the round never advances.
					_hideAllItems();
					_world.stove.switchToOff();
					_world.faucet.turnOff();
				}
				break;
			case SCRIPT_STATE.PRE_HINT:
				{
					_onSetStatePreHint( _step );
					_timer = 0.25f;
				}
				break;
			case SCRIPT_STATE.GIVE_HINT:
				{
					if (_incorrectCounter >= 3)
					{
						// For example, on the third mistake the hint lasts 2 × 2.5 = 5 s, while a
						// hint reached by an idle clue after fewer mistakes lasts 2 s.
						_timer = _SHOW_DURATION * 2.5f;
					}
					else
					{
						_timer = _SHOW_DURATION;
					}

					_onSetStateGiveHint( _step );
				}
				break;
			case SCRIPT_STATE.POST_HINT:
				{
					_onSetStatePostHint( _step );
					_timer = 0.25f;
				}
				break;
		}
	}

	/// <summary>
	/// _handleTimerComplete is fired when the timer is 0 and the script should do somthing.
	/// </summary>
	virtual protected void _handleTimerComplete()
	{
		// Any state not listed here, such as ACCEPT_INPUT or READY_SET_GO, ignores an expiring
		// timer.
		switch (_state)
		{
			case SCRIPT_STATE.GIVE_INSTUCTION:
				{
					ConstantsLocalization.playSound(SOUND.A_bell_rings, 1f, 1f, true);
					_handleTimerCompleteGiveInstuction( _step );
					_setScriptState( SCRIPT_STATE.INITIAL_CHECK );
				}
				break;
			case SCRIPT_STATE.CORRECT:
				{
					_goToNextStep();
				}
				break;
			case SCRIPT_STATE.INCORRECT:
				{					
					VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.DEFAULT, 1f, null);

					// After VO_149 is queued, counter 1 removes the wrong item and reopens input,
					// counter 2 gives hint 1 (voice only), and counter 3 or more gives hint 2
					// (voice plus character animation).
					switch (_incorrectCounter)
					{
						case 1:
							{
								_cleanUpAfterIncorrectInput( _step );
								_setScriptState(SCRIPT_STATE.ACCEPT_INPUT);
							}
							break;
						case 2:
							{
								_giveHint1();
							}
							break;
						default:
							{
								_giveHint2();
							}
							break;
					}
				}
				break;
			case SCRIPT_STATE.END:
				{
					_hideAllItems();
					_world.stove.switchToOff();
					_world.faucet.turnOff();
					(_world as WorldGamesPlant).goToNextRound();
				}
				break;
			case SCRIPT_STATE.PRE_HINT:
				{
					_setScriptState( SCRIPT_STATE.GIVE_HINT );
				}
				break;
			case SCRIPT_STATE.GIVE_HINT:
				{
					_setScriptState( SCRIPT_STATE.POST_HINT );
				}
				break;
			case SCRIPT_STATE.POST_HINT:
				{
					_setScriptState( SCRIPT_STATE.ACCEPT_INPUT );
				}
				break;
		}
	}

	protected void _setScriptStep( SCRIPT_STEP step )
	{
		_step = step;
	}

	/// <summary>
	/// _onStepCorrect is fired when the state is set to correct.
	/// </summary>
	/// <param name="step">Step.</param>
	virtual protected void _onStepCorrect(SCRIPT_STEP step)
	{
		// When this 2 s timer expires in CORRECT, _handleTimerComplete calls _goToNextStep.
		_timer = 2f;
	}

	/// <summary>
	/// _onStepIncorrect is fired when the state is set to incorect.
	/// </summary>
	/// <param name="step">Step.</param>
	virtual protected void _onStepIncorrect(SCRIPT_STEP step, int incorrectCounter)
	{
		// On toddler difficulty the fourth mistake gives the answer instead of the usual 2 s wait;
		// every other case waits 2 s, after which _handleTimerComplete picks the response.
		if ( (_world as WorldGames).selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER && incorrectCounter == 4 )
		{
			_giveCorrectAnswer();
		}
		else
		{
			_timer = 2f;
		}
	}

	virtual protected void _giveCorrectAnswer()
	{
		// Only sets the 2 s timer through _onStepCorrect; the state is left as it is.
		_onStepCorrect(_step);
	}

	/// <summary>
	/// _goToNextStep sets the next step.
	/// </summary>
	protected void _goToNextStep()
	{
		// reset hint counter
		_repeatCount = 0;

		// Both counters reset per step, so mistakes and clues from one step do not shorten hints
		// or trigger answers in the next.
		_incorrectCounter = 0;

		// set next state
		switch (_step)
		{
			case SCRIPT_STEP.NONE:
				{
					_setScriptStep( SCRIPT_STEP.STEP_1 );
					_setScriptState( SCRIPT_STATE.GIVE_INSTUCTION );
				}
				break;
			case SCRIPT_STEP.STEP_1:
				{
					_setScriptStep( SCRIPT_STEP.STEP_2 );
					_setScriptState( SCRIPT_STATE.GIVE_INSTUCTION );
				}
				break;
			case SCRIPT_STEP.STEP_2:
				{
					_setScriptStep( SCRIPT_STEP.STEP_3 );
					_setScriptState( SCRIPT_STATE.GIVE_INSTUCTION );
				}
				break;
			case SCRIPT_STEP.STEP_3:
				{
					// STEP_3 is the last step, and _step stays STEP_3 while the script is in END.
					_setScriptState( SCRIPT_STATE.END );
				}
				break;
		}
	}

	virtual protected void _hideAllItems()
	{
		// Resetting the hardware state and emptying both surfaces leaves nothing from the round on
		// screen.
		_world.setStateHardware(STATE_HARDWARE.NONE);

		removeAllFoodsFade( _world.cuttingBoard );
		removeAllCookware( _world.cuttingBoard );
		removeAllUtensils( _world.cuttingBoard );

		removeAllFoodsFade( _world.stove );
		removeAllCookware( _world.stove );
		removeAllUtensils( _world.stove );
	}

	protected void _onDialogHint1Complete( params System.Object[] parameters )
	{
		// Passed to queueClip by _giveHint2 for STEP_1, so the character animation starts only
		// after the voice clip ends.
		ConstantsEvent.requestAnimation( CHARACTER.CARROT, _hint1Dialog, true /* pFlagDispatch */ );
	}

	protected void _onDialogHint2Complete( params System.Object[] parameters )
	{
		ConstantsEvent.requestAnimation( CHARACTER.CARROT, _hint2Dialog, true /* pFlagDispatch */ );
	}

	protected void _onDialogHint3Complete( params System.Object[] parameters )
	{
		ConstantsEvent.requestAnimation( CHARACTER.CARROT, _hint3Dialog, true /* pFlagDispatch */ );
	}

	protected void _repeatClue()
	{
		switch (_state)
		{
			// Clues are given only while waiting for input; in any other state the countdown is
			// just reset and disabled.
			case SCRIPT_STATE.ACCEPT_INPUT:
				{
					if (_repeatCount == 0)
					{
						_giveHint2();
					}
					else
					{
						if ( (_world as WorldGames).selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER )
						{
							// On toddler difficulty a second clue without sender activity in
							// between gives the answer instead of another hint.
							_giveCorrectAnswer();
						}
						else
						{
							_giveHint2();
						}
					}
					++_repeatCount;
					_repeatTimer = _REPEAT_DURATION;
					_flagRepeatTimerEnabled = false;
				}
				break;
			default:
				{
					_repeatTimer = _REPEAT_DURATION;
					_flagRepeatTimerEnabled = false;
				}
				break;
		}
	}

	public void forceEnd()
	{
		// Moves to FORCE_END, after which no later state change is accepted.
		_setScriptState( SCRIPT_STATE.FORCE_END );
	}

	virtual protected void _checkHardwareItemDetached(ISubStateElement hardware, TOY_ITEM toyItem)
	{
		// Cookware is lifted, utensils leave, and foods fling out; toy items not listed here do
		// nothing.
		switch (toyItem)
		{
			case TOY_ITEM.POT:
				{
					hardware.requestPot().leaveLift();
				}
				break;
			case TOY_ITEM.PAN:
				{
					hardware.requestPan().leaveLift();
				}
				break;
			case TOY_ITEM.SPATULA:
				{
					hardware.requestSpatula().leave();
				}
				break;
			case TOY_ITEM.KNIFE:
				{
					hardware.requestKnife().leave();
				}
				break;
			case TOY_ITEM.APPLE:
				{
					hardware.requestApple().leaveFling();
				}
				break;
			case TOY_ITEM.BROCCOLI:
				{
					hardware.requestBroccoli().leaveFling();
				}
				break;
			case TOY_ITEM.BURGER:
				{
					hardware.requestBurger().leaveFling();
				}
				break;
			case TOY_ITEM.CARROT:
				{
					hardware.requestCarrot().leaveFling();
				}
				break;
			case TOY_ITEM.CHEESE:
				{
					hardware.requestCheese().leaveFling();
				}
				break;
			case TOY_ITEM.CORN:
				{
					hardware.requestCorn().leaveFling();
				}
				break;
			case TOY_ITEM.EGG:
				{
					hardware.requestEgg().leaveFling();
				}
				break;
			case TOY_ITEM.PIE:
				{
					hardware.requestPie().leaveFling();
				}
				break;
			case TOY_ITEM.PIZZA:
				{
					hardware.requestPizza().leaveFling();
				}
				break;
			case TOY_ITEM.TOMATO:
				{
					hardware.requestTomato().leaveFling();
				}
				break;
		}
	}

	protected override void _setScriptComplete()
	{
		// The plate is released before the base completion runs.
		_plate.doDelete = true;
		_plate = null;

		base._setScriptComplete();		
	}

	virtual protected void _giveHint1()
	{
		// Hint 1 plays the voice clip without a character animation, then runs the same pre-hint,
		// hint and post-hint sequence.
		VOManager.instance.queueClip(SOUND.VO_150, VO_QUEUE_ID.DEFAULT, 1f, null);
		_setScriptState( SCRIPT_STATE.PRE_HINT );
	}

	virtual protected void _giveHint2()
	{
		// The completion callback is chosen by step, so each step plays its own animation; a step
		// outside STEP_1 to STEP_3 queues nothing but still enters PRE_HINT.
		switch (_step)
		{
			case SCRIPT_STEP.STEP_1:
				{
					VOManager.instance.queueClip(SOUND.VO_150, VO_QUEUE_ID.DEFAULT, 1f, 
						_onDialogHint1Complete);
				}
				break;
			case SCRIPT_STEP.STEP_2:
				{
					VOManager.instance.queueClip(SOUND.VO_150, VO_QUEUE_ID.DEFAULT, 1f, 
						_onDialogHint2Complete);
				}
				break;
			case SCRIPT_STEP.STEP_3:
				{
					VOManager.instance.queueClip(SOUND.VO_150, VO_QUEUE_ID.DEFAULT, 1f, 
						_onDialogHint3Complete);					
				}
				break;
		}
		_setScriptState( SCRIPT_STATE.PRE_HINT );
	}

	protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value)
	{
		// Any sender event restarts the 15 s idle countdown and clears the clue count, so toddler
		// auto-answers need two clues in a row with no activity in between.
		_repeatCount = 0;
		_repeatTimer = _REPEAT_DURATION;
	}

	protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
	}

	#endregion


	#region ENUM

	/// <summary>
	/// NONE is declared first, so a new script starts in NONE.
	/// </summary>
	protected enum SCRIPT_STATE
	{
		NONE,
		GIVE_INSTUCTION,
		GIVE_HINT,
		PRE_HINT,
		POST_HINT,
		READY_SET_GO,
		INITIAL_CHECK,
		ACCEPT_INPUT,
		CORRECT,
		INCORRECT,
		END,
		FORCE_END,
	}

	/// <summary>
	/// _goToNextStep moves through these in declaration order, ending in END after STEP_3.
	/// </summary>
	protected enum SCRIPT_STEP
	{
		NONE,
		STEP_1,
		STEP_2,
		STEP_3,
	}

	#endregion
}
