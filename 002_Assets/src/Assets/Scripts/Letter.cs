/*
 * A Spine letter that is placed with a skin and plays its intro, and can later wiggle its way to a
 * target point after a delay and then shrink away. The delay is counted down in update using the
 * frame time, so update has to run each frame for a delayed dance to start.
 */
using System.Collections.Generic;
using Spine;

public class Letter : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private WMTweener _tweener;
	/// <summary>
	/// Seconds left before the queued dance starts; counting only happens while it is above zero.
	/// </summary>
	private float _timer;
	private STATE _state;
	private float _destinationX;
	private float _destinationY;

	// CONSTRUCTOR
	public Letter(
		WMTweener tweener,
		string id = "Letter",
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
				ASSET.Letter,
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
		_tweener = tweener;

		_state = STATE.NONE;
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		_tweener.stop (this);

		base.dispose();

		_tweener = null;
	}

	public override void update (float dt)
	{
		base.update (dt);
		// Example: a timer of 0.5 with dt 0.3 leaves 0.2, and the next 0.3 step takes it to -0.1,
		// which starts the dance.
		if (_timer > 0)
		{
			_timer -= dt;
			if (_timer <= 0)
				_handleTimerComplete();
		}
	}

	public void enter(string pSkinName, float pX, float pY, float pScale = 1) 
	{
		// Stops any move or shrink still running so it cannot override the new position and scale.
		_tweener.stop (this);
		visible = true;
		x = pX;
		y = pY;
		scaleX = scaleY = pScale;

		setSkin (pSkinName);
		setAnimation (0, SPINE_ANIM.Letter_animation, 1.0f, false);
	}

	public void leave () 
	{
		_tweener.tween(this, 0.2f, new Dictionary<string,float>()
        {   
            { "scaleX", 0.0f },
            { "scaleY", 0.0f } 
        }, true, EASE.EASE_QUAD_IN);
	}

	public void performDanceTo (float pX, float pY, float pDelay) 
	{ 
		_setState (STATE.WIGGLE);

		_destinationX = pX;
		_destinationY = pY;

		_timer = pDelay;
		// A zero delay starts at once because update only counts down positive values; a negative
		// delay is never counted down here.
		if (_timer == 0)
			_handleTimerComplete();
	}

	private void _handlePerformDanceComplete (params object[] pParameters) 
	{ 
		leave ();
	}

	private void _handleTimerComplete() 
	{ 
		_timer = 0;

		switch (_state) 
		{ 
			// Moves linearly to the stored destination over two seconds while the wiggle loops,
			// then leave shrinks the letter.
			case STATE.WIGGLE: _tweener.tween (this, 2, new Dictionary<string, float>() { { "x", _destinationX }, { "y", _destinationY } }, true, EASE.LINEAR).onComplete (this._handlePerformDanceComplete); setAnimation (0, SPINE_ANIM.Letter_wiggle, 1, true); break; 
		}
	}
	
	private void _setState(STATE pState) 
	{ 
		_state = pState;

		switch(_state) 
		{ 
			case STATE.WIGGLE: break; 
		}
	}
	
	// CLASSES
	private enum STATE
	{
		NONE,
		WIGGLE
	}
};
