/// <summary>
/// A Spine state machine for the sink animation, always on track 0. Public calls pick a starting
/// state. _setAnimationState stores it and starts the matching clip, and _handleAnimationComplete
/// moves to the next state when a one-shot clip ends. Turning on runs TurningOn and then the
/// running loop. Washing runs the food's in clip and then its wash loop. turnOff during a wash runs
/// the food's out clip, then AfterFood runs water once, then TurningOff ends on the off idle. The
/// element becomes visible whenever any clip starts.
/// </summary>
public class FaucetAnimation:SpineAnimatedElement
{
	private enum AnimationState
	{
		None,

		// main animation states

		Off,On,
		TurningOn,TurningOff,
		Apple,Tomato,Broccoli,Carrot,Corn,

		// mini animation states

		AppleIn,AppleOut,BroccoliIn,BroccoliOut,CarrotIn,CarrotOut,CornIn,CornOut,TomatoIn,TomatoOut,

		// special state for idle after washing is done

		AfterFood,
	}
	
	/// <summary>
	/// Starts at None, which has no clip, so the first public call decides what plays.
	/// </summary>
	private AnimationState _animationState;
	//------------------------------------------------------------------
	// CONSTRUCTOR
	//------------------------------------------------------------------
	public FaucetAnimation(string id="FaucetAnimation",float x=0,float y=0,float z=0,float rotX=0,float rotY=0,float rotZ=0,float scale=1,float scaleX=0,float scaleY=0,float scaleZ=0):base(ASSET.Sink,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		_animationState=AnimationState.None;
	}
	//--------------------------------------
	// EVENT HANDLERS
	//--------------------------------------
	protected override void _handleAnimationStart(Spine.AnimationState state,int trackIndex)
	{
		base._handleAnimationStart(state,trackIndex);

		// Nothing in this class hides the element again.
		visible=true;
	}
	protected override void _handleAnimationComplete(Spine.AnimationState state,int trackIndex,int loop)
	{
		// Only the one-shot states move on. On, the five wash loops and Off have no case, so a
		// completion while they play changes nothing.
		switch(_animationState)
		{

			// main animation states

			case AnimationState.TurningOn:		_setAnimationState(AnimationState.On);			break;
			case AnimationState.TurningOff:		_setAnimationState(AnimationState.Off);			break;

			// Example: washApple sets AppleIn. When its start clip ends, this moves to Apple,
			// whose wash clip keeps playing until turnOff swaps it for AppleOut.
			case AnimationState.AppleIn:		_setAnimationState(AnimationState.Apple);		break;
			case AnimationState.AppleOut:		_setAnimationState(AnimationState.AfterFood);	break;

			case AnimationState.BroccoliIn:		_setAnimationState(AnimationState.Broccoli);	break;
			case AnimationState.BroccoliOut:	_setAnimationState(AnimationState.AfterFood);	break;

			case AnimationState.CarrotIn:		_setAnimationState(AnimationState.Carrot);		break;
			case AnimationState.CarrotOut:		_setAnimationState(AnimationState.AfterFood);	break;

			case AnimationState.CornIn:			_setAnimationState(AnimationState.Corn);		break;
			case AnimationState.CornOut:		_setAnimationState(AnimationState.AfterFood);	break;

			case AnimationState.TomatoIn:		_setAnimationState(AnimationState.Tomato);		break;
			case AnimationState.TomatoOut:		_setAnimationState(AnimationState.AfterFood);	break;

			// special animations
			
			case AnimationState.AfterFood:

				// AfterFood plays the running clip once and then closes the faucet.
				_setAnimationState(AnimationState.TurningOff);

				break;
		}
	}
	//--------------------------------------
	// UTILITY
	//--------------------------------------
	private void _setAnimationState(AnimationState state)
	{
		_animationState=state;
		switch(_animationState)
		{
			// Every clip uses track 0 with the same third and fifth arguments. The fourth argument
			// is true for On and the five wash states and false for all others.
			case AnimationState.AppleIn:		setAnimation(0,SPINE_ANIM.Sink_Wash_Apple_start,1,false,true);		break;
			case AnimationState.AppleOut:		setAnimation(0,SPINE_ANIM.Sink_Wash_Apple_end,1,false,true);		break;
			case AnimationState.BroccoliIn:		setAnimation(0,SPINE_ANIM.Sink_Wash_Broccoli_start,1,false,true);	break;
			case AnimationState.BroccoliOut:	setAnimation(0,SPINE_ANIM.Sink_Wash_Broccoli_end,1,false,true);		break;
			case AnimationState.CornIn:			setAnimation(0,SPINE_ANIM.Sink_Wash_Corn_start,1,false,true);		break;
			case AnimationState.CornOut:		setAnimation(0,SPINE_ANIM.Sink_Wash_Corn_end,1,false,true);			break;
			case AnimationState.CarrotIn:		setAnimation(0,SPINE_ANIM.Sink_Wash_Carrot_start,1,false,true);		break;
			case AnimationState.CarrotOut:		setAnimation(0,SPINE_ANIM.Sink_Wash_Carrot_end,1,false,true);		break;
			case AnimationState.TomatoIn:		setAnimation(0,SPINE_ANIM.Sink_Wash_Tomato_start,1,false,true);		break;
			case AnimationState.TomatoOut:		setAnimation(0,SPINE_ANIM.Sink_Wash_Tomato_end,1,false,true);		break;

			case AnimationState.Apple:			setAnimation(0,SPINE_ANIM.Sink_Wash_Apple,1,true,true);				break;
			case AnimationState.Broccoli:		setAnimation(0,SPINE_ANIM.Sink_Wash_Broccoli,1,true,true);			break;
			case AnimationState.Carrot:			setAnimation(0,SPINE_ANIM.Sink_Wash_Carrot,1,true,true);			break;
			case AnimationState.Corn:			setAnimation(0,SPINE_ANIM.Sink_Wash_Corn,1,true,true);				break;

			case AnimationState.Off:			setAnimation(0,SPINE_ANIM.Sink_Faucet_Off_Idle,1,false,true);		break;
			case AnimationState.On:				setAnimation(0,SPINE_ANIM.Sink_Faucet_Running,1,true,true);			break;
			case AnimationState.Tomato:			setAnimation(0,SPINE_ANIM.Sink_Wash_Tomato,1,true,true);			break;

			case AnimationState.TurningOff:		setAnimation(0,SPINE_ANIM.Sink_Faucet_On_to_Off,1,false,true);		break;
			case AnimationState.TurningOn:		setAnimation(0,SPINE_ANIM.Sink_Faucet_Off_to_On,1,false,true);		break;
			// AfterFood reuses the running clip with the fourth argument false, so its completion
			// can lead on to TurningOff.
			case AnimationState.AfterFood:		setAnimation(0,SPINE_ANIM.Sink_Faucet_Running,1,false,true);		break;
		}
	}
	//--------------------------------------
	// PUBLIC
	//--------------------------------------
	public void turnOn()
	{
		// Starts TurningOn from any state, including mid-wash, without playing an out clip.
		_setAnimationState(AnimationState.TurningOn);
	}
	public void turnOff()
	{
		// From a wash loop or its in clip, the matching out clip plays first. Any other state,
		// such as None, On, Off, AfterFood or an out clip, goes straight to TurningOff. Example:
		// turnOff during CornIn runs CornOut, then AfterFood, then TurningOff, then Off.
		switch(_animationState)
		{
			case AnimationState.Apple:
			case AnimationState.AppleIn:		_setAnimationState(AnimationState.AppleOut);		break;
			case AnimationState.Broccoli:
			case AnimationState.BroccoliIn:		_setAnimationState(AnimationState.BroccoliOut);		break;
			case AnimationState.Corn:
			case AnimationState.CornIn:			_setAnimationState(AnimationState.CornOut);			break;
			case AnimationState.Carrot:
			case AnimationState.CarrotIn:		_setAnimationState(AnimationState.CarrotOut);		break;
			case AnimationState.Tomato:
			case AnimationState.TomatoIn:		_setAnimationState(AnimationState.TomatoOut);		break;

			default:							_setAnimationState(AnimationState.TurningOff);		break;
		}
	}
	/// <summary>
	/// Each wash call starts the in clip from whatever state is current, so washing while off skips
	/// TurningOn.
	/// </summary>
	public void washApple()		{	_setAnimationState(AnimationState.AppleIn);		}
	public void washBroccoli()	{	_setAnimationState(AnimationState.BroccoliIn);	}
	public void washCorn()		{	_setAnimationState(AnimationState.CornIn);		}
	public void washTomato()	{	_setAnimationState(AnimationState.TomatoIn);	}
	public void washCarrot()	{	_setAnimationState(AnimationState.CarrotIn);	}
}
