/*
 * A Spine letter element that can bounce in as one of four letters, C, M, F or S, each with its
 * own animation, at a given uniform scale. Each enter stops running tweens first, so a shrink
 * still in progress from leave cannot undo the new scale. leave shrinks the letter to zero and
 * hides it once the shrink completes, and a "Boing" Spine event plays a sound.
 */
using System.Collections.Generic;
using Spine;

public class LetterC : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private STATE_LETTER_C _stateLetterC;

	private WMTweener _tweener;

	// CONSTRUCTOR
	public LetterC(
		WMTweener tweener,
		string id = "LetterC",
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
				ASSET.LetterC,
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
		_stateLetterC = STATE_LETTER_C.NONE;

		_tweener = tweener;
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		base.dispose();
		
		_tweener = null;
	}
	
	// PRIVATE METHODS
	private void _setStateLetterC (STATE_LETTER_C state)
	{
		_stateLetterC = state;

		switch (_stateLetterC)
		{
			// Each IN state shows the letter and plays its bounce once at normal speed.
			case STATE_LETTER_C.IN_C:			visible = true;	setAnimation(0, SPINE_ANIM.LetterC_letter_c_bounce, 1, false);		break;
			case STATE_LETTER_C.IN_M:			visible = true;	setAnimation(0, SPINE_ANIM.LetterC_letter_m_bounce, 1, false);		break;
			case STATE_LETTER_C.IN_F:			visible = true;	setAnimation(0, SPINE_ANIM.LetterC_letter_f_bounce, 1, false);		break;
			case STATE_LETTER_C.IN_S:			visible = true; setAnimation(0, SPINE_ANIM.LetterC_letter_s_bounce, 1, false);		break;
			// OUT is a 0.2s quad ease-in shrink to zero; visibility is cleared only in
			// _onLeaveComplete once the shrink finishes.
			case STATE_LETTER_C.OUT:			_tweener.tween(this, 0.2f, new Dictionary<string,float>() { { "scaleX", 0.0f }, { "scaleY", 0.0f}}, true, EASE.EASE_QUAD_IN).onComplete(this._onLeaveComplete);
                break;
		}
	}

	public void enterC(float scale) 
	{
		_tweener.stop (this);

		scaleX = scaleY = scale;
		_setStateLetterC (STATE_LETTER_C.IN_C);
	}
	
	public void enterM(float scale) 
	{
		_tweener.stop (this);

		scaleX = scaleY = scale;
		_setStateLetterC (STATE_LETTER_C.IN_M);
	}
	
	public void enterF(float scale) 
	{
		_tweener.stop (this);

		scaleX = scaleY = scale;
		_setStateLetterC (STATE_LETTER_C.IN_F);
	}
	
	public void enterS(float scale) 
	{
		_tweener.stop (this);

		scaleX = scaleY = scale;
		_setStateLetterC (STATE_LETTER_C.IN_S);
	}
	
	public void leave() 
	{
		_setStateLetterC(STATE_LETTER_C.OUT);
	}

	// HANDLERS
	private void _onLeaveComplete(params object[] parameters)
	{
		// Called by the OUT tween when the shrink finishes.
		visible = false;
	}

	// HANDLERS
	protected override void _handleAnimationEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		// Only the "Boing" event plays the boing sound; other event names are ignored.
		switch (e.Data.Name)
		{
			case "Boing":	ConstantsLocalization.playSound(SOUND.A_boing);	break;
		}
	}
	
	// CLASSES
	private enum STATE_LETTER_C
	{
		NONE,
		IN_C,
		IN_M,
		IN_F,
		IN_S,
		OUT
	}
}
