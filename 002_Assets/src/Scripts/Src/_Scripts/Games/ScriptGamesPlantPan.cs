/*
 * Plays a three-step round around one target food: place it on the cutting board, then on the
 * stove where a pan heats up, then back on the cutting board beside a plate. Each step's
 * instruction shows the target food for _SHOW_DURATION and fades it when the bell rings. It then
 * checks whether the matching toy already sits on the expected surface before waiting for input.
 * While input is accepted, an ATTACHED food event on that surface shows the food and is scored
 * against _plantToyItem. The hint hooks clear flung foods, show the target food again and fade it
 * away, and the subclasses at the end pick the food and the hint animations.
 */
using UnityEngine;

/*=====================================
=            SCRIPTS: Pan            =
=====================================*/

/*-----------  ScriptGamesPlantPan  ------------*/
public class ScriptGamesPlantPan : ScriptGamesPlant
{
	public ScriptGamesPlantPan(WorldGamesPlant pWorld)
		: base (pWorld)
	{
	}

	/// <summary>
	/// Each step selects the hardware view, shows the target food and starts a 2 s timer; on expiry
	/// the base rings the bell, calls _handleTimerCompleteGiveInstuction to fade the food, and
	/// enters INITIAL_CHECK.
	/// </summary>
	override protected void _onSetStateGiveInstruction( SCRIPT_STEP pStep )
	{
		switch (pStep)
		{
			case SCRIPT_STEP.STEP_1:
			{
				_world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);

				Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
				// The cutting-board arguments (0, -30, -0.1f, 1f, true) recur in every
				// cutting-board show, and the stove arguments (0, -25, -0.1f, 0.5f, false) recur
				// in every stove show; change them together so the food always appears in the same
				// place.
				food.enterBounceScale(0, -30, -0.1f, 1f, true);

				_timer = _SHOW_DURATION;
				break;
			}
			case SCRIPT_STEP.STEP_2:
			{
				_world.setStateHardware(STATE_HARDWARE.STOVE);

				// heat up pan
				_world.stove.requestPan().enterAppear(0, -65, 1);
				// The pan appears and sizzles and the stove goes to high before the target food is
				// shown on it.
				_world.stove.requestPan().sizzle();
				_world.stove.switchToHigh();

				// enter attached food
				Food food = _getFoodFromFoodState( _world.stove, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
				food.enterBounceScale(0, -25, -0.1f, 0.5f, false);

				_timer = _SHOW_DURATION;
				break;
			}
			case SCRIPT_STEP.STEP_3:
			{
				// cool pan
				_world.stove.switchToOff();
				// The stove is switched off and the pan returned to idle before the view moves
				// back to the cutting board.
				_world.stove.requestPan().idle();

				_world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);

				// prepare plate
				_plate.enterDrop();

				// enter attached food
				Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
				food.enterBounceScale(0, -30, -0.1f, 1f, true);

				_timer = _SHOW_DURATION;
				break;
			}
		}
	}

	/// <summary>
	/// If the target toy is already connected to the step's surface, the food is shown and CORRECT
	/// is set at once; otherwise input is awaited. For example, an apple still tagged on the
	/// cutting board in STEP_1 skips straight to CORRECT and the next step 2 s later.
	/// </summary>
	override protected void _onSetStateInitialCheck( SCRIPT_STEP pStep )
	{
		switch (pStep)
		{
			case SCRIPT_STEP.STEP_1:
			{
				if ( ToyManager.instance.isTagConnected(_plantToyItem, TOY_SENDER.CUTTING_BOARD) )
				{
					Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
					food.enterBounceScale(0, -30, -0.1f, 1f, true);

					// set state correct
					_setScriptState( SCRIPT_STATE.CORRECT );
				}
				else
				{
					// wait for user
					_setScriptState( SCRIPT_STATE.ACCEPT_INPUT );
				}
				break;
			}
			case SCRIPT_STEP.STEP_2:
			{
				if ( ToyManager.instance.isTagConnected(_plantToyItem, TOY_SENDER.STOVE_TOP) )
				{
					Food food = _getFoodFromFoodState( _world.stove, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
					food.enterBounceScale(0, -25, -0.1f, 0.5f, false);

					// set state correct
					_setScriptState( SCRIPT_STATE.CORRECT );
				}
				else
				{
					// wait for user
					_setScriptState( SCRIPT_STATE.ACCEPT_INPUT );
				}
				break;
			}
			case SCRIPT_STEP.STEP_3:
			{
				if ( ToyManager.instance.isTagConnected(_plantToyItem, TOY_SENDER.CUTTING_BOARD) )
				{
					Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
					food.enterBounceScale(0, -30, -0.1f, 1f, true);

					// set state correct
					_setScriptState( SCRIPT_STATE.CORRECT );
				}
				else
				{
					// wait for user
					_setScriptState( SCRIPT_STATE.ACCEPT_INPUT );
				}
				break;
			}
		}
	}

	/// <summary>
	/// Wrong foods are cleared before the hint, so only the target food is shown during GIVE_HINT.
	/// </summary>
	override protected void _onSetStatePreHint( SCRIPT_STEP pStep )
	{
		_cleanUpAfterIncorrectInput(pStep);
	}

	/// <summary>
	/// The shown food stays for the GIVE_HINT duration, 2 s or 5 s, and is faded in POST_HINT.
	/// </summary>
	override protected void _onSetStateGiveHint( SCRIPT_STEP pStep )
	{
		switch (pStep)
		{
			case SCRIPT_STEP.STEP_1:
			{
				Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
				food.enterBounceScale(0, -30, -0.1f, 1f, true);
				break;
			}
			case SCRIPT_STEP.STEP_2:
			{
				Food food = _getFoodFromFoodState( _world.stove, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
				food.enterBounceScale(0, -25, -0.1f, 0.5f, false);
				break;
			}
			case SCRIPT_STEP.STEP_3:
			{
				Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem) );
				food.enterBounceScale(0, -30, -0.1f, 1f, true);
				break;
			}
		}
	}

	override protected void _onSetStatePostHint( SCRIPT_STEP pStep )
	{
		// Fades the hint food from the step's surface; input reopens 0.25 s later.
		switch (_step)
		{
			case SCRIPT_STEP.STEP_1:
			{
				removeAllFoodsFade( _world.cuttingBoard );
				break;
			}
			case SCRIPT_STEP.STEP_2:
			{
				removeAllFoodsFade( _world.stove );
				break;
			}
			case SCRIPT_STEP.STEP_3:
			{
				removeAllFoodsFade( _world.cuttingBoard );
				break;
			}
		}
	}

	/// <summary>
	/// Runs when the instruction timer expires and removes the instruction food before the initial
	/// check.
	/// </summary>
	override protected void _handleTimerCompleteGiveInstuction( SCRIPT_STEP pStep )
	{
		switch (pStep)
		{
			case SCRIPT_STEP.STEP_1:
			{
				removeAllFoodsFade( _world.cuttingBoard );
				break;
			}
			case SCRIPT_STEP.STEP_2:
			{
				removeAllFoodsFade( _world.stove );
				break;
			}
			case SCRIPT_STEP.STEP_3:
			{
				removeAllFoodsFade( _world.cuttingBoard );
				break;
			}
		}
	}

	/// <summary>
	/// Called both after a first mistake and at PRE_HINT; in STEP_2 nothing is removed here.
	/// </summary>
	override protected void _cleanUpAfterIncorrectInput( SCRIPT_STEP pStep )
	{
		switch (pStep)
		{
			case SCRIPT_STEP.STEP_1:
			{
				// NOTE : use air because it's a combo sequence
				removeAllFoodsFling( _world.cuttingBoard );
				break;
			}
			case SCRIPT_STEP.STEP_2:
			{
				break;
			}
			case SCRIPT_STEP.STEP_3:
			{
				// NOTE : use air because it's a combo sequence
				removeAllFoodsFling( _world.cuttingBoard );
				break;
			}
		}
	}

	override protected void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value)
	{
		// Passed straight to the base, which restarts the idle countdown on any sender event.
		base._handleScriptStepSender(toySender, toyEvent, value);
	}

	override protected void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		// Item events are scored only while input is accepted; in every other state they reach
		// only the base handler, which is empty.
		switch (_state)
		{
			case SCRIPT_STATE.ACCEPT_INPUT:
				{
					switch (_step)
					{
						case SCRIPT_STEP.STEP_1:
							{
								_checkStep1Item(toySender, toyItem, toyEvent, value);
							}
							break;
						case SCRIPT_STEP.STEP_2:
							{
								_checkStep2Item(toySender, toyItem, toyEvent, value);
							}
							break;
						case SCRIPT_STEP.STEP_3:
							{
								_checkStep3Item(toySender, toyItem, toyEvent, value);
							}
							break;
					}
				}
				break;
		}

		base._handleScriptStepItem(toySender, toyItem, toyEvent, value);
	}

	/// <summary>
	/// Only ATTACHED events from the cutting board count; other senders and events, and non-food
	/// items such as pot or knife, are ignored. The attached food is shown before scoring, so with
	/// APPLE as the target, attaching CORN shows corn and sets INCORRECT.
	/// </summary>
	private void _checkStep1Item(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch (toySender)
		{
			case TOY_SENDER.CUTTING_BOARD:
				{
					switch (toyEvent)
					{
						case TOY_EVENT.ATTACHED:
							{
								switch (toyItem)
								{
									case TOY_ITEM.TOMATO:
									case TOY_ITEM.APPLE:
									case TOY_ITEM.CARROT:
									case TOY_ITEM.CORN:
									case TOY_ITEM.BROCCOLI:
									case TOY_ITEM.EGG:
									case TOY_ITEM.CHEESE:
									case TOY_ITEM.PIZZA:
									case TOY_ITEM.BURGER:
									case TOY_ITEM.PIE:
										{
											Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(toyItem) );
											food.enterBounceScale(0, -30, -0.1f, 1f, true);

											if (toyItem == _plantToyItem)
											{
												_setScriptState(SCRIPT_STATE.CORRECT);
											}
											else
											{
												_setScriptState(SCRIPT_STATE.INCORRECT);
											}
										}
										break;
								}
							}
							break;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Mirrors step 1 on the stove top, using the stove placement arguments.
	/// </summary>
	private void _checkStep2Item(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch (toySender)
		{
			case TOY_SENDER.STOVE_TOP:
				{
					switch (toyEvent)
					{
						case TOY_EVENT.ATTACHED:
							{
								switch (toyItem)
								{
									case TOY_ITEM.TOMATO:
									case TOY_ITEM.APPLE:
									case TOY_ITEM.CARROT:
									case TOY_ITEM.CORN:
									case TOY_ITEM.BROCCOLI:
									case TOY_ITEM.EGG:
									case TOY_ITEM.CHEESE:
									case TOY_ITEM.PIZZA:
									case TOY_ITEM.BURGER:
									case TOY_ITEM.PIE:
										{
											Food food = _getFoodFromFoodState( _world.stove, ConstantsKitchen.getStateFoodFromToyItem(toyItem) );
											food.enterBounceScale(0, -25, -0.1f, 0.5f, false);

											if (toyItem == _plantToyItem)
											{
												_setScriptState(SCRIPT_STATE.CORRECT);
											}
											else
											{
												_setScriptState(SCRIPT_STATE.INCORRECT);
											}
										}
										break;
								}
							}
							break;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Mirrors step 1 on the cutting board, now with the plate shown.
	/// </summary>
	private void _checkStep3Item(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch (toySender)
		{
			case TOY_SENDER.CUTTING_BOARD:
				{
					switch (toyEvent)
					{
						case TOY_EVENT.ATTACHED:
							{
								switch (toyItem)
								{
									case TOY_ITEM.TOMATO:
									case TOY_ITEM.APPLE:
									case TOY_ITEM.CARROT:
									case TOY_ITEM.CORN:
									case TOY_ITEM.BROCCOLI:
									case TOY_ITEM.EGG:
									case TOY_ITEM.CHEESE:
									case TOY_ITEM.PIZZA:
									case TOY_ITEM.BURGER:
									case TOY_ITEM.PIE:
										{
											Food food = _getFoodFromFoodState( _world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(toyItem) );
											food.enterBounceScale(0, -30, -0.1f, 1f, true);

											if (toyItem == _plantToyItem)
											{
												_setScriptState(SCRIPT_STATE.CORRECT);
											}
											else
											{
												_setScriptState(SCRIPT_STATE.INCORRECT);
											}
										}
										break;
								}
							}
							break;
					}
				}
				break;
		}
	}
}

/*-----------  ScriptGamesPlantPanApple  ------------*/
public class ScriptGamesPlantPanApple : ScriptGamesPlantPan
{
	public ScriptGamesPlantPanApple(WorldGamesPlant pWorld)
		: base (pWorld)
	{
	}

	/// <summary>
	/// Apple is the food shown in every step and the only item scored correct.
	/// </summary>
	override protected TOY_ITEM _plantToyItem
	{
		get
		{
			return( TOY_ITEM.APPLE );
		}
	}

	/// <summary>
	/// Steps 1 and 3, both on the cutting board, use the same animation; the stove step uses
	/// _hint2Dialog.
	/// </summary>
	override protected SPINE_ANIM _hint1Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_151 );
		}
	}

	override protected SPINE_ANIM _hint2Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_164 );
		}
	}

	override protected SPINE_ANIM _hint3Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_151 );
		}
	}
}

/*-----------  ScriptGamesPlantPanBroccoli  ------------*/
public class ScriptGamesPlantPanBroccoli : ScriptGamesPlantPan
{
	public ScriptGamesPlantPanBroccoli(WorldGamesPlant pWorld)
		: base (pWorld)
	{
	}

	/// <summary>
	/// Broccoli is the target food; as with every subclass, the first and third hint animations
	/// match.
	/// </summary>
	override protected TOY_ITEM _plantToyItem
	{
		get
		{
			return( TOY_ITEM.BROCCOLI );
		}
	}

	override protected SPINE_ANIM _hint1Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_155 );
		}
	}

	override protected SPINE_ANIM _hint2Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_168 );
		}
	}

	override protected SPINE_ANIM _hint3Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_155 );
		}
	}
}

/*-----------  ScriptGamesPlantPanCarrot  ------------*/
public class ScriptGamesPlantPanCarrot : ScriptGamesPlantPan
{
	public ScriptGamesPlantPanCarrot(WorldGamesPlant pWorld)
		: base (pWorld)
	{
	}

	/// <summary>
	/// Carrot is the target food for all three steps.
	/// </summary>
	override protected TOY_ITEM _plantToyItem
	{
		get
		{
			return( TOY_ITEM.CARROT );
		}
	}

	override protected SPINE_ANIM _hint1Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_154 );
		}
	}

	override protected SPINE_ANIM _hint2Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_167 );
		}
	}

	override protected SPINE_ANIM _hint3Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_154 );
		}
	}
}

/*-----------  ScriptGamesPlantPanCorn  ------------*/
public class ScriptGamesPlantPanCorn : ScriptGamesPlantPan
{
	public ScriptGamesPlantPanCorn(WorldGamesPlant pWorld)
		: base (pWorld)
	{
	}

	/// <summary>
	/// Corn is the target food for all three steps.
	/// </summary>
	override protected TOY_ITEM _plantToyItem
	{
		get
		{
			return( TOY_ITEM.CORN );
		}
	}

	override protected SPINE_ANIM _hint1Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_152 );
		}
	}

	override protected SPINE_ANIM _hint2Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_165 );
		}
	}

	override protected SPINE_ANIM _hint3Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_152 );
		}
	}
}

/*-----------  ScriptGamesPlantPanTomato  ------------*/
public class ScriptGamesPlantPanTomato : ScriptGamesPlantPan
{
	public ScriptGamesPlantPanTomato(WorldGamesPlant pWorld)
		: base (pWorld)
	{
	}

	/// <summary>
	/// Tomato is the target food for all three steps.
	/// </summary>
	override protected TOY_ITEM _plantToyItem
	{
		get
		{
			return( TOY_ITEM.TOMATO );
		}
	}

	override protected SPINE_ANIM _hint1Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_156 );
		}
	}

	override protected SPINE_ANIM _hint2Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_169 );
		}
	}

	override protected SPINE_ANIM _hint3Dialog
	{
		get
		{
			return( SPINE_ANIM.CarrotGameplayCharacter_VO_156 );
		}
	}
}
