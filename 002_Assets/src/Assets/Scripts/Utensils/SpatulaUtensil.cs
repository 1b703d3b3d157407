/*
 * Spatula utensil that gently bobs and tilts while idle. The constructor adds a Spine animation as
 * a child element and goes straight into IDLE. Each update in IDLE writes the base class's
 * alternate offsets, and base.update then runs. When the leave tween finishes, the animation
 * returns to its setup pose and the element is hidden before the base handler runs.
 */
using UnityEngine;

public class SpatulaUtensil : Utensil {

	//--------------------------------------
	// ENUM
	//--------------------------------------

	private enum STATE
	{
		NONE,
		IDLE
	};

	//--------------------------------------
	// CONSTANTS
	//--------------------------------------
	
	private const float _SPATULA_ORIGIN_X = -20f;
	private const float _SPATULA_ORIGIN_Y = 60f;

	//--------------------------------------
	// MEMBERS
	//--------------------------------------
	
	private STATE _state;
	
	//--------------------------------------
	// CONSTRUCTOR
	//--------------------------------------
	
	public SpatulaUtensil(WMTweener tweener, string id = "Spatula", float x = 0, float y = 0, float z = 0,
	                   float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1,
	                   float scaleY = 1, float scaleZ = 1) :
		base(tweener, TOY_ITEM.SPATULA, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		
		//Defaults
		_utensilAnimation = new SpineAnimatedElement(ASSET.Spatula,"SpatulaAnimation",0,0,0,0,0,0,0.3f);
		addElement(_utensilAnimation);
		
		// _state starts as NONE so that the change to IDLE goes through _setState.
		_state = STATE.NONE;
		_setState(STATE.IDLE);

	}
	
	//--------------------------------------
	// PUBLIC METHODS
	//--------------------------------------
	
	public override void update(float dt)
	{
		// Only IDLE has per-frame work; in NONE only base.update runs.
		switch (_state)
		{
		case STATE.IDLE:
			_updateStateIdle(dt);
			break;
		}
		
		base.update(dt);
	}

	//--------------------------------------
	// PRIVATE METHODS
	//--------------------------------------
	
	private void _updateStateIdle(float dt)
	{
		// _alternateTime grows by dt in seconds, so the motion repeats every 2π ≈ 6.28 s. At t =
		// π/2 ≈ 1.57 s the y offset is sin·50 = 50 and the tilt is cos·5 = 0; the ranges are ±50
		// and ±5 degrees. Render negates y, so a positive offset moves the spatula down in Unity
		// space.
		_alternateTime += dt;
		_alternatePos.y = Mathf.Sin(_alternateTime) * 50;
		_alternateRotation.z = Mathf.Cos(_alternateTime) * 5;
	}
	
	
	/// <summary>
	/// DEFAULT needs nothing extra here; the completion is passed on to the base handler.
	/// </summary>
	protected override void _handleEnterComplete(params object[] parameters)
	{
		switch (_enterType)
		{
		case ENTER_TYPE.DEFAULT:
			break;
		}
		base._handleEnterComplete(parameters);
	}
	
	protected override void _handleLeaveComplete(params object[] parameters)
	{
		// The pose is reset while the element is still hidden, so the next enter starts from the
		// setup pose.
		_utensilAnimation.setToSetupPose();
		visible = false;
		base._handleLeaveComplete(parameters);
	}
	
	//------------------ STATE
	
	private void _setState(STATE state)
	{
		_state = state;
		
		switch (_state)
		{
		case STATE.IDLE:
			break;
		}
	}
}
