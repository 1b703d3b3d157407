/*
 * A pan that steps through NONE, IDLE, HEAT_UP and SIZZLE, driving a back Spine animation and
 * looping frying sounds. heatUp plays the one-shot Heat_Start animation. When it finishes,
 * PanAnimation calls sizzle, which switches to the looping sizzle animation. On a Stove, state
 * changes happen only while the hardware is active, and a dropped landing reads the stove's heat
 * level. Once sizzling, only a return to IDLE is accepted.
 */
using Spine;
using UnityEngine;

public class PanCookware : Cookware
{
	public enum STATE_PAN
	{
		NONE,
		IDLE,
		HEAT_UP,
		SIZZLE,
	}
	
	private STATE_PAN _statePan;
	
	// children
	private SpineAnimatedElement _backAnimation;
	private SpineAnimatedElement _frontAnimation;
	
	public PanCookware(Hardware hardware, WMTweener tweener, string id = "Pan", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1, float scaleY = 1, float scaleZ = 1) : base(hardware, tweener, TOY_ITEM.PAN, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_landOffsetX = -2.5f;
		_landOffsetY = 0;
		
		// Both children share a position; z 0.1 and -0.1 place them on either side of the pan. The
		// back one carries the heat states, and the front one only plays the pan-front animation.
		_backAnimation = new PanAnimation(this, "PanAnimation", 10.0f, 65.0f, 0.1f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f);
		_frontAnimation = new PanAnimation(this, "PanAnimation", 10.0f, 65.0f, -0.1f, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.0f, 0.0f);
		addElement<SpineAnimatedElement>(_backAnimation);
		addElement<SpineAnimatedElement>(_frontAnimation);
		_frontAnimation.setAnimation(0, SPINE_ANIM.Pan_Pan_Front, 0f, false, true);
		
		_statePan = STATE_PAN.NONE;
		
		// On an inactive Stove, idle does nothing, so the state stays NONE and heatUp won't act
		// until idle succeeds later.
		idle();
	}

	public STATE_PAN statePan
	{
		get { return _statePan; }
	}
	
	public override void dispose()
	{
		stopSFX();
		
		base.dispose();
		
		_frontAnimation = null;
		_backAnimation = null;
	}
	
	protected override void _addEventListeners()
	{
		base._addEventListeners();
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
	}

	private void _setStatePan(STATE_PAN state)
	{
		// From SIZZLE, every request except IDLE is dropped without any effect.
		switch (_statePan)
		{
			case STATE_PAN.SIZZLE:	
				if (state != STATE_PAN.IDLE)
				{
					return;
				}
				break;
		}
		
		// The state is assigned before startSFX runs, because startSFX chooses its clip from
		// _statePan.
		_statePan = state;
		
		switch (_statePan)
		{
			case STATE_PAN.IDLE:
				// IDLE and HEAT_UP both set Pan_Heat_Start and differ only in the third argument.
				_backAnimation.setAnimation(0, SPINE_ANIM.Pan_Heat_Start, 0f, false, true);
				stopSFX();
				break;
			
			case STATE_PAN.HEAT_UP:
				_backAnimation.setAnimation(0, SPINE_ANIM.Pan_Heat_Start, 1f, false, true);
				startSFX();
				break;
			
			case STATE_PAN.SIZZLE:	
				_backAnimation.setAnimation(0, SPINE_ANIM.Pan_HeatSizzle, 1f, true, true);
				startSFX();
				break;
		}
	}

	protected override void _handleEnterComplete(params object[] parameters)
	{
		base._handleEnterComplete(parameters);
		
		// Drops, and the NONE type, land with a metal thump and sync to the stove's heat; scale-in
		// and appear entries skip both.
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

	public void handleEnterComplete()
	{
		_handleEnterComplete();
	}
	
	protected override void _handleLeaveComplete(params object[] parameters)
	{
		// The pan is returned to IDLE before the base leave handling runs.
		idle();
		base._handleLeaveComplete(parameters);
	}

	public override void idle()
	{
		if (_hardware is Stove)
		{
			if (_hardware.isActive)
			{
				_setStatePan(STATE_PAN.IDLE);
			}
		}
		else
		{
			_setStatePan(STATE_PAN.IDLE);
		}
	}
	
	public void heatUp()
	{
		if (_hardware is Stove)
		{
			// This only acts from IDLE, so repeated calls don't restart the heat animation.
			if (_hardware.isActive && _statePan == STATE_PAN.IDLE)
			{
				_setStatePan(STATE_PAN.HEAT_UP);
			}
		}
		else if (_statePan == STATE_PAN.IDLE)
		{
			_setStatePan(STATE_PAN.HEAT_UP);
		}
	}
	
	public void sizzle()
	{
		if (_hardware is Stove)
		{
			if (_hardware.isActive)
			{
				_setStatePan(STATE_PAN.SIZZLE);
			}
		}
		else
		{
			_setStatePan(STATE_PAN.SIZZLE);
		}
	}
	
	protected void _setStateFromStove(Stove stove)
	{
		// Low and High both lead to heatUp; any other stove state leaves the pan unchanged.
		switch (stove.stateStove)
		{
			case Stove.StateStove.Low:
				heatUp();
				break;
			case Stove.StateStove.High:
				heatUp();
				break;
			case Stove.StateStove.Off:
				idle();
				break;
		}
	}
	
	public void startSFX(float volume = 1)
	{
		// Stopping first keeps at most one fry clip playing. The flag is set even when the RFID
		// stage is not ON, in which case no sound plays.
		stopSFX();
		_flagSFXEnabled = true;
		
		if (_rfidStageState == RFID_STAGE_STATE.ON)
		{
			switch (_statePan)
			{
				case STATE_PAN.IDLE:
					break;
				case STATE_PAN.HEAT_UP:		global::ConstantsLocalization.playSound(SOUND.A_fry_low, volume, 1, true, true); 	break;
				case STATE_PAN.SIZZLE:		global::ConstantsLocalization.playSound(SOUND.A_fry_high, volume, 1, true, true); 	break;
			}
		}
	}

	public void stopSFX()
	{
		_flagSFXEnabled = false;
		// Both clips are stopped whichever one is playing, so this is harmless to call repeatedly.
		SoltaRa.instance.sound.stopClip(SOUND.A_fry_low);
		SoltaRa.instance.sound.stopClip(SOUND.A_fry_high);
	}
}
