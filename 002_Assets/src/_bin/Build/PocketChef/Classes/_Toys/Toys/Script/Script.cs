/*
 * Drives the kitchen scene from toy hardware events and serves as the base for scripted sequences.
 * Construction registers handlers on the global dispatcher, sets the running state to HANDLE and
 * calls the _checkInitialStates hook. On each update, a HANDLE script runs the subclass frame
 * logic and then takes one ScriptStepData from the world's shared scriptStepQueue. A QUEUE script
 * runs only the frame logic and leaves the steps waiting, and a COMPLETE script does nothing. For
 * an item step, the hardware's current state is updated first, then attach or detach animations
 * run by comparing it with the previous state, and only then is the previous state brought up to
 * date. Subclasses override the empty hooks and call _fireBranchScript to hand control to another
 * script.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script.
/// </summary>
public class Script 
{
	/// <summary>
	/// The world whose cutting board, stove and faucet this script animates, and whose step queue
	/// it consumes; dispose sets it to null.
	/// </summary>
	protected WorldMode _world;
	
	/// <summary>
	/// Gate read by update: HANDLE consumes queued steps, QUEUE holds them, and COMPLETE is
	/// terminal because _setRunningState refuses to leave it.
	/// </summary>
	protected _RUNNING_STATE _runningState;

	///////////////////////////////////////////////////////////////////////////
	// PUBLIC
	///////////////////////////////////////////////////////////////////////////
	
	// constructor
	public Script(WorldMode pWorld)
	{
		// Assigned before the listener and hook calls below, so code reached from them can already
		// use the world.
		this._world = pWorld;
		
		// Virtual calls from a base constructor run any override before the derived constructor
		// body has executed.
		this._addEventListeners();
		
		// Ensures queued steps are consumed from the first update; the COMPLETE guard cannot block
		// this on a fresh instance.
		this._setRunningState(_RUNNING_STATE.HANDLE);
		// Called last, after listeners and state exist; an override may complete or branch at
		// once, and that COMPLETE then sticks.
		this._checkInitialStates();
	}

	/// <summary>
	/// Drops the world reference and unregisters the same handlers added in _addEventListeners, so
	/// events dispatched afterwards no longer reach this instance through them.
	/// </summary>
	public virtual void dispose()
	{
		this._world = null;
		
		this._removeEventListeners();
	}

	/// <summary>
	/// Subscribes eight handlers on the global dispatcher. The list must stay mirrored in
	/// _removeEventListeners, or a handler would keep reacting after dispose.
	/// </summary>
	protected virtual void _addEventListeners()
	{
		SoltaRa.instance.dispatcher.addEventListener(EVENT.ITEM_ACTION, _onEventItemAction);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ITEM_ACTION, _onEventRequestItemAction);

		SoltaRa.instance.dispatcher.addEventListener(EVENT.ITEM_ENTER_COMPLETE, _onEventItemEnterComplete);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.ITEM_LEAVE_COMPLETE, _onEventItemLeaveComplete);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.SENDER_ENTER_COMPLETE, _onEventSenderEnterComplete);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.SENDER_LEAVE_COMPLETE, _onEventSenderLeaveComplete);

		SoltaRa.instance.dispatcher.addEventListener(EVENT.ITEM_ACTION_COMPLETE, _onEventItemActionComplete);

		SoltaRa.instance.dispatcher.addEventListener(EVENT.ANIMATION_COMPLETE, _onEventAnimationComplete);
	}

	/// <summary>
	/// Removes the same eight event and handler pairs, each matching one registered in
	/// _addEventListeners.
	/// </summary>
	protected virtual void _removeEventListeners()
	{
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.ITEM_ACTION, _onEventItemAction);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ITEM_ACTION, _onEventRequestItemAction);

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.ITEM_ENTER_COMPLETE, _onEventItemEnterComplete);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.ITEM_LEAVE_COMPLETE, _onEventItemLeaveComplete);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.SENDER_ENTER_COMPLETE, _onEventSenderEnterComplete);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.SENDER_LEAVE_COMPLETE, _onEventSenderLeaveComplete);

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.ITEM_ACTION_COMPLETE, _onEventItemActionComplete);

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.ANIMATION_COMPLETE, _onEventAnimationComplete);
	}

	/// <summary>
	/// Public entry that goes through the virtual _setScriptComplete, so subclass completion
	/// overrides also run for external callers.
	/// </summary>
	public void setScriptComplete()
	{
		this._setScriptComplete();
	}

	public bool isComplete
	{
		// Once true it stays true, since _setRunningState ignores every change after COMPLETE.
		get{return this._runningState == _RUNNING_STATE.COMPLETE;}
	}

	/// <summary>
	/// Example: in HANDLE with queue [A, B], step A is processed this frame and B on the next, one
	/// step per frame. In QUEUE both wait until HANDLE is restored.
	/// </summary>
	public void update(float dt)
	{
		switch( this._runningState)
		{
			case _RUNNING_STATE.HANDLE:
	
				this._update(dt);

				// The case was chosen before _update ran, so a step is still consumed this frame
				// even if _update switched to QUEUE or COMPLETE.
				this._checkStepQueue();

				break;

			case _RUNNING_STATE.QUEUE:

				// Only per-frame logic runs; the world's step queue is left intact until HANDLE
				// resumes.
				this._update(dt);

				break;

			case _RUNNING_STATE.COMPLETE:

				// Terminal state: nothing runs, so a completed script stays inert until disposed.
				break;
		}
	}

	/// <summary>
	/// Per-frame hook for subclasses, empty here; dt is passed through unchanged from update.
	/// </summary>
	protected virtual void _update(float dt)
	{
	}


	///////////////////////////////////////////////////////////////////////////
	// PRIVATE
	///////////////////////////////////////////////////////////////////////////

	private void _setRunningState( _RUNNING_STATE state)
	{
		// Makes COMPLETE one-way. Later requests to queue or handle, for example from a listener
		// firing after completion, leave the state at COMPLETE.
		if( this._runningState == _RUNNING_STATE.COMPLETE)
			return;
			
		this._runningState = state;
	}

	/// <summary>
	/// Pauses step consumption while _update keeps running; _setScriptHandleEvents resumes it.
	/// </summary>
	protected void _setScriptQueueEvents()
	{
		this._setRunningState(_RUNNING_STATE.QUEUE);
	}

	protected void _setScriptHandleEvents()
	{
		this._setRunningState(_RUNNING_STATE.HANDLE);
	}
	
	/// <summary>
	/// Virtual so subclasses can add completion work; an override that skips this base call leaves
	/// the running state unchanged.
	/// </summary>
	protected virtual void _setScriptComplete()
	{
		this._setRunningState(_RUNNING_STATE.COMPLETE);
	}
	
	/// <summary>
	/// Takes at most one step per call from the front of the world's queue, in first-in, first-out
	/// order. The step is removed before it is handled, so it is consumed even if its handler
	/// branches or completes the script.
	/// </summary>
	private void _checkStepQueue()
	{
		// Empty queue: nothing to process this frame.
		if( this._world.scriptStepQueue.Count < 1)
			return;
	
		ScriptStepData data = this._world.scriptStepQueue[0];
		this._world.scriptStepQueue.RemoveAt(0);

		// A step whose type is neither SENDER nor ITEM is removed and dropped without handling.
		switch( data.type)
		{
			case SCRIPT_STEP_TYPE.SENDER:

				this._handleScriptStepSender(data.sender, data.toyEvent, data.value);

				break;

			case SCRIPT_STEP_TYPE.ITEM:

				// The current state is updated first, so the attach and detach handlers see the
				// new current state against the old previous state; previous is synced afterwards.
				// Example: the stove holds a POT and a pan is attached. Current cookware becomes
				// PAN while previous is still POT, so the pot lifts out before the pan drops in.
				this._setCurrentStatesFromItemEvent(data.sender, data.item, data.toyEvent, data.value);

				this._handleScriptStepItem(data.sender, data.item, data.toyEvent, data.value);

				this._setPreviousStatesFromItemEvent(data.sender, data.item, data.toyEvent, data.value);

				break;
		}
	}
	
	/// <summary>
	/// Hardware steps not tied to an item. OFF for the faucet and STOVE_HEAT_OFF act directly, and
	/// DETACHED is ignored. Every other event first switches the world's hardware view by sender
	/// and then does sender-specific work.
	/// </summary>
	protected virtual void _handleScriptStepSender(TOY_SENDER pSender, TOY_EVENT pEvent, float pValue)
	{
			switch( pEvent)
			{
				// A DETACHED event on a sender step does nothing at all, not even switch the
				// hardware view.
				case TOY_EVENT.DETACHED:

					break;

				// OFF acts only for the faucet; OFF from any other sender does nothing and, unlike
				// the default branch, leaves the hardware view unchanged.
				case TOY_EVENT.OFF:

					switch( pSender)
					{
						case TOY_SENDER.FAUCET:	
						
							// Analytics is logged only while the cloud transition state equals the
							// free-play value; the faucet turns off in either case.
							if (SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE) == (int)Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY) 
							{
								// Analytics tracking event
								Analytics.IAnalytics analytics = ConstantsApp.requestAnalytics();
								string cEvent = "Free Play";			
								Dictionary <string, string> cEventParameters = new Dictionary<string, string> ();			
								cEventParameters.Add ("Faucet", "OFF");
								analytics.LogEvent (cEvent, cEventParameters);
							}	

							_world.faucet.turnOff();
						
						break;
					}

					break;

				// Handled whatever the sender: the stove switches off, and both pot and pan are
				// told to idle, whichever cookware is actually present.
				case TOY_EVENT.STOVE_HEAT_OFF:

					_world.stove.switchToOff();
					_world.stove.requestPot().idle(PotCookware.POT_SKIN.WATER);
					_world.stove.requestPan().idle();

					if (SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE) == (int)Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY) 
					{
						// Analytics tracking event
						Analytics.IAnalytics analytics = ConstantsApp.requestAnalytics();
						string cEvent = "Free Play";			
						Dictionary <string, string> cEventParameters = new Dictionary<string, string> ();			
						cEventParameters.Add ("Stove Heat", "OFF");
						analytics.LogEvent (cEvent, cEventParameters);
					}	

						
					break;

				// Covers ON, OPEN, CLOSED, the heat levels and any other event. Each known sender
				// sets the hardware view first, then an inner switch on the event does the
				// sender-specific work.
				default:

					switch( pSender)
					{
						case TOY_SENDER.CUTTING_BOARD:

							_world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);

							break;

						// Faucet events other than ON only switch the view; OFF never reaches here
						// because it is matched earlier.
						case TOY_SENDER.FAUCET:	

							_world.setStateHardware(STATE_HARDWARE.FAUCET);

							switch( pEvent)
							{
								case TOY_EVENT.ON:

									if (SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE) == (int)Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY) 
									{
										// Analytics tracking event
										Analytics.IAnalytics analytics = ConstantsApp.requestAnalytics();
										string cEvent = "Free Play";			
										Dictionary <string, string> cEventParameters = new Dictionary<string, string> ();			
										cEventParameters.Add ("Faucet", "ON");
										analytics.LogEvent (cEvent, cEventParameters);
									}

									_world.faucet.turnOn();
								
									break;
							}
							break;

						case TOY_SENDER.OVEN_DOOR:	

							_world.setStateHardware(STATE_HARDWARE.KITCHEN);
							// Outside free play, oven door events only switch to the kitchen view.
							// In free play, OPEN or CLOSED fires a branch script, which queues it
							// on the world and completes this one.
							if (SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE) == (int)Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY) 
							{
								switch( pEvent) 
								{
									case TOY_EVENT.OPEN:
										this._fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_OVEN_OPEN);
										break;
									case TOY_EVENT.CLOSED:	
										this._fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_OVEN_CLOSE);
										break;
								}
							}
							
							break;

						case TOY_SENDER.STOVE_TOP:	

							_world.setStateHardware(STATE_HARDWARE.STOVE);

							break;

						case TOY_SENDER.STOVE_SWITCH:	

							_world.setStateHardware(STATE_HARDWARE.STOVE);

							switch( pEvent)
							{
								// Medium heat puts the stove into its low mode. The cookware on
								// the stove chooses the animation: a pan heats up, a pot simmers
								// water, and with no cookware only the stove switch changes.
								case TOY_EVENT.STOVE_HEAT_MED:
									
									_world.stove.switchToLow();
									
									switch(_world.stove.currentState.stateCookware) 
									{
										case STATE_COOKWARE.PAN:
											_world.stove.requestPan().heatUp();
											break;
										case STATE_COOKWARE.POT:
											_world.stove.requestPot().simmer(PotCookware.POT_SKIN.WATER);
											break;
									}

									if (SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE) == (int)Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY) 
									{
										// Analytics tracking event
										Analytics.IAnalytics analytics = ConstantsApp.requestAnalytics();
										string cEvent = "Free Play";			
										Dictionary <string, string> cEventParameters = new Dictionary<string, string> ();			
										cEventParameters.Add ("Stove Heat", "MEDIUM");
										analytics.LogEvent (cEvent, cEventParameters);
									}
										
									break;

								// Same dispatch as medium heat except that the pot boils; the pan
								// animation is identical for both levels.
								case TOY_EVENT.STOVE_HEAT_HIGH:
									
									_world.stove.switchToHigh();
									
									switch(_world.stove.currentState.stateCookware) 
									{
										case STATE_COOKWARE.PAN:
											_world.stove.requestPan().heatUp();
											break;
										case STATE_COOKWARE.POT:
											_world.stove.requestPot().boil(PotCookware.POT_SKIN.WATER);
											break;
									}
									
									if (SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE) == (int)Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY) 
									{
										// Analytics tracking event
										Analytics.IAnalytics analytics = ConstantsApp.requestAnalytics();
										string cEvent = "Free Play";			
										Dictionary <string, string> cEventParameters = new Dictionary<string, string> ();			
										cEventParameters.Add ("Stove Heat", "HIGH");
										analytics.LogEvent (cEvent, cEventParameters);
									}

									break;
							}

							break;
					}

					break;
			}
	}

	/// <summary>
	/// Plays the enter animation for an item just attached, reading the already-updated current
	/// state, or the previous state for cookware. A food joins the pan arrangement in a pan and
	/// splashes into a pot. Otherwise every food already on the hardware flings off and the new one
	/// bounces in at its own offset. Example: PIE on bare hardware flings the old foods and enters
	/// at (-20, -55).
	/// </summary>
	private void _checkHardwareItemAttached(ISubStateElement hardware, TOY_ITEM toyItem)
	{
		// remove all other foods and utensils
		switch(toyItem)
		{
			case TOY_ITEM.APPLE:
				
				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestApple().enterSplash( 0.0f, 50.0f);
						break;
					default:
						// These offsets match the ones _replaceWithFood uses, so a food that is
						// shown again later lands where it first entered.
						this.removeAllFoodsFling(hardware); hardware.requestApple().enterBounceScale( 0.0f, -25.0f, -0.10f, 1.0f);
						break;
				}
		
				break;

			case TOY_ITEM.BROCCOLI:

				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestBroccoli().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestBroccoli().enterBounceScale( 0.0f, 0.0f, -0.10f, 1.0f);
						break;
				}
				
				break;

			case TOY_ITEM.BURGER:
				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestBurger().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestBurger().enterBounceScale( 0.0f, 0.0f, -0.10f, 1.0f);
						break;
				}
				break;

			case TOY_ITEM.CARROT:
				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestCarrot().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestCarrot().enterBounceScale( 0.0f, 0.0f, -0.10f, 1.0f);
						break;
				}
				

				break;

			case TOY_ITEM.CHEESE:
				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestCheese().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestCheese().enterBounceScale( 0.0f, -30.0f, -0.10f, 1.0f);
						break;
				}
		
				break;

			case TOY_ITEM.CORN:	
				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestCorn().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestCorn().enterBounceScale( 0.0f, 0.0f, -0.10f, 1.0f);
						break;
				}
		
				break;

			case TOY_ITEM.EGG:

				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestEgg().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestEgg().enterBounceScale( 0.0f, 0.0f, -0.10f, 1.0f);
						break;
				}

				break;

			case TOY_ITEM.PIE:

				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestPie().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestPie().enterBounceScale( -20.0f, -55.0f, -0.10f, 1.0f);
						break;
				}

				break;

			case TOY_ITEM.PIZZA:

				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestPizza().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestPizza().enterBounceScale( -20.0f, -20.0f, -0.10f, 1.0f);
						break;
				}

				break;

			case TOY_ITEM.TOMATO:
				
				switch(hardware.currentState.stateCookware) 
				{
					case STATE_COOKWARE.PAN:
						this._addFoodToPan(hardware, toyItem);
						break;
					case STATE_COOKWARE.POT:
						hardware.requestTomato().enterSplash( 0.0f, 50.0f);
						break;
					default:
						this.removeAllFoodsFling(hardware); hardware.requestTomato().enterBounceScale( 0.0f, -25.0f, -0.10f, 1.0f);
						break;
				}
				

				break;

			// COOKWARE

			case TOY_ITEM.PAN:

				// The previous state still holds the cookware from before this attach. Bare
				// hardware has its loose foods flung; a pot already there is lifted out; a
				// previous PAN matches neither case.
				switch(hardware.previousState.stateCookware)
				{
					case STATE_COOKWARE.NONE: this.removeAllFoodsFling(hardware); break;
						
					case STATE_COOKWARE.POT: hardware.requestPot().leaveLift(); break;
				}
		

				hardware.requestPan().enterDrop(0.0f, -90.0f, -0.10f, 1.0f);
				// Foods already recorded in current state are laid onto the new pan in up to three
				// slots.
				this._initializeFoodOnPan(hardware);
				break;

			case TOY_ITEM.POT:

				switch(hardware.previousState.stateCookware)
				{
					case STATE_COOKWARE.NONE: this.removeAllFoodsFling(hardware); break;
						
					// Foods in the pan leave together with the pan, using the lift without shadow,
					// before the pot drops in.
					case STATE_COOKWARE.PAN: this.removeAllFoodsLiftWithoutShadow(hardware); hardware.requestPan().leaveLift(); break;
				}
		
				hardware.requestPot().enterDrop(0.0f, -90.0f, -0.10f, 1.0f);

				break;

			// UTENSIL
			
			case TOY_ITEM.KNIFE:

				// Both utensils leave first, including the one being attached, which then
				// re-enters at its fixed position.
				this.removeAllUtensils(hardware);
				hardware.requestKnife().enter( -80.0f, -80.0f, 40.0f);

				break;

			case TOY_ITEM.SPATULA:

				this.removeAllUtensils(hardware);
				hardware.requestSpatula().enter( 300.0f, -140.0f, -55.0f);

				break;

		}
	}

	/// <summary>
	/// Plays leave animations for a detached item by comparing the updated current state with the
	/// previous state. For cookware and utensils nothing happens unless that slot actually changed.
	/// When it did change, whatever the state still holds takes its place. A food shrinks out of a
	/// pot or flings off, and the remaining pan foods are re-laid or the food still in state is
	/// shown again.
	/// </summary>
	private void _checkHardwareItemDetached(ISubStateElement hardware, TOY_ITEM toyItem)
	{
		switch(toyItem)
		{
			// COOKWARE

			case TOY_ITEM.POT:


				// If the cookware slot did not change, the pot stays visible and nothing animates.
				if(hardware.previousState.stateCookware != hardware.currentState.stateCookware)
				{
					hardware.requestPot().leaveLift();

					switch(hardware.currentState.stateCookware)
					{
						// A pan revealed under the pot gets its recorded foods laid out; with no
						// cookware left, the food recorded in state is shown again.
						case STATE_COOKWARE.PAN: hardware.requestPan().enterDrop(0.0f, -90.0f, -0.10f, 1.0f); this._initializeFoodOnPan(hardware); break;
						case STATE_COOKWARE.NONE: this._replaceWithFood(hardware); break;
					}
				}

				break;

			case TOY_ITEM.PAN:					

				if(hardware.previousState.stateCookware != hardware.currentState.stateCookware)
				{
					// Pan foods leave with the pan, whatever cookware remains afterwards.
					this.removeAllFoodsLiftWithoutShadow(hardware);
					hardware.requestPan().leaveLift();

					switch(hardware.currentState.stateCookware)
					{
						case STATE_COOKWARE.POT: hardware.requestPot().enterDrop(0.0f, -90.0f, -0.10f, 1.0f); break;
						case STATE_COOKWARE.NONE: this._replaceWithFood(hardware); break;
					}
				}
				break;

			case TOY_ITEM.SPATULA:

				if(hardware.previousState.stateUtensil != hardware.currentState.stateUtensil)
				{
					hardware.requestSpatula().leave();

					switch(hardware.currentState.stateUtensil)
					{
						case STATE_UTENSIL.KNIFE: hardware.requestKnife().enter( -80.0f, -80.0f, 40.0f); break;
					}
				}

				break;

			case TOY_ITEM.KNIFE:

				if(hardware.previousState.stateUtensil != hardware.currentState.stateUtensil)
				{
					hardware.requestKnife().leave();

					switch(hardware.currentState.stateUtensil)
					{
						case STATE_UTENSIL.SPATULA: hardware.requestSpatula().enter( 300.0f, -140.0f, -55.0f); break;
					}
				}

				break;

			case TOY_ITEM.APPLE:
			
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestApple().leaveScaleDown(); break;
					// Leaving a pan, the remaining foods shift into their slots through
					// _removeFoodFromPan.
					case STATE_COOKWARE.PAN:	hardware.requestApple().leaveFling(); this._removeFoodFromPan(hardware); break;
					// With no cookware, the food flings off and _replaceWithFood shows whatever
					// food the state now reports, except on the stove.
					default:	hardware.requestApple().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.BROCCOLI:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestBroccoli().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestBroccoli().leaveFling();  this._removeFoodFromPan(hardware); break;
					default:	hardware.requestBroccoli().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.BURGER:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestBurger().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestBurger().leaveFling(); this._removeFoodFromPan(hardware); break;
					default:	hardware.requestBurger().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.CARROT:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestCarrot().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestCarrot().leaveFling(); this._removeFoodFromPan(hardware); break;
					default:	hardware.requestCarrot().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.CHEESE:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestCheese().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestCheese().leaveFling();  this._removeFoodFromPan(hardware); break;
					default:	hardware.requestCheese().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.CORN:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestCorn().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestCorn().leaveFling(); this._removeFoodFromPan(hardware); break;
					default:	hardware.requestCorn().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.EGG:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestEgg().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestEgg().leaveFling();  this._removeFoodFromPan(hardware); break;
					default:	hardware.requestEgg().leaveFling();this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.PIE:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestPie().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestPie().leaveFling(); this._removeFoodFromPan(hardware); break;
					default:	hardware.requestPie().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;
			
			case TOY_ITEM.PIZZA:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestPizza().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestPizza().leaveFling(); this._removeFoodFromPan(hardware); break;
					default:	hardware.requestPizza().leaveFling(); this._replaceWithFood(hardware); break;
				}

				break;

			case TOY_ITEM.TOMATO:
				switch(hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.POT:	hardware.requestTomato().leaveScaleDown(); break;
					case STATE_COOKWARE.PAN:	hardware.requestTomato().leaveFling(); this._removeFoodFromPan(hardware); break;
					default:	hardware.requestTomato().leaveFling(); this._replaceWithFood(hardware); break;
				}
		
				break;
		}
	}

	/// <summary>
	/// Applies an item event to the primed state of the cutting board or stove, leaving current and
	/// previous untouched; other senders are ignored. _checkPrimedAndFire later reads the primed
	/// food.
	/// </summary>
	public virtual void setPrimedStatesFromItemEvent(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch(toySender)
		{
			case TOY_SENDER.CUTTING_BOARD:

				this._setStatesFromItemEvent(_world.cuttingBoard.primedState, toyItem, toyEvent, value);

				break;

			case TOY_SENDER.STOVE_TOP:

				this._setStatesFromItemEvent(_world.stove.primedState, toyItem, toyEvent, value);

				break;
		}
	}

	/// <summary>
	/// Same mapping onto the current state; _checkStepQueue calls it before the attach and detach
	/// handlers.
	/// </summary>
	protected virtual void _setCurrentStatesFromItemEvent(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch(toySender)
		{
			case TOY_SENDER.CUTTING_BOARD:

				this._setStatesFromItemEvent(_world.cuttingBoard.currentState, toyItem, toyEvent, value);

				break;

			case TOY_SENDER.STOVE_TOP:

				this._setStatesFromItemEvent(_world.stove.currentState, toyItem, toyEvent, value);

				break;
		}
	}

	/// <summary>
	/// Called after the handlers, so the previous state catches up to current and is ready for the
	/// next step.
	/// </summary>
	protected virtual void _setPreviousStatesFromItemEvent(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch(toySender)
		{
			case TOY_SENDER.CUTTING_BOARD:

				this._setStatesFromItemEvent(_world.cuttingBoard.previousState, toyItem, toyEvent, value);

				break;

			case TOY_SENDER.STOVE_TOP:

				this._setStatesFromItemEvent(_world.stove.previousState, toyItem, toyEvent, value);

				break;
		}
	}

	/// <summary>
	/// ATTACHED sets, and DETACHED leaves, the food, utensil or cookware slot that matches the
	/// item. Other events and unlisted items leave the state as is, and value is not read.
	/// </summary>
	protected virtual void _setStatesFromItemEvent(HardwareStateInformation stateInformation, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{	
		switch(toyEvent)
		{
			// ADD
		
			case TOY_EVENT.ATTACHED:

				switch(toyItem)
				{
					// FOOD

					case TOY_ITEM.APPLE: stateInformation.setStateFood(STATE_FOOD.APPLE); break;

					case TOY_ITEM.BROCCOLI: stateInformation.setStateFood(STATE_FOOD.BROCCOLI); break;

					case TOY_ITEM.BURGER: stateInformation.setStateFood(STATE_FOOD.BURGER); break;

					case TOY_ITEM.CARROT: stateInformation.setStateFood(STATE_FOOD.CARROT); break;

					case TOY_ITEM.CHEESE: stateInformation.setStateFood(STATE_FOOD.CHEESE); break;

					case TOY_ITEM.CORN: stateInformation.setStateFood(STATE_FOOD.CORN); break;

					case TOY_ITEM.EGG: stateInformation.setStateFood(STATE_FOOD.EGG); break;

					case TOY_ITEM.PIE: stateInformation.setStateFood(STATE_FOOD.PIE); break;

					case TOY_ITEM.PIZZA: stateInformation.setStateFood(STATE_FOOD.PIZZA); break;

					case TOY_ITEM.TOMATO: stateInformation.setStateFood(STATE_FOOD.TOMATO); break;

					// UTENSILE

					case TOY_ITEM.SPATULA: stateInformation.setStateUtensil(STATE_UTENSIL.SPATULA); break;

					case TOY_ITEM.KNIFE: stateInformation.setStateUtensil(STATE_UTENSIL.KNIFE); break;

					// COOKWARE

					case TOY_ITEM.POT: stateInformation.setStateCookware(STATE_COOKWARE.POT); break;

					case TOY_ITEM.PAN: stateInformation.setStateCookware(STATE_COOKWARE.PAN); break;
				}

				break;

				// REMOVE

			case TOY_EVENT.DETACHED:

				switch(toyItem)
				{
					// FOOD

					case TOY_ITEM.APPLE: stateInformation.leaveStateFood(STATE_FOOD.APPLE); break;

					case TOY_ITEM.BROCCOLI: stateInformation.leaveStateFood(STATE_FOOD.BROCCOLI); break;

					case TOY_ITEM.BURGER: stateInformation.leaveStateFood(STATE_FOOD.BURGER); break;

					case TOY_ITEM.CARROT: stateInformation.leaveStateFood(STATE_FOOD.CARROT); break;

					case TOY_ITEM.CHEESE: stateInformation.leaveStateFood(STATE_FOOD.CHEESE); break;

					case TOY_ITEM.CORN: stateInformation.leaveStateFood(STATE_FOOD.CORN); break;

					case TOY_ITEM.EGG: stateInformation.leaveStateFood(STATE_FOOD.EGG); break;

					case TOY_ITEM.PIE: stateInformation.leaveStateFood(STATE_FOOD.PIE); break;

					case TOY_ITEM.PIZZA: stateInformation.leaveStateFood(STATE_FOOD.PIZZA); break;

					case TOY_ITEM.TOMATO: stateInformation.leaveStateFood(STATE_FOOD.TOMATO); break;
					
					// UTENSIL

					case TOY_ITEM.SPATULA: stateInformation.leaveStateUtensil(STATE_UTENSIL.SPATULA); break;

					case TOY_ITEM.KNIFE: stateInformation.leaveStateUtensil(STATE_UTENSIL.KNIFE); break;

					// COOKWARE

					case TOY_ITEM.POT: stateInformation.leaveStateCookware(STATE_COOKWARE.POT); break;

					case TOY_ITEM.PAN: stateInformation.leaveStateCookware(STATE_COOKWARE.PAN); break;
				}

				break;
		}
	}

	/// <summary>
	/// Hook for ITEM_ACTION events; the base ignores them.
	/// </summary>
	protected virtual void _onEventItemAction(WMEvent wmEvent)
	{
	}

	/// <summary>
	/// Hook for REQUEST_ITEM_ACTION events; the base ignores them.
	/// </summary>
	protected virtual void _onEventRequestItemAction(WMEvent wmEvent)
	{
	}

	/// <summary>
	/// Reads the character and animation name from the event data under the keys "character" and
	/// "animation", then forwards them to the hook.
	/// </summary>
	private void _onEventAnimationComplete(WMEvent wmEvent)
	{
		CHARACTER pCharacter = wmEvent.data.getValue<CHARACTER>("character");
		string pAnimation = wmEvent.data.getString("animation");

		this._handleAnimationComplete(pCharacter, pAnimation);
	}

	protected virtual void _handleAnimationComplete(CHARACTER pCharacter, string pAnimation)
	{
	}

	protected void _onEventItemActionComplete(WMEvent pEvent)
	{
		// Dispatchers of ITEM_ACTION_COMPLETE supply the item under the "toyItem" key read here.
		TOY_ITEM item = pEvent.data.getValue<TOY_ITEM>("toyItem");

		this._handleItemActionComplete(item);
	}

	protected virtual void _handleItemActionComplete(TOY_ITEM pItem)
	{

	}

	protected void _onEventItemEnterComplete(WMEvent wmEvent)
	{
		TOY_ITEM item = wmEvent.data.getValue<TOY_ITEM>("toyItem");
	
		this._handleItemEnterComplete(item);
	}

	protected virtual void _handleItemEnterComplete(TOY_ITEM pItem)
	{
	}

	protected void _onEventItemLeaveComplete(WMEvent wmEvent)
	{
		TOY_ITEM item = wmEvent.data.getValue<TOY_ITEM>("toyItem");

		this._handleItemLeaveComplete(item);
	}

	protected void _handleItemLeaveComplete(TOY_ITEM pitem)
	{
	}

	protected void _onEventSenderEnterComplete(WMEvent wmEvent)
	{
		// The sender is read under the "toySender" key; the leave handler below uses the same key.
		TOY_SENDER sender= wmEvent.data.getValue<TOY_SENDER>("toySender");

		this._handleSenderEnterComplete(sender);
	}

	protected virtual void _handleSenderEnterComplete(TOY_SENDER pSender)
	{
	}

	protected void _onEventSenderLeaveComplete(WMEvent wmEvent)
	{
		TOY_SENDER sender = wmEvent.data.getValue<TOY_SENDER>("toySender");

		this._handleSenderLeaveComplete(sender);
	}

	protected virtual void _handleSenderLeaveComplete(TOY_SENDER pSender)
	{
	}

	/// <summary>
	/// Walks every STATE_FOOD value except NONE, maps it to its toy item, and shrinks out each
	/// active food of that kind. The four removeAllFoods methods differ only in the leave
	/// animation.
	/// </summary>
	public void removeAllFoodsScaleDown(ISubStateElement hardware)
	{
		foreach( STATE_FOOD stateFood in System.Enum.GetValues(typeof(STATE_FOOD)))
		{			
			if( stateFood == STATE_FOOD.NONE) 
				continue;

			TOY_ITEM item = ConstantsKitchen.getToyItemFromStateFood(stateFood);

			foreach( Food food in hardware.getActiveFoods(item))
			{
				food.leaveScaleDown();
			}
		}
	}

	/// <summary>
	/// Lift variant, used here when foods leave together with a pan.
	/// </summary>
	public void removeAllFoodsLiftWithoutShadow(ISubStateElement hardware)
	{
		foreach( STATE_FOOD stateFood in System.Enum.GetValues(typeof(STATE_FOOD)))
		{
			if( stateFood == STATE_FOOD.NONE) 
				continue;

			TOY_ITEM item = ConstantsKitchen.getToyItemFromStateFood(stateFood);

			foreach( Food food in hardware.getActiveFoods(item))
			{
				food.leaveLiftWithoutShadow();
			}
		}
				
	}

	public void removeAllFoodsFade(ISubStateElement hardware)
	{
		foreach( STATE_FOOD stateFood in System.Enum.GetValues(typeof(STATE_FOOD)))
		{
			if( stateFood == STATE_FOOD.NONE) 
				continue;

			TOY_ITEM item = ConstantsKitchen.getToyItemFromStateFood(stateFood);

			foreach( Food food in hardware.getActiveFoods(item))
			{
				food.leaveFadeOut();
			}
		}
	}

	/// <summary>
	/// Fling variant, used here when foods are cleared off bare hardware or when new cookware
	/// arrives.
	/// </summary>
	public void removeAllFoodsFling(ISubStateElement hardware)
	{
		foreach( STATE_FOOD stateFood in System.Enum.GetValues(typeof(STATE_FOOD)))
		{
			if( stateFood == STATE_FOOD.NONE) 
				continue;

			TOY_ITEM item = ConstantsKitchen.getToyItemFromStateFood(stateFood);

			foreach( Food food in hardware.getActiveFoods(item))
			{
				food.leaveFling();
			}
		}
	}

	/// <summary>
	/// Both utensils are told to leave, whichever one is shown.
	/// </summary>
	public void removeAllUtensils(ISubStateElement hardware)
	{
		hardware.requestSpatula().leave();
		hardware.requestKnife().leave();
	}

	public void removeAllCookware(ISubStateElement hardware)
	{
		hardware.requestPan().leaveLift();
		hardware.requestPot().leaveLift();
	}

	/// <summary>
	/// Lays the first three foods of the current state into fixed pan slots: center (0,-25), right
	/// (40,-50) and left (-40,-50), with z running -0.12, -0.11 and -0.10. Example: [EGG, CORN,
	/// PIE, TOMATO] puts egg center, corn right and pie left, and tomato is not animated.
	/// </summary>
	protected void _initializeFoodOnPan(ISubStateElement hardware)
	{
		Food food = null;
		
		float x = 0.0f;
		float y = -25.0f;
		float z = -0.10f;

		for( int i = 0, l = hardware.currentState.stateFoods.Count; i < l; ++i)
		{	
			food = this._getFoodFromFoodState(hardware, hardware.currentState.stateFoods[i]);

			// The check follows the lookup, so the fourth and later foods are fetched but never
			// animated.
			if( i >= 3)
				break;

			switch( i)
			{
				case 0: 

					x = 0.0f;
					y = -25.0f;
					z = -0.12f;

					break;

				case 1:

					x = 40.0f;
					y = -50.0f;
					z = -0.11f;

					break;

				case 2:

					x = -40.0f;
					y = -50.0f;
					z = -0.1f;

					break;
			}

			food.enterBounceScale(x, y, z, 0.5f, false);
		}
	}

	/// <summary>
	/// Converts the toy item to its food state and delegates to the overload below.
	/// </summary>
	protected void _addFoodToPan(ISubStateElement hardware, TOY_ITEM toyItem)
	{
		this._addFoodToPan(hardware, ConstantsKitchen.getStateFoodFromToyItem(toyItem));	
	}

	/// <summary>
	/// The newest food always bounces into the center slot. Foods from before this attach shift:
	/// the first to the right slot, the second to the left, and any further ones shrink out.
	/// Example: previous [CORN, EGG, PIE] plus TOMATO gives tomato center, corn right, egg left,
	/// and pie scales down.
	/// </summary>
	protected void _addFoodToPan(ISubStateElement hardware, STATE_FOOD stateFood)
	{	
		Food food = null;

		float x = 0.0f;
		float y = -25.0f;
		float z = -0.12f;
		
		food = this._getFoodFromFoodState(hardware, stateFood);
		food.enterBounceScale(x, y, z, 0.5f, false);

		// Reads the previous state because it has not been synced yet, so it lists only the foods
		// that were on the pan before this one arrived.
		for( int i = 0, l = hardware.previousState.stateFoods.Count; i < l; ++i)
		{	
			food = this._getFoodFromFoodState(hardware, hardware.previousState.stateFoods[i]);

			switch( i)
			{
				case 0:

					x = 40.0f;
					y = -50.0f;
					z = -0.11f;

					food.moveTo(x, y, z);

					break;

				case 1:

					x = -40.0f;
					y = -50.0f;
					z = -0.10f;

					food.moveTo(x, y, z);

					break;

				default:

					food.leaveScaleDown();

					break;
			}
		}
	}

	/// <summary>
	/// Maps a food state to the hardware's food object, and returns null for NONE or any unlisted
	/// value; _replaceWithFood relies on that null when no food is recorded.
	/// </summary>
	protected Food _getFoodFromFoodState(ISubStateElement hardware, STATE_FOOD stateFood)
	{
		switch(stateFood)
		{
			case STATE_FOOD.APPLE:
				return hardware.requestApple();
			case STATE_FOOD.BROCCOLI:
				return hardware.requestBroccoli();
			case STATE_FOOD.BURGER:
				return hardware.requestBurger();
			case STATE_FOOD.CARROT:
				return hardware.requestCarrot();
			case STATE_FOOD.CHEESE:
				return hardware.requestCheese();
			case STATE_FOOD.CORN:
				return hardware.requestCorn();
			case STATE_FOOD.EGG:
				return hardware.requestEgg();
			case STATE_FOOD.PIE:
				return hardware.requestPie();
			case STATE_FOOD.PIZZA:
				return hardware.requestPizza();
			case STATE_FOOD.TOMATO:
				return hardware.requestTomato();
			}
			return null;

	}
	/// <summary>
	/// Cookware counterpart of the food lookup; returns null for NONE.
	/// </summary>
	protected Cookware _getCookwareFromCookwareState(ISubStateElement hardware, STATE_COOKWARE stateCookware)
	{
		switch(stateCookware)
		{
			case STATE_COOKWARE.PAN:
				return hardware.requestPan();
			case STATE_COOKWARE.POT:
				return hardware.requestPot();
		}
		return null;
	}

	/// <summary>
	/// Utensil counterpart; returns null for NONE.
	/// </summary>
	protected Utensil _getUtensilFromUtensilState(ISubStateElement hardware, STATE_UTENSIL stateUtensil)
	{
		switch(stateUtensil)
		{
			case STATE_UTENSIL.KNIFE:
				return hardware.requestKnife();
			case STATE_UTENSIL.SPATULA:
				return hardware.requestSpatula();
		}
		return null;
	}

	/// <summary>
	/// Routes item steps from the cutting board or stove to the attach or detach handler; other
	/// senders and events are ignored. It runs between the current and previous state updates in
	/// _checkStepQueue.
	/// </summary>
	protected virtual void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch(toySender)
		{
			case TOY_SENDER.CUTTING_BOARD:

				switch(toyEvent)
				{
					case TOY_EVENT.ATTACHED:
					
						this._checkHardwareItemAttached(_world.cuttingBoard, toyItem);
					
						break;
					
					
					case TOY_EVENT.DETACHED:
					
						this._checkHardwareItemDetached(_world.cuttingBoard, toyItem);
					
						break;
				}
				
				break;

			case TOY_SENDER.STOVE_TOP:

				switch(toyEvent)
				{
					case TOY_EVENT.ATTACHED:
	
						this._checkHardwareItemAttached(_world.stove, toyItem);
	
						break;
					
					
					case TOY_EVENT.DETACHED:
						
						this._checkHardwareItemDetached(_world.stove, toyItem);

						break;
				}

				break;
		}
	}	

	/// <summary>
	/// After a food leaves a pan, re-lays up to three foods still in current state: the first moves
	/// to center, the second to the right slot, and the third scales into the left slot. Example:
	/// [CORN, EGG, PIE] after tomato left puts corn center and egg right, and brings pie back on
	/// the left.
	/// </summary>
	private void _removeFoodFromPan(ISubStateElement hardware)
	{
		Food food = null;
		float x;
		float y;
		float z;

		// Mathf.Min caps the walk at the three pan slots.
		for(int i = 0, l = Mathf.Min(3, hardware.currentState.stateFoods.Count); i < l; ++i)
		{
			food = this._getFoodFromFoodState(hardware, hardware.currentState.stateFoods[i]);

			switch(i)
			{
				case 0:

					x = 0.0f;
					y = -25.0f;
					z = -0.12f;

					food.moveTo(x, y, z);

					break;

				case 1:

					x = 40.0f;
					y = -50.0f;
					z = -0.11f;

					food.moveTo(x, y, z);

					break;

				case 2:
					
					// The third food may have been scaled down when a fourth arrived, so it enters
					// rather than moves; if it is already visible it stays where it is.
					if( !food.isOn)
					{
						x = -40.0f;
						y = -50.0f;
						z = -0.10f;

						food.enterScaleUp(x, y, z, 0.5f);
					}

					break;
			}
		}
	}

	/// <summary>
	/// Shows the food the current state reports for bare hardware, using the same offsets as the
	/// enter animations in _checkHardwareItemAttached. Returns at once for the stove, so no food is
	/// shown there.
	/// </summary>
	private void _replaceWithFood(ISubStateElement hardware)
	{
		if(hardware is Stove)
			return;

		Food food = null;

		float x = 0.0f;
		float y = 0.0f;
		float z = -0.10f;

		// Pie goes to (-20,-55), pizza (-20,-20), tomato and apple (0,-25), cheese (0,-30), and
		// any other food (0,0), with z always -0.10.
		switch(hardware.currentState.stateFood)
		{
			case STATE_FOOD.PIE: x = -20.0f; 	y = -55.0f; break;
			case STATE_FOOD.PIZZA: x = -20.0f; 	y = -20.0f; break;
			case STATE_FOOD.TOMATO:
			case STATE_FOOD.APPLE: y = -25.0f; break;
			case STATE_FOOD.CHEESE: y = -30.0f; break;
		}

		food = this._getFoodFromFoodState(hardware, hardware.currentState.stateFood);

		// Null means no food is recorded; a food that is already visible is not re-entered.
		if( food != null && !food.isOn)
		{
			food.enterScaleUpWithShadow(x, y, z, 1.0f);
		}
	}

	/// <summary>
	/// Hook run at the end of the constructor; the base does nothing.
	/// </summary>
	protected virtual void _checkInitialStates()
	{

	}

	/// <summary>
	/// Queues the next script on the world, then completes this one, after which update does
	/// nothing. If this script was already COMPLETE, the new script is still queued.
	/// </summary>
	protected void _fireBranchScript(SCRIPT pScript)
	{
		_world.queueScript(pScript);
		_setScriptComplete ();
	}
	
	/// <summary>
	/// Fires the branch only when the matching hardware's primed food equals stateFood; senders
	/// other than the cutting board and stove never fire. Example: a cutting board primed with
	/// CARROT, called with CARROT, queues the script.
	/// </summary>
	protected void _checkPrimedAndFire(TOY_SENDER toySender, STATE_FOOD stateFood, SCRIPT script)
	{
		ISubStateElement pElement = null;
		
		switch(toySender)
		{
		case TOY_SENDER.CUTTING_BOARD:
			pElement = _world.cuttingBoard;
			break;
			
		case TOY_SENDER.STOVE_TOP:
			pElement = _world.stove;
			break;
		}
		
		if (pElement != null && pElement.primedState.stateFood == stateFood) {
			this._fireBranchScript (script);
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	// PROTECTED - ENUM
	///////////////////////////////////////////////////////////////////////////

	protected enum _RUNNING_STATE
	{
		/// <summary>
		/// First member, so it is the enum's default value and the field already reads HANDLE
		/// before the constructor assigns it.
		/// </summary>
		HANDLE,
		QUEUE,
		COMPLETE
	}
				
}
