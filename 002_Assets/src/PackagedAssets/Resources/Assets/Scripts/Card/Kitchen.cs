/*
 * Provides a Spine-animated kitchen scene element. It slides in and out horizontally through the
 * shared tweener, pans toward the oven and back, and plays oven door, cake, pie and circle-oven
 * animations chosen by a private state value. _flagIsShowing is set at the start of each slide, so
 * enter and leave run only when the element is in the opposite state. A child aroma animation is
 * shown on request and fades out over a countdown that update ticks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Kitchen : SpineAnimatedElement
{
	/// <summary>
	/// Each value is mapped by _setOvenState to one Spine animation on track 0, so a new value
	/// needs a matching case there or it will only change the field.
	/// </summary>
	private enum OVEN_STATE
	{
		OVEN_OPEN,
		OVEN_CLOSED,
		OVEN_CAKE_OPEN,
		OVEN_CAKE_IDLE,
		OVEN_PIE_OPEN,
		OVEN_PIE_IDLE,
		CIRCLE_OVEN_CLOSE,
		CIRCLE_OVEN_CLOSE_IDLE,
		CIRCLE_OVEN_OPEN,
		CIRCLE_OVEN_OPEN_IDLE,
	};

	private const float _DEFAULT_X = 0;
	/// <summary>
	/// Resting y used by the enter, leave and return-from-oven moves; the resting x is 0.
	/// </summary>
	private const float _DEFAULT_Y = 250;

	private WMTweener _tweener;							// The game tweener.
	private bool _flagIsShowing;						// Whether the element is in view.

	private OVEN_STATE _ovenState;						// The current state of the oven.

	/// <summary>
	/// Child aroma animation plus its countdown: while _isAroma is true and _aromaTimer is above
	/// zero, update subtracts dt from both the timer and the child's alpha.
	/// </summary>
	private AnimatedElement _aromaWaves;
	private bool _isAroma;
	private float _aromaTimer;

	public Kitchen(WMTweener tweener, string id = "Kitchen", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1) : base(ASSET.Kitchen, id, x, y, z, rotX, rotY, rotZ, scale)
    {
		// The aroma child sits at local (225, 125) with z -0.1 and starts hidden until
		// performAroma shows it.
		_aromaWaves = new AnimatedElement(ASSET.Aroma, string.Empty, 225, 125, -0.1f);
		addElement<AnimatedElement>(_aromaWaves);
		_aromaWaves.setAnimationSpeed(0.85f);
		_aromaWaves.visible = false;
		_isAroma = false;
		_aromaTimer = 0.0f;

		_flagIsShowing = false;
		// The kitchen starts hidden; enter, enterAppear or the alpha-entry methods make it
		// visible.
		visible = false;
		_tweener = tweener;

		// Only the field is set here, so no door animation plays at construction.
		_ovenState = OVEN_STATE.OVEN_CLOSED;
	}

	public bool isShowing { get { return _flagIsShowing; } }

	private void _primeOvenState()
	{
		if (ToyManager.instance.isOvenOpen)
		{
			if (_ovenState != OVEN_STATE.OVEN_CLOSED) {
				_setOvenState(OVEN_STATE.OVEN_CLOSED);
			} // if
		}
		else
		{
			if ((_ovenState != OVEN_STATE.OVEN_OPEN) && (_ovenState != OVEN_STATE.OVEN_CAKE_IDLE)) {
				_setOvenState(OVEN_STATE.OVEN_OPEN);
			} // if
		} // if

	}

	private void _checkOvenState()
	{
		if (ToyManager.instance.isOvenOpen) {
			if (_ovenState != OVEN_STATE.OVEN_OPEN) {
				_setOvenState(OVEN_STATE.OVEN_OPEN);
			} // if
		}
		else {
			if (_ovenState != OVEN_STATE.OVEN_CLOSED) {
				_setOvenState(OVEN_STATE.OVEN_CLOSED);
			} // if
		} // if

	}

	public override void dispose()
	{	
		// The child is flagged for deletion before the base dispose runs, and the field is nulled
		// only afterwards.
		_aromaWaves.doDelete = true;

		base.dispose();
		_aromaWaves = null;

		_tweener = null;
	}

	/// <summary>
	/// Records the new state, then plays its animation on track 0; the circle-oven open and close
	/// transitions also play a sound with a second argument of .5.
	/// </summary>
	private void _setOvenState(OVEN_STATE state)
	{
		_ovenState = state;

		switch (_ovenState)
		{
		case OVEN_STATE.OVEN_CLOSED:
			setAnimation(0, SPINE_ANIM.Kitchen_Oven_Door_Close, 1, false);
			break;
		case OVEN_STATE.OVEN_OPEN:
			setAnimation(0, SPINE_ANIM.Kitchen_Oven_Door_Open, 1, false, true);
			break;
		case OVEN_STATE.OVEN_CAKE_OPEN:
			setAnimation(0, SPINE_ANIM.Kitchen_Cake_Open, 1, false, true);
			break;
		case OVEN_STATE.OVEN_CAKE_IDLE:
			setAnimation(0, SPINE_ANIM.Kitchen_Cake_Idle, 0, false);
			break;
		case OVEN_STATE.OVEN_PIE_OPEN:
			setAnimation(0, SPINE_ANIM.Kitchen_Pie_Open, 1, false, true);
			break;
		case OVEN_STATE.OVEN_PIE_IDLE:
			setAnimation(0, SPINE_ANIM.Kitchen_Pie_Idle, 0, false);
			break;

		case OVEN_STATE.CIRCLE_OVEN_OPEN_IDLE:
			setAnimation(0, SPINE_ANIM.Kitchen_circle_Oven_Open_Idle, 0, false); 
			break;
		case OVEN_STATE.CIRCLE_OVEN_CLOSE_IDLE:
			setAnimation(0, SPINE_ANIM.Kitchen_circle_Oven_Close_Idle, 0, false);
			break;
		case OVEN_STATE.CIRCLE_OVEN_CLOSE:
			setAnimation(0, SPINE_ANIM.Kitchen_circle_Oven_Close, 1, false,true);
			ConstantsLocalization.playSound(SOUND.A_oven_close, .5f);
			break;
		case OVEN_STATE.CIRCLE_OVEN_OPEN:
			setAnimation(0, SPINE_ANIM.Kitchen_circle_Oven_Open, 1, false,true);
			ConstantsLocalization.playSound(SOUND.A_oven_close, .5f);

			break;
		} // switch
	}

	public override void update(float dt)
	{
		// Example: performAroma(2) sets alpha to 1, so at 60 frames per second the alpha reaches
		// about 0 after 1 second, and at 2 seconds the waves are stopped and hidden.
		if (_isAroma && _aromaTimer > 0)
		{
			_aromaTimer -= dt;
			if (_aromaWaves.alpha > 0.0f)
				_aromaWaves.alpha -= dt;
			if (_aromaTimer <= 0)
			{
				_isAroma = false;
				_aromaWaves.stopAnimation();
				_aromaWaves.visible = false;
			}
		}

		// The base update runs after the aroma countdown on every frame.
		base.update(dt);
	}

	/// <summary>
	/// Guarded by the flag, so a second call while showing does nothing.
	/// </summary>
	public void enter ()
	{
		if (!_flagIsShowing) {
			_doEnterTween ();
		} // if
	}

	public void leave()
	{
		if (_flagIsShowing) {
			_doLeaveTween ();
		} // if
	}

	public void goToOven ()
	{
		// Syncs the oven animation with ToyManager's oven flag before panning to (-250, -200) over
		// 0.3 seconds.
		_primeOvenState ();
		
		_tweener.tween(this, 0.3f, new Dictionary<string,float>{{"x", -250}, {"y", -200}}, false, EASE.EASE_QUAD, 0, "default");

	}

	/// <summary>
	/// Unlike the parameterless overload, this chooses the animation from the argument: kitchen
	/// idle when closed, otherwise the door-open animation.
	/// </summary>
	public void goToOven(bool closed)
	{
		if (closed)
		{
			setAnimation(0, SPINE_ANIM.Kitchen_Kitchen_Idle, 1, false,true);

		}
		else
		{
			setAnimation(0, SPINE_ANIM.Kitchen_Oven_Door_Open,2,false, true);

		}
		
		_tweener.tween(this, 0.3f, new Dictionary<string,float>{{"x", -250}, {"y", -200}}, false, EASE.EASE_QUAD, 0, "default");

	}

	public void returnFromOven()
	{
		// Tweens back to (0, _DEFAULT_Y) over 0.3 seconds; on completion setOvenDefault replays
		// the kitchen idle, but only when the recorded state is OVEN_CLOSED.
		_tweener.tween(this, 0.3f, new Dictionary<string,float>{{"x", 0}, {"y", _DEFAULT_Y}}, true, EASE.EASE_QUAD_OUT, 0, "default").onComplete(setOvenDefault);

	}

	/// <summary>
	/// Same pan as goToOven, but leaves the current animation and state untouched.
	/// </summary>
	public void goToOvenNoState()
	{
		_tweener.tween(this, 0.3f, new Dictionary<string,float>{{"x", -250}, {"y", -200}}, false, EASE.EASE_QUAD, 0, "default");

	}

	public void performOpenOvenCake()
	{
		_setOvenState(OVEN_STATE.OVEN_CAKE_OPEN);
	}

	public void performOvenCakeIdle()
	{
		_setOvenState(OVEN_STATE.OVEN_CAKE_IDLE);
	}

	public void performOpenOvenPie()
	{
		_setOvenState(OVEN_STATE.OVEN_PIE_OPEN);
	}

	public void performOvenPieIdle()
	{
		_setOvenState(OVEN_STATE.OVEN_PIE_IDLE);
	}

	public void setOvenToCurrentState()
	{
		_primeOvenState();
	}

	private void _doEnterTween()
	{
		_flagIsShowing = true;
		visible = true;

		// Starts at x 1000 and, after a 0.3 second delay, slides to x 0 over 0.375 seconds; the
		// flag is already true, so an enter call during the slide is ignored.
		x = 1000;
		y = _DEFAULT_Y;

		_tweener.tween(this, 0.375f, new Dictionary<string,float>{{"x",0}}, true, EASE.EASE_QUAD_OUT, 0.3f, "default");
	}

	private void _doLeaveTween()
	{
		// The flag clears at once, but the element stays visible until the slide to x -1500
		// finishes and _handleLeaveComplete hides it.
		_flagIsShowing = false;
		x = 0;
		y = _DEFAULT_Y;

		_tweener.tween(this, 0.2f, new Dictionary<string,float>{{"x",-1500}}, true, EASE.EASE_QUAD_IN, 0, "default").onComplete(_handleLeaveComplete);
	}

	private void _handleLeaveComplete(params object[] parameters)
	{
		visible = false;
	}

	public void openOven(){
		_setOvenState(OVEN_STATE.OVEN_OPEN);
	}

	public void closeOven(){
		_setOvenState(OVEN_STATE.OVEN_CLOSED);
	}

	/// <summary>
	/// Called when returnFromOven finishes; any other oven state keeps its current animation.
	/// </summary>
	private void setOvenDefault(){
		if (_ovenState == OVEN_STATE.OVEN_CLOSED)
			setAnimation(0, SPINE_ANIM.Kitchen_Kitchen_Idle, 1, false,true);

	}

	public void enterAppear()
	{
		visible = true;
	}

	/// <summary>
	/// Resets alpha to 1 and replaces the countdown, so a call during a fade restarts it; time is
	/// in the same units as update's dt.
	/// </summary>
	public void performAroma(float time)
	{
		_isAroma = true;
		_aromaTimer = time;
		_aromaWaves.alpha = 1.0f;
		_aromaWaves.visible = true;
		_aromaWaves.animate(ANIM.Aroma_aroma);
	}
	public void enterAlphaCircleOpenIdle()
	{
		// Starts fully transparent, enters the circle-oven open idle, then fades alpha to 1 over
		// 0.35 seconds.
		alpha = 0.0f;
		visible = true;
		_setOvenState(OVEN_STATE.CIRCLE_OVEN_OPEN_IDLE);
		_tweener.tween(this, 0.35f, new Dictionary<string,float>{{"alpha",1}} , true, EASE.EASE_QUAD_OUT, 0, string.Empty);
	}

	public void enterAlphaCircleCloseIdle()
	{
		alpha = 0.0f;
		visible = true;
		// Unlike the open variant, this one calls render before the state change.
		render();
		_setOvenState(OVEN_STATE.CIRCLE_OVEN_CLOSE_IDLE);
		_tweener.tween(this, 0.35f, new Dictionary<string,float>{{"alpha",1}}, true, EASE.EASE_QUAD_OUT, 0, string.Empty);
	}
	/// <summary>
	/// Plays the circle-oven close transition and its sound through _setOvenState.
	/// </summary>
	public void performCircleOvenClose()
	{
		_setOvenState(OVEN_STATE.CIRCLE_OVEN_CLOSE);
	}
	public void performCircleOvenOpen()
	{
		_setOvenState(OVEN_STATE.CIRCLE_OVEN_OPEN);

	}

}
