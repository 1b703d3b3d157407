/*
 * A Spine letter H with the same enter and leave pattern as the other letter elements but no sound
 * event: enter stops running tweens, sets a uniform scale, shows the letter and plays its
 * animation once; leave shrinks it to zero over 0.2s and hides it when done.
 */
using System.Collections.Generic;
using Spine;

public class LetterH : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private STATE_LETTER_H _stateLetterH;

	private WMTweener _tweener;

	// CONSTRUCTOR
	public LetterH(
		WMTweener tweener,
		string id = "LetterH",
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
				ASSET.LetterH,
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
		_stateLetterH = STATE_LETTER_H.NONE;

		_tweener = tweener;
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		_tweener.stop (this);

		base.dispose();
		
		_tweener = null;
	}
	
	// PRIVATE METHODS
	private void _setStateLetterH (STATE_LETTER_H state)
	{
		_stateLetterH = state;

		switch (_stateLetterH)
		{
			case STATE_LETTER_H.IN:			visible = true;	setAnimation(0, SPINE_ANIM.LetterH_letter_h, 1, false);		break;
			case STATE_LETTER_H.OUT:		_tweener.tween(this, 0.2f, new Dictionary<string,float>() { { "scaleX", 0.0f }, { "scaleY", 0.0f}}, true, EASE.EASE_QUAD_IN).onComplete(this._onLeaveComplete); 
                break;
		}
	}
	
	public void enter(float scale) 
	{
		// Stopping first means a leave still in progress cannot shrink the freshly entered letter
		// back to zero.
		_tweener.stop (this);

		scaleX = scaleY = scale;
		_setStateLetterH (STATE_LETTER_H.IN);
	}
	
	public void leave() 
	{
		_setStateLetterH(STATE_LETTER_H.OUT);
	}
	
	// HANDLERS
	private void _onLeaveComplete(params object[] parameters)
	{
		// Reached only through the OUT tween's completion callback.
		visible = false;
	}
	
	// CLASSES
	private enum STATE_LETTER_H
	{
		NONE,
		IN,
		OUT
	}
}
