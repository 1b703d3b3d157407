/// <summary>
/// Base for kitchen hardware that moves through a four-step stage cycle: OFF, ENTER, ON, LEAVE.
/// enter() and leave() set the entering or leaving state and then call a virtual tween hook. The
/// base hooks finish at once, so the completion handler runs inside the same call, moves to ON or
/// OFF and reports the change through ConstantsEvent with this piece's sender tag. Subclasses can
/// override the hooks to animate with the shared tweener and call the completion handler later.
/// </summary>
public class Hardware:SpriteElement
{
	protected enum STAGE_STATE
	{
		OFF,
		ENTER,
		ON,
		LEAVE
	}
	protected STAGE_STATE _stageState;
	protected WMTweener _tweener;
	protected TOY_SENDER _toySender;
	//--------------------------------------
	// CONSTRUCTOR
	//--------------------------------------
	public Hardware(WMTweener tweener,TOY_SENDER toySender,SPRITE sprite,string id="Hardware",float x=0,float y=0,float z=0,float rotX=0,float rotY=0,float rotZ=0,float scale=1,float scaleX=1,float scaleY=1,float scaleZ=1):base(ASSET.BasicSprite,sprite,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		_stageState=STAGE_STATE.OFF;
		
		_tweener=tweener;
		_toySender=toySender;
		
		// Hidden from construction; the base _doEnterTween is what sets it visible.
		visible=false;
	}
	//--------------------------------------
	// GETTER/SETTERS
	//--------------------------------------
	public bool isActive							{get{return (_stageState==STAGE_STATE.ENTER || _stageState==STAGE_STATE.ON);}}
	public TOY_SENDER toySender						{get{return _toySender;}}
	//--------------------------------------
	// PUBLIC
	//--------------------------------------
	public override void dispose()
	{
		base.dispose();
		
		_tweener=null;
	}
	//--------------------------------------
	// PROTECTED
	//--------------------------------------
	public override void update(float dt)
	{
		base.update(dt);
	}
	protected override void _addEventListeners()
	{
		base._addEventListeners();
	}
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
	}
	//--------------------------------------
	// ENTER/LEAVE
	//--------------------------------------
	public void enter()
	{
		// The state is set before the hook runs, so isActive is already true while entering, and
		// the handler's later move to ON is not overwritten.
		_stageState=STAGE_STATE.ENTER;
		_doEnterTween();
	}
	public void leave()
	{
		// LEAVE makes isActive false at once, before any leave animation has finished.
		_stageState=STAGE_STATE.LEAVE;
		_doLeaveTween();
	}
	protected virtual void _doEnterTween()
	{
		// The base leave hook does not hide the element again, so a subclass that should vanish on
		// leave has to set visible itself.
		visible=true;
		_handleEnterComplete();
	}
	protected virtual void _doLeaveTween()
	{
		_handleLeaveComplete();
	}
	/// <summary>
	/// The arguments are ignored here.
	/// </summary>
	protected virtual void _handleEnterComplete(params object[] parameters)
	{
		_stageState=STAGE_STATE.ON;
		
		// Raised only after the state is ON, so a listener that reads isActive sees the settled
		// value.
		ConstantsEvent.senderEnterComplete(_toySender);
	}
	protected virtual void _handleLeaveComplete(params object[] parameters)
	{
		_stageState=STAGE_STATE.OFF;
		
		ConstantsEvent.senderLeaveComplete(_toySender);
	}
}
