/*
 * A Spine-animated element that pops in and out by tweening its X and Y scale over 0.2 seconds
 * through the shared tweener, and loops its animation once put into the idle state. enter zeroes
 * the scale and shows it before growing, and leave shrinks it and hides it when that tween
 * completes.
 */
using System.Collections.Generic;
using Spine;

public class Cow : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private STATE_COW _stateCow;

	private WMTweener _tweener;

	// CONSTRUCTOR
	public Cow(
		WMTweener tweener,
		string id = "Cow",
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
			: base (
				ASSET.Cow,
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
		_stateCow = STATE_COW.NONE;

		_tweener = tweener;
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		// Halts tweens still driving this object before base disposal and before the tweener
		// reference is dropped.
		_tweener.stop(this);

		base.dispose ();

		_tweener = null;
	}

	// PRIVATE METHODS
	private void _setStateCow (STATE_COW state)
	{
		_stateCow = state;

		// Only IDLE starts an animation; NONE leaves the current one untouched.
		switch (_stateCow)
		{
			case STATE_COW.IDLE:				setAnimation(0, SPINE_ANIM.Cow_animation, 1.0f, true);											break;
		}
	}

	// HANDLERS
	private void _onLeaveComplete(params object[] parameters)
	{
		visible = false;
	}

	// ANIMATION
	public void enter(float scale)
	{
		// Starting from zero makes every entry grow from nothing, even if the element was already
		// showing.
		scaleY = 0;
		scaleX = 0;

		visible = true;

		_tweener.tween(this, 0.2f, new Dictionary<string, float>()
			{   
				{ "scaleX", scale },
				{ "scaleY", scale }
			});
	}
	
	public void leave () 
	{
		_tweener.tween(this, 0.2f, new Dictionary<string,float>()
			{   
				{ "scaleX", 0.0f },
				{ "scaleY", 0.0f }
			}).onComplete(this._onLeaveComplete);
	}
	
	public void performIdle() 
	{
		_setStateCow(STATE_COW.IDLE);
	}

	// CLASSES
	private enum STATE_COW
	{
		NONE,
		IDLE
	};
}
