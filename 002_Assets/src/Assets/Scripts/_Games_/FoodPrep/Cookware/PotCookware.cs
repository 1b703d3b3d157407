/*
 * A pot item that drives two layered Spine animations (front and back), a boil effect and a splash
 * effect from one pot state. Public calls such as fill, simmer, boil or the stir starters first
 * set a liquid skin and then a state. _setStatePot then shows or hides the layers, picks the
 * animation and switches boil, splash and looping sound to match. Multi-step sequences advance on
 * their own: both layers report completion to _handleAnimationComplete, which moves intro states
 * to their loops, ends loops after enough repeats and finishes water-to-colour changes by swapping
 * the skin.
 */
using Spine;
using UnityEngine;

public class PotCookware : Cookware
{
	#region Enums
	/// <summary>
	/// Liquid look of the pot; _setSkin maps each value to a Spine skin name, and the same value
	/// tints the boil and splash effects.
	/// </summary>
	public enum POT_SKIN
	{
		WATER,
		TOMATO,
		APPLE,
		VEGETABLE,
	}
	
	/// <summary>
	/// START_ states are one-shot intros that _handleAnimationComplete hands on to the next state,
	/// the STIR_ states repeat, and WATER_TO_ states play a colour change.
	/// </summary>
	public enum STATE_POT
	{
		NONE,
		EMPTY,
		FILL,
		FILLED,
		SIMMER,
		BOIL,
		START_STIR_RIGHT,
		START_STIR_WATER_TO_TOMATO,
		START_STIR_WATER_TO_APPLE,
		START_STIR_WATER_TO_VEGETABLE,
		STIR_RIGHT,
		END_STIR_RIGHT,
		START_STIR_LEFT,
		STIR_LEFT,
		END_STIR_LEFT,
		START_STIR_SPOON,
		STIR_SPOON,
		WATER_TO_TOMATO,
		WATER_TO_APPLE,
		WATER_TO_VEGETABLE,
	}
	#endregion

	/// <summary>
	/// Read by _handleAnimationComplete and startSFX, so both act on whatever state was set last.
	/// </summary>
	private STATE_POT _statePot;
	
	private Boil _boil;
	
	/// <summary>
	/// Last skin applied; boil speed changes and splashes reuse it so effects match the liquid.
	/// </summary>
	private POT_SKIN _currentSkin;
	
	// children
	private Splash _splash;
	/// <summary>
	/// Both layers use the same skeleton at z -0.1 and +0.1; the back one is only shown in FILLED,
	/// SIMMER and BOIL.
	/// </summary>
	private SpineAnimatedElement _frontAnimation;
	private SpineAnimatedElement _backAnimation;
	
	public PotCookware(Hardware pHardware, WMTweener pTweener, string pId = "Pot", float pX = 0, float pY = 0, float pZ = 0, float pRotX = 0, float pRotY = 0, float pRotZ = 0, float pScale = 1, float pScaleX = 1, float pScaleY = 1, float pScaleZ = 1) : base(pHardware, pTweener, TOY_ITEM.POT, SPRITE.NONE, pId, pX, pY, pZ, pRotX, pRotY, pRotZ, pScale, pScaleX, pScaleY, pScaleZ)
	{
		// The animations must exist before _setSkin and _setStatePot run at the end, since both
		// call into them.
		_boil = new Boil(pTweener, 0f, -30f, 0f);
		addElement<Boil>(_boil);
		_currentSkin = POT_SKIN.WATER;
		
		_splash = new Splash(0f, -210f, -0.3f);
		addElement<Splash>(_splash);

		_frontAnimation = new PotAnimation("PotAnimation", 0.0f, 0.0f, -0.1f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f);
		_backAnimation = new PotAnimation("PotAnimation", 0.0f, 0.0f, 0.1f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f);
		// Completion from either layer reaches the same handler, which acts on _statePot rather
		// than on which layer finished.
		_frontAnimation.skeletonAnimation.state.Complete += _handleAnimationComplete;
		_backAnimation.skeletonAnimation.state.Complete += _handleAnimationComplete;
		addElement<SpineAnimatedElement>(_backAnimation);
		addElement<SpineAnimatedElement>(_frontAnimation);
		
		_statePot = STATE_POT.NONE;
		_setSkin(POT_SKIN.WATER);
		_setStatePot(STATE_POT.FILLED);
	}

	public STATE_POT statePot
	{
		get { return _statePot; }
	}
	
	public override void dispose()
	{
		// Unhooking first keeps late Complete events from reaching the handler after the fields
		// below are nulled.
		_frontAnimation.skeletonAnimation.state.Complete -= _handleAnimationComplete;
		_backAnimation.skeletonAnimation.state.Complete -= _handleAnimationComplete;
		
		// Stops the boil clips, which would otherwise keep looping.
		stopSFX();
		
		base.dispose();
		
		_frontAnimation = null;
		_backAnimation = null;
		_boil = null;
		_splash = null;
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		
		// A global POT_SPLASH event splashes in the current liquid colour.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.POT_SPLASH, _onEventPotSplash);
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.POT_SPLASH, _onEventPotSplash);
	}

	protected void _setSkin(POT_SKIN pSkin)
	{
		_currentSkin = pSkin;
		switch (pSkin)
		{
			case POT_SKIN.WATER:		_frontAnimation.setSkin("Water"); 		_backAnimation.setSkin("Water"); 		break;
			case POT_SKIN.TOMATO:		_frontAnimation.setSkin("Tomato"); 		_backAnimation.setSkin("Tomato"); 		break;
			case POT_SKIN.APPLE:		_frontAnimation.setSkin("Apple"); 		_backAnimation.setSkin("Apple"); 		break;
			case POT_SKIN.VEGETABLE:	_frontAnimation.setSkin("Vegetable"); 	_backAnimation.setSkin("Vegetable"); 	break;
		}
	}
	
	/// <summary>
	/// For entry types other than SCALE_IN and APPEAR the pot has been set down, so it matches its
	/// stove's heat and plays a metal thump.
	/// </summary>
	protected override void _handleEnterComplete(params object[] parameters)
	{
		base._handleEnterComplete(parameters);
		
		switch (_enterType)
		{
			case ENTER_TYPE.SCALE_IN:
			case ENTER_TYPE.APPEAR:
				break;
			default:
				if (_hardware is Stove)
				{
					_setStateFromStove(_hardware as Stove);
				}

				global::ConstantsLocalization.playSound(SOUND.A_thump_metal, 1, 1, true, false);
				break;
		}
	}
	
	protected override void _handleLeaveComplete(params object[] parameters)
	{
		// Resets to plain water first; on an inactive stove idle changes nothing.
		idle();
		base._handleLeaveComplete(parameters);
	}

	private void _setStatePot(STATE_POT state)
	{
		_statePot = state;
		
		// flipX is cleared for every state outside the three left-stir states, which leave it as
		// it is.
		if (_statePot != STATE_POT.STIR_LEFT && 
			_statePot != STATE_POT.START_STIR_LEFT && 
			_statePot != STATE_POT.END_STIR_LEFT)
		{			
			_frontAnimation.flipX = false;
		}
		
		// States with no case here, such as NONE, change nothing but the flip.
		switch (_statePot)
		{
			case STATE_POT.EMPTY:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_empty, 0f, false, true);
				_boil.setOff();
				_splash.setOff();
				stopSFX();
				break;
			
			case STATE_POT.FILL:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_fill, 1f, false, true);
				_boil.setOff();
				_splash.setOff();
				stopSFX();
				break;
			
			case STATE_POT.FILLED:
				_backAnimation.visible = true;
				_backAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_back, 0f, false, true);
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_front, 0f, false, true);
				_boil.setOff();
				_splash.setOff();
				stopSFX();
				break;
			
			case STATE_POT.SIMMER:
				_backAnimation.visible = true;
				_backAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_back, 0f, false, true);
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_front, 0f, false, true);
				// Boil speed is tinted by _currentSkin, so callers set the skin before this state.
				_boil.setSlow(_currentSkin);
				startSFX();
				break;

			case STATE_POT.BOIL:
				_backAnimation.visible = true;
				_backAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_back, 0f, false, true);
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_front, 0f, false, true);
				_boil.setRapid(_currentSkin);
				startSFX();
				break;
			
			// Stir states leave boil and sound running, so bubbling carries on under the stir.
			case STATE_POT.START_STIR_RIGHT:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_start_right, 1f, false, true);
				_splash.setOff();
				break;

			case STATE_POT.START_STIR_LEFT:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_start_left, 1f, false, true);
				_splash.setOff();
				break;

			// Water-to-colour intros reuse the right-stir start; the target colour is kept in the
			// state itself.
			case STATE_POT.START_STIR_WATER_TO_TOMATO:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_start_right, 1f, false, true);
				_splash.setOff();
				break;
				
			case STATE_POT.START_STIR_WATER_TO_APPLE:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_start_right, 1f, false, true);
				_splash.setOff();
				break;
				
			case STATE_POT.START_STIR_WATER_TO_VEGETABLE:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_start_right, 1f, false, true);
				_splash.setOff();
				break;
		
			case STATE_POT.STIR_LEFT:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_left, 1f, true, true);
				_splash.setOff();
				break;
			
			case STATE_POT.STIR_RIGHT:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_right, 1f, true, true);
				_splash.setOff();
				break;
			
			case STATE_POT.END_STIR_RIGHT:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_end_right, 1f, false, true);
				_splash.setOff();
				break;
			
			case STATE_POT.END_STIR_LEFT:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_end_left, 1f, false, true);
				_splash.setOff();
				break;
			
			// Spoon-only states switch off boil, splash and sound.
			case STATE_POT.START_STIR_SPOON:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_stir_start_spoon_only, 1f, false, true);
				_boil.setOff();
				_splash.setOff();
				stopSFX();
				break;
			
			case STATE_POT.STIR_SPOON:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_spoon_only, 1f, true, true);
				_boil.setOff();
				_splash.setOff();
				stopSFX();
				break;
			
			case STATE_POT.WATER_TO_TOMATO:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_water_to_tomato, 1f, false, false);
				// The boil effect blends to the new colour over 3 seconds while the animation
				// plays; the pot skin itself changes when the animation completes.
				_boil.tweenToSkin(POT_SKIN.TOMATO, 3f);
				break;
			
			case STATE_POT.WATER_TO_APPLE:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_water_to_apple, 1f, false, false);
				_boil.tweenToSkin(POT_SKIN.APPLE, 3f);
				break;
			
			case STATE_POT.WATER_TO_VEGETABLE:
				_backAnimation.visible = false;
				_frontAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pot_water_to_vegetable, 1f, false, false);
				_boil.tweenToSkin(POT_SKIN.VEGETABLE, 3f);
				break;
		}
	}

	/// <summary>
	/// On a stove the pot only changes while the stove is active; on other hardware it always goes
	/// to FILLED with the given skin.
	/// </summary>
	public void idle(POT_SKIN skin = POT_SKIN.WATER)
	{
		if (_hardware is Stove)
		{
			if (_hardware.isActive)
			{
				_setSkin(skin);
				_setStatePot(STATE_POT.FILLED);
			}
		}
		else
		{
			_setSkin(skin);
			_setStatePot(STATE_POT.FILLED);
		}
	}
	
	public void simmer(POT_SKIN skin = POT_SKIN.WATER)
	{
		// Runs even when an inactive stove blocks the state change below, which leaves the boil
		// effect off.
		_boil.forceOff();
		
		if (_hardware is Stove)
		{
			if (_hardware.isActive)
			{
				_setSkin(skin);
				_setStatePot(STATE_POT.SIMMER);
			}
		}
		else
		{
			_setSkin(skin);
			_setStatePot(STATE_POT.SIMMER);
		}
	}
	
	public void boil(POT_SKIN skin = POT_SKIN.WATER)
	{
		_boil.forceOff();
		
		if (_hardware is Stove)
		{
			if (_hardware.isActive)
			{
				_setSkin(skin);
				_setStatePot(STATE_POT.BOIL);
			}
		}
		else
		{
			_setSkin(skin);
			_setStatePot(STATE_POT.BOIL);
		}
	}
	
	/// <summary>
	/// Low simmers, High boils, Off idles, all in water colour; other stove states leave the pot as
	/// it is.
	/// </summary>
	protected void _setStateFromStove(Stove stove)
	{
		switch (stove.stateStove)
		{
			case Stove.StateStove.Low:
				simmer();
				break;
			case Stove.StateStove.High:
				boil();
				break;
			case Stove.StateStove.Off:
				idle();
				break;
		}
	}
	
	private void _onEventPotSplash(WMEvent wmEvent)
	{
		splash();
	}
	
	/// <summary>
	/// Colour follows the last skin applied.
	/// </summary>
	public void splash()
	{
		_splash.setOn(_currentSkin);
	}
	
	#region Animation State Functions
	/// <summary>
	/// Unlike idle, simmer and boil, these setters skip the stove check.
	/// </summary>
	public void setFilled()
	{
		_setStatePot(STATE_POT.FILLED);
	}

	public void setEmpty()
	{
		_setStatePot(STATE_POT.EMPTY);
	}

	public void fill(POT_SKIN skin = POT_SKIN.WATER)
	{
		_setSkin(skin);
		_setStatePot(STATE_POT.FILL);
	}

	public void startStirRight(POT_SKIN skin = POT_SKIN.WATER)
	{
		_setSkin(skin);
		_setStatePot(STATE_POT.START_STIR_RIGHT);
	}
	
	public void startStirLeft(POT_SKIN skin = POT_SKIN.WATER)
	{
		_setSkin(skin);
		_setStatePot(STATE_POT.START_STIR_LEFT);
	}

	/// <summary>
	/// The liquid starts as water; passing WATER sets only the skin and no state.
	/// </summary>
	public void startStirWaterTo(POT_SKIN pSkin)
	{
		_setSkin(POT_SKIN.WATER);
		switch (pSkin)
		{
			case POT_SKIN.APPLE:	_setStatePot(STATE_POT.START_STIR_WATER_TO_APPLE);		break;
			case POT_SKIN.TOMATO:	_setStatePot(STATE_POT.START_STIR_WATER_TO_TOMATO);		break;
			case POT_SKIN.VEGETABLE:_setStatePot(STATE_POT.START_STIR_WATER_TO_VEGETABLE);	break;
		}
	}

	public void spoonStir()
	{
		_setStatePot(STATE_POT.STIR_SPOON);
	}
	
	/// <summary>
	/// Called when a water-to-colour intro ends, to play the matching change.
	/// </summary>
	private void _stirWaterTo(POT_SKIN pSkin)
	{
		switch (pSkin)
		{
			case POT_SKIN.APPLE:	_setStatePot(STATE_POT.WATER_TO_APPLE);		break;
			case POT_SKIN.TOMATO:	_setStatePot(STATE_POT.WATER_TO_TOMATO);	break;
			case POT_SKIN.VEGETABLE:_setStatePot(STATE_POT.WATER_TO_VEGETABLE);	break;
		}
	}
	
	private void _stirRight()
	{
		_setStatePot(STATE_POT.STIR_RIGHT);
	}
	
	private void _stirLeft()
	{
		_setStatePot(STATE_POT.STIR_LEFT);
	}
	
	private void _endStirRight()
	{
		_setStatePot(STATE_POT.END_STIR_RIGHT);
	}
	
	private void _endStirLeft()
	{
		_setStatePot(STATE_POT.END_STIR_LEFT);
	}
	#endregion
	
	/// <summary>
	/// END_STIR and other states without a case stay as they are until another call sets a new
	/// state.
	/// </summary>
	protected void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		switch (_statePot)
		{
			// A finished fill settles into the idle FILLED look.
			case STATE_POT.FILL:				setFilled(); 							break;
			case STATE_POT.START_STIR_RIGHT:	_stirRight();							break;
			case STATE_POT.START_STIR_LEFT:		_stirLeft();							break;
			// Loops end on the completion whose count is above 2: counts 1 and 2 keep stirring,
			// count 3 plays the end animation.
			case STATE_POT.STIR_RIGHT:			if (loop > 2) 	{	_endStirRight();	} 	break;
			case STATE_POT.STIR_LEFT:			if (loop > 2) 	{	_endStirLeft();		} 	break;
			case STATE_POT.START_STIR_WATER_TO_TOMATO:		_stirWaterTo(POT_SKIN.TOMATO);	break;
			case STATE_POT.START_STIR_WATER_TO_APPLE:		_stirWaterTo(POT_SKIN.APPLE);	break;
			case STATE_POT.START_STIR_WATER_TO_VEGETABLE:	_stirWaterTo(POT_SKIN.VEGETABLE);	break;
			// The state stays WATER_TO_*, so any later completion just reapplies the same skin.
			case STATE_POT.WATER_TO_TOMATO:
				_setSkin(POT_SKIN.TOMATO);
				break;
			case STATE_POT.WATER_TO_APPLE:										
				_setSkin(POT_SKIN.APPLE);	
				break;
			case STATE_POT.WATER_TO_VEGETABLE:
				_setSkin(POT_SKIN.VEGETABLE);
				break;
		}
	}
	
	public void startSFX()
	{
		// Stopping first keeps a second call from stacking another looping clip.
		stopSFX();
		// The flag is set even when no sound plays below.
		_flagSFXEnabled = true;
		// Sound plays only while the RFID stage state is ON.
		if (_rfidStageState == RFID_STAGE_STATE.ON)
		{
			switch (_statePot)
			{
				// Only SIMMER and BOIL have a sound; every other state plays none.
				case STATE_POT.EMPTY:
				case STATE_POT.FILL:
				case STATE_POT.FILLED:
					break;
				case STATE_POT.SIMMER:			global::ConstantsLocalization.playSound(SOUND.A_boil_low, 0.5f, 1, true, true); break;
				case STATE_POT.BOIL:			global::ConstantsLocalization.playSound(SOUND.A_boil_high, 0.5f, 1, true, true); break;
			}
		}
	}

	public void stopSFX()
	{
		// Both boil clips are stopped whichever one is playing.
		_flagSFXEnabled = false;
		SoltaRa.instance.sound.stopClip(SOUND.A_boil_high);
		SoltaRa.instance.sound.stopClip(SOUND.A_boil_low);
	}
}
