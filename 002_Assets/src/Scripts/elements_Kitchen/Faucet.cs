/// <summary>
/// Sink hardware that drives a FaucetAnimation child and plays the faucet on and off sounds.
/// turnOn, turnOff and washFood map to a private faucet state. _setStateFaucet stores that state,
/// swaps the sound only while the faucet is entering or on, and forwards the request to the
/// animation, which runs its own in, loop and out sequences. Leaving hides the element, and dispose
/// stops both sounds before releasing the animation.
/// </summary>
public class Faucet:Hardware
{
	private enum StateFaucet
	{
		Off,
		On,
		TurningOn,
		TurningOff,
		Apple,
		Tomato,
		Broccoli,
		Carrot,
		Corn,
		
	}
	private StateFaucet _stateFaucet;

	private FaucetAnimation _sinkAnimation;
	//------------------------------------------------------------------
	// CONSTRUCTOR
	//------------------------------------------------------------------
	public Faucet(WMTweener tweener,string id="Faucet",float x=0,float y=0,float z=0,float rotX=0,float rotY=0,float rotZ=0,float scale=1):base(tweener,TOY_SENDER.FAUCET,SPRITE.NONE,id,x,y,z,rotX,rotY,rotZ,scale)
	{
		_sinkAnimation=new FaucetAnimation("FaucetAnimation",0,0,0,0,0,0,1,1,1,0);
		addElement<FaucetAnimation>(_sinkAnimation);
		
		// This calls the animation directly rather than _setStateFaucet, so no sound plays. From
		// its initial state the animation runs the on-to-off clip and then settles on the off
		// idle.
		_sinkAnimation.turnOff();

		_stateFaucet=StateFaucet.Off;
	
		visible=false;
	}
	//--------------------------------------
	// PUBLIC
	//--------------------------------------
	public override void dispose()
	{
		// Both clips are stopped, since either one may still be playing when the faucet is
		// disposed.
		SoltaRa.instance.sound.stopClip(SOUND.A_faucet_on);
		SoltaRa.instance.sound.stopClip(SOUND.A_faucet_off);

		base.dispose();

		_sinkAnimation=null;
	}
	//--------------------------------------
	// PROTECTED
	//--------------------------------------
	protected override void _handleEnterComplete(params object[] parameters)
	{
		base._handleEnterComplete(parameters);
	}
	protected override void _handleLeaveComplete(params object[] parameters)
	{
		// Hidden before the base handler moves to OFF and raises the leave event.
		visible=false;

		base._handleLeaveComplete(parameters);
	}
	//--------------------------------------
	// UTILITY
	//--------------------------------------
	private void _setStateFaucet(StateFaucet state)
	{
		_stateFaucet=state;
		switch(_stateFaucet)
		{
			case StateFaucet.Off:

				// Sound changes only while entering or on. While off or leaving, the state and
				// animation still change but nothing is heard.
				if(isActive)
				{
					SoltaRa.instance.sound.stopClip(SOUND.A_faucet_on);
					// The opposite clip is stopped first so the on and off sounds do not overlap.
					ConstantsLocalization.playSound(SOUND.A_faucet_off,1.0f,1.0f,true);
				}

				_sinkAnimation.turnOff();

				break;
			case StateFaucet.On:

				if(isActive)
				{
					SoltaRa.instance.sound.stopClip(SOUND.A_faucet_off);
					ConstantsLocalization.playSound(SOUND.A_faucet_on,1.0f,1.0f,true);
				}

				_sinkAnimation.turnOn();

				break;
			// Each wash case plays the same running-water sound as On, then starts the matching
			// wash sequence.
			case StateFaucet.Apple:

				if(isActive)
				{
					SoltaRa.instance.sound.stopClip(SOUND.A_faucet_off);
					ConstantsLocalization.playSound(SOUND.A_faucet_on,1.0f,1.0f,true);
				}

				_sinkAnimation.washApple();

				break;
			
			case StateFaucet.Broccoli:

				if(isActive)
				{
					SoltaRa.instance.sound.stopClip(SOUND.A_faucet_off);
					ConstantsLocalization.playSound(SOUND.A_faucet_on,1.0f,1.0f,true);
				}

				_sinkAnimation.washBroccoli();

				break;
			
			case StateFaucet.Carrot:

				if(isActive)
				{
					SoltaRa.instance.sound.stopClip(SOUND.A_faucet_off);
					ConstantsLocalization.playSound(SOUND.A_faucet_on,1.0f,1.0f,true);
				}

				_sinkAnimation.washCarrot();

				break;
			
			case StateFaucet.Corn:

				if(isActive)
				{
					SoltaRa.instance.sound.stopClip(SOUND.A_faucet_off);
					ConstantsLocalization.playSound(SOUND.A_faucet_on,1.0f,1.0f,true);
				}

				_sinkAnimation.washCorn();

				break;
			
			case StateFaucet.Tomato:

				if(isActive)
				{
					SoltaRa.instance.sound.stopClip(SOUND.A_faucet_off);
					ConstantsLocalization.playSound(SOUND.A_faucet_on,1.0f,1.0f,true);
				}

				_sinkAnimation.washTomato();

				break;
		}
	}
	public void turnOn()
	{
		_setStateFaucet(StateFaucet.On);
	}
	public void turnOff()
	{
		_setStateFaucet(StateFaucet.Off);
	}
	/// <summary>
	/// Only apple, broccoli, carrot, corn and tomato are handled. Any other item is ignored, with
	/// no state change, sound or animation.
	/// </summary>
	public void washFood(TOY_ITEM pItem)
	{
		switch(pItem)
		{
			case TOY_ITEM.APPLE:

				_setStateFaucet(StateFaucet.Apple);
				break;
			case TOY_ITEM.BROCCOLI:

				_setStateFaucet(StateFaucet.Broccoli);
				break;
			case TOY_ITEM.CARROT:

				_setStateFaucet(StateFaucet.Carrot);
				break;
			case TOY_ITEM.CORN:

				_setStateFaucet(StateFaucet.Corn);
				break;
			case TOY_ITEM.TOMATO:

				_setStateFaucet(StateFaucet.Tomato);
				break;
		}
	}
}
