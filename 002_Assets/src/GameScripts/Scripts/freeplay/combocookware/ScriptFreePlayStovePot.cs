/// <summary>
/// Runs the free-play step for a pot on the stove. The overrides name the stove, its top as sender
/// and the pot as cookware. The step handler reacts to toy events and passes every event it does
/// not consume to the base class. Lifting the pot off, or putting a pan on the stove, can queue
/// another free-play script and complete this one. Cutting-board events go to _checkPrimedAndFire
/// or _fireBranchScript. On start, an empty stove replays its primed food as an attach event
/// through the same handler.
/// </summary>
public class ScriptFreePlayStovePot : ScriptFreePlayComboCookwareBase
{
	public ScriptFreePlayStovePot(WorldMode pWorld) : base(pWorld)
	{
	}

	protected override STATE_HARDWARE _stateHardware
	{
		get { return STATE_HARDWARE.STOVE; }
	}
	protected override TOY_SENDER _senderHardware
	{
		get { return TOY_SENDER.STOVE_TOP; }
	}

	protected override STATE_COOKWARE _stateCookware
	{
		get { return STATE_COOKWARE.POT; }
	}
	protected override TOY_ITEM _itemCookware
	{
		get { return TOY_ITEM.POT; }
	}

	protected override SOUND _voEnterLine
	{
		get { return SOUND.VO_180; }
	}
	protected override bool _repeatVoFoodLine
	{
		get { return true; }
	}
	protected override bool _voFoodLineCarrotEnters
	{
		get { return true; }
	}

	/// <summary>
	/// Food lines are offered only while the stove is on. Each read picks one of five character
	/// animations at random, so two reads can differ. With the stove off, NONE is returned.
	/// </summary>
	protected override SPINE_ANIM _voFoodLine
	{
		get
		{
			if (ToyManager.instance.isStoveOn)
			{
				return SoltaRa.instance.random.getRandomObject<SPINE_ANIM>(
				SPINE_ANIM.CarrotGameplayCharacter_VO_080,
				SPINE_ANIM.CarrotGameplayCharacter_VO_044,
				SPINE_ANIM.CarrotGameplayCharacter_VO_088,
				SPINE_ANIM.CarrotGameplayCharacter_VO_089,
				SPINE_ANIM.CarrotGameplayCharacter_VO_090
				);
			}
			else
				return SPINE_ANIM.NONE;
		}
	}

	protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch (toySender)
		{
			case TOY_SENDER.STOVE_TOP:
				switch (toyEvent)
				{
					case TOY_EVENT.DETACHED:
						switch (toyItem)
						{
							case TOY_ITEM.POT:
								switch (_world.stove.currentState.stateCookware)
								{
									case STATE_COOKWARE.NONE:
										// When the stove reports no cookware, only the listed food
										// states, NONE included, restart branching free play. Any
										// other food value leaves this script running.
										switch (_world.stove.currentState.stateFood)
										{
											case STATE_FOOD.NONE:
											case STATE_FOOD.TOMATO:
											case STATE_FOOD.APPLE:
											case STATE_FOOD.PIE:
											case STATE_FOOD.BURGER:
											case STATE_FOOD.EGG:
											case STATE_FOOD.BROCCOLI:
											case STATE_FOOD.CARROT:
											case STATE_FOOD.CORN:
											case STATE_FOOD.CHEESE:
											case STATE_FOOD.PIZZA:
												_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_BRANCHING_START);
												_setScriptComplete();
												break;
										}
										break;

									case STATE_COOKWARE.POT:
										// Already got these states
										break;

									// If the stove reports a pan, control switches to the
									// stove-pan script.
									case STATE_COOKWARE.PAN:
										_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_PAN);
										_setScriptComplete();
										break;
								}

								break;
						}
						break;

					case TOY_EVENT.ATTACHED:
						switch (toyItem)
						{
							// Putting a pan on the stove hands over to the stove-pan script at
							// once. Food items fall through to the base handler.
							case TOY_ITEM.PAN:
								_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_PAN);
								_setScriptComplete();
								break;
							case TOY_ITEM.POT:
								// do nothing
								break;
						}
						break;
				}
				break;

			case TOY_SENDER.CUTTING_BOARD:
				switch (toyEvent)
				{
					case TOY_EVENT.ATTACHED:
						switch (_world.cuttingBoard.currentState.stateCookware)
						{
							case STATE_COOKWARE.NONE:
								// Food items use return, so they skip the base handler below. Pot
								// and pan use break, so they still reach it.
								switch (toyItem)
								{
									case TOY_ITEM.CORN:
										_checkPrimedAndFire(toySender, STATE_FOOD.CORN, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CORN);
										return;
									case TOY_ITEM.BURGER:
										_checkPrimedAndFire(toySender, STATE_FOOD.BURGER, SCRIPT.SCRIPT_FREE_PLAY_INTRO_HAMBURGER);
										return;
									case TOY_ITEM.TOMATO:
										_checkPrimedAndFire(toySender, STATE_FOOD.TOMATO, SCRIPT.SCRIPT_FREE_PLAY_INTRO_TOMATO);
										return;
									case TOY_ITEM.CHEESE:
										_checkPrimedAndFire(toySender, STATE_FOOD.CHEESE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CHEESE);
										return;
									case TOY_ITEM.EGG:
										_checkPrimedAndFire(toySender, STATE_FOOD.EGG, SCRIPT.SCRIPT_FREE_PLAY_INTRO_EGG);
										return;
									case TOY_ITEM.PIZZA:
										_checkPrimedAndFire(toySender, STATE_FOOD.PIZZA, SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIZZA);
										return;
									case TOY_ITEM.PIE:
										_checkPrimedAndFire(toySender, STATE_FOOD.PIE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIE);
										return;
									case TOY_ITEM.APPLE:
										_checkPrimedAndFire(toySender, STATE_FOOD.APPLE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_APPLE);
										return;
									case TOY_ITEM.CARROT:
										_checkPrimedAndFire(toySender, STATE_FOOD.CARROT, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CARROT);
										return;
									case TOY_ITEM.BROCCOLI:
										_checkPrimedAndFire(toySender, STATE_FOOD.BROCCOLI, SCRIPT.SCRIPT_FREE_PLAY_INTRO_BROCCOLI);
										return;
									case TOY_ITEM.POT:
										_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_POT);
										break;
									case TOY_ITEM.PAN:
										_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PAN);
										break;
								}
								break;

							// Once the board holds cookware, any attached item fires that
							// cookware's branch script, whichever item it was.
							case STATE_COOKWARE.PAN:
								_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PAN);
								break;

							case STATE_COOKWARE.POT:
								_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_POT);
								break;
						}
						break;
				}
				break;
		}

		// Reached by every event except the cutting-board food cases, including events that
		// already called _setScriptComplete.
		base._handleScriptStepItem(toySender, toyItem, toyEvent, value);
	}

	protected override void _checkInitialStates()
	{
		// _senderHardware is fixed to STOVE_TOP here, so only the stove branch can run. If the
		// stove holds no cookware, the primed food is turned into a toy item and replayed as an
		// ATTACHED event. Any item other than PAN or POT matches nothing under ATTACHED and goes
		// straight to the base handler.
		switch (_senderHardware)
		{
			case TOY_SENDER.STOVE_TOP:
				if(_world.stove.currentState.stateCookware == STATE_COOKWARE.NONE)
				{
					_handleScriptStepItem(TOY_SENDER.STOVE_TOP, ConstantsKitchen.getToyItemFromStateFood(_world.stove.primedState.stateFood), TOY_EVENT.ATTACHED, 0f);
				}
				break;
		}
	}
}
