/*
 * A Spine letter E that bounces in at a given scale and shrinks out. enter stops running tweens,
 * sets a uniform scale and plays the letter animation once; leave runs a 0.2s shrink to zero and
 * hides the letter when it completes. A "Boing" Spine event plays a sound.
 */
using System.Collections.Generic;
using Spine;

public class LetterE : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private STATE_LETTER_E _stateLetterE;

	private WMTweener _tweener;

	// CONSTRUCTOR
	public LetterE(
		WMTweener tweener,
		string id = "LetterE",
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
				ASSET.LetterE,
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
		_stateLetterE = STATE_LETTER_E.NONE;

		_tweener = tweener;
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		// Tweens are stopped before base disposal so a pending shrink cannot call back into a
		// disposed letter.
		_tweener.stop (this);

		base.dispose();
		
		_tweener = null;
	}
	
	// PRIVATE METHODS
	private void _setStateLetterE (STATE_LETTER_E state)
	{
		_stateLetterE = state;

		switch (_stateLetterE)
		{
			case STATE_LETTER_E.IN:			visible = true;	setAnimation(0, SPINE_ANIM.LetterE_letter_e, 1, false);		break;
			// Visibility is cleared only after the shrink completes, so the letter stays visible
			// while it scales down.
			case STATE_LETTER_E.OUT:		_tweener.tween(this, 0.2f, new Dictionary<string,float>() { { "scaleX", 0.0f }, { "scaleY", 0.0f}}, true, EASE.EASE_QUAD_IN).onComplete(this._onLeaveComplete);   
                break;
		}
	}
	
	public void enter(float scale) 
	{
		_tweener.stop (this);

		scaleX = scaleY = scale;
		_setStateLetterE (STATE_LETTER_E.IN);
	}
	
	public void leave() 
	{
		_setStateLetterE(STATE_LETTER_E.OUT);
	}

	// HANDLERS
	private void _onLeaveComplete(params object[] parameters)
	{
		visible = false;
	}
	
	// HANDLERS
	protected override void _handleAnimationEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		switch (e.Data.Name)
		{
			// Any other event name is ignored.
			case "Boing":	ConstantsLocalization.playSound(SOUND.A_boing);	break;
		}
	}
	
	// CLASSES
	private enum STATE_LETTER_E
	{
		NONE,
		IN,
		OUT
	}
}
