/*
 * Shows a chicken that sits (looping) or stands (once) on track 0, enters and leaves by scaling,
 * and owns a shared tweener's tweens on itself. The scaled entry and exit tween scaleX and scaleY
 * over 0.2 seconds. Their instant twins stop any running tween first. Leaving always ends by
 * hiding the chicken.
 */
using System.Collections.Generic;

public class Chicken : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private STATE_CHICKEN _stateChicken;

	private WMTweener _tweener;

	// CONSTRUCTOR
	public Chicken(
		WMTweener tweener,
		string id = "Chicken",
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
				ASSET.Chicken,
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
		_stateChicken = STATE_CHICKEN.NONE;

		_tweener = tweener;
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		// Stopping the chicken's tweens first keeps any tween or completion callback from running
		// on it after disposal.
		_tweener.stop(this);

		base.dispose ();

		_tweener = null;
	}

	// PRIVATE METHODS
	private void _setStateChicken (STATE_CHICKEN state)
	{
		_stateChicken = state;

		switch (_stateChicken)
		{
			// Sit loops on track 0, while stand plays once.
			case STATE_CHICKEN.SIT:				setAnimation(0, SPINE_ANIM.Chicken_sit, 1.0f, true);											break;
			case STATE_CHICKEN.STAND:			setAnimation(0, SPINE_ANIM.Chicken_stand, 1.0f, false);											break;
		}
	}

	// HANDLERS
	private void _onLeaveComplete(params object[] parameters)
	{
		visible = false;
	}

	// ANIMATION
	public void enterScaleIn(float scale)
	{
		// Starting from 0 makes the chicken grow from nothing to the given scale.
		scaleY = 0;
		scaleX = 0;

		visible = true;

		_tweener.tween(this, 0.2f, new Dictionary<string, float>()
			{   
				{ "scaleX", scale },
				{ "scaleY", scale }
			});
	}

	public void enterAppear(float scale)
	{
		// Stops a running scale tween so it cannot overwrite the scale set here.
		_tweener.stop(this);

		scaleY = scale;
		scaleX = scale;

		visible = true;
	}
	
	public void leaveScaleOut () 
	{
		// Once both scales reach 0, _onLeaveComplete hides the chicken.
		_tweener.tween(this, 0.2f, new Dictionary<string,float>()
			{   
				{ "scaleX", 0.0f },
				{ "scaleY", 0.0f }
			}).onComplete(this._onLeaveComplete);
	}

	public void leaveVanish () 
	{
		// Stops the tweens so that a scale-out in progress cannot finish later.
		_tweener.stop(this);

		_onLeaveComplete();
	}
	
	public void performSit() 
	{
		_setStateChicken(STATE_CHICKEN.SIT);
	}

	public void performStand() 
	{
		_setStateChicken(STATE_CHICKEN.STAND);
	}

	// CLASSES
	private enum STATE_CHICKEN
	{
		NONE,
		SIT,
		STAND
	};
}
