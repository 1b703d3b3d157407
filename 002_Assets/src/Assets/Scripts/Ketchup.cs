/*
 * A Spine ketchup bottle with two poses, an idle without ketchup and a squirt, plus a scale-up
 * entrance and a drop-in bounce entrance. During playback, a "splatter" Spine event is rebroadcast
 * as the global KETCHUP_SPLATTER event for other code to react to. leave shrinks the bottle to
 * zero and then hides it.
 */
using System.Collections.Generic;

public class Ketchup : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private STATE_KETCHUP _stateKetchup;
	
	private WMTweener _tweener;

	/// <summary>
	/// Resting y that enterBounce drops onto and settles back to.
	/// </summary>
	private float _yLandPos = 160.0f;
	
	// CONSTRUCTOR
	public Ketchup(
		WMTweener tweener,
		string id = "Ketchup",
		float x = 0,
		float y = 0,
		float z = 0,
		float rotX = 0,
		float rotY = 0,
		float rotZ = 0,
		float scale = 1,
		float scaleX = 0,
		float scaleY = 0,
		float scaleZ = 0)
			: base(
				ASSET.Ketchup,
				id,
				x,
				y,
				z,
				rotX,
				rotY,
				rotZ,
				scale,
				scaleX,
				scaleY,
				scaleZ
			) 
	{
		_stateKetchup = STATE_KETCHUP.NONE;

		_tweener = tweener;
	}
	
	// PUBLIC METHODS
	public override void dispose()
	{
		base.dispose();

		_tweener = null;
	}
	
	// PRIVATE METHODS
	private void _setStateKetchup (STATE_KETCHUP state)
	{
		_stateKetchup = state;
		
		switch (_stateKetchup)
		{
			// IDLE is set with timescale 0 and KETCHUP with 1; neither loops.
			case STATE_KETCHUP.IDLE:			setAnimation(0, SPINE_ANIM.Ketchup_no_ketchup_idle, 0, false);					break;
			case STATE_KETCHUP.KETCHUP:			setAnimation(0, SPINE_ANIM.Ketchup_ketchup, 1, false);							break;
		}
	}
	
	// HANDLERS
	private void _onLeaveComplete(params object[] parameters)
	{
		// Runs only after the leave shrink finishes, so the bottle stays visible while it shrinks.
		visible = false;
	}
	
	// ANIMATION
	public void enter(float scale)
	{
		// Here the parameter named scale is the target size; the inherited scale property is not
		// read or changed.
		var s = 0.0f;
		
		scaleY = s;
		scaleX = s;
		
		visible = true;
		
		_tweener.tween(this, 0.2f, new Dictionary<string,float>()
			{   
				{ "scaleX", scale },
				{ "scaleY", scale }
			});
	}

	public void enterBounce()
	{
		visible = true;
		// Starts at y = -1000 and falls to _yLandPos with a quad ease-in over 0.375s.
		y = -1000;
		float workingDistance = 624;

		_tweener.tween (this, 0.375f, new Dictionary<string, float>(){
			{"y", _yLandPos }
		}, true, EASE.EASE_QUAD_IN);

		// Squash and stretch around the landing: with workingDistance 624 and _yLandPos 160 the y
		// targets are 191.2, then 152.2, then back to 160, each over 0.125s, while the scales are
		// offset by 0.05 and then 0.025 from the current scale.
		_tweener.tween (this, 0.125f, new Dictionary<string, float>(){ 
			{"scaleX", scale + 0.05f },
			{"scaleY", scale - 0.05f },
			{"y", _yLandPos + workingDistance*0.05f }
		}, false, EASE.EASE_QUAD);
		
		_tweener.tween (this, 0.125f, new Dictionary<string, float>(){ 
			{"scaleX", scale - 0.025f },
			{"scaleY", scale + 0.025f },
			{"y", _yLandPos - workingDistance*0.025f/2 }
		}, false, EASE.EASE_QUAD);
		
		_tweener.tween (this, 0.125f, new Dictionary<string, float>(){ 
			{"scaleY", scale },
			{"y", _yLandPos }
		}, false, EASE.EASE_QUAD);
	}
	
	public void leave () 
	{
		_tweener.tween (this, 0.2f, new Dictionary<string,float>() { 
			{ "scaleX", 0.0f },
			{ "scaleY", 0.0f}
		}).onComplete(this._onLeaveComplete);
	}
	
	public void performIdle() 
	{
		_setStateKetchup(STATE_KETCHUP.IDLE);
	}
	
	public void performKetchup() 
	{
		_setStateKetchup(STATE_KETCHUP.KETCHUP);
	}
	
	// EVENTS
	protected override void _handleAnimationEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		// Spine events are matched by name; any other event name is ignored.
		switch (e.Data.Name) 
		{
			case "splatter":			ConstantsEvent.fireEvent(EVENT.KETCHUP_SPLATTER);						break;
		}
	}
	
	// CLASSES
	private enum STATE_KETCHUP
	{
		NONE,
		IDLE,
		KETCHUP
	}
}
