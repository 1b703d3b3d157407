/*
 * A jar element that picks its Spine animation from a private state. The constructor sets the idle
 * state for the jar's type, pick() starts the pluck animation, and the completion callback then
 * moves to the picked idle animation. Fades in and out go through the shared tweener, and a
 * finished fade-out hides the element.
 */
using System.Collections.Generic;
using Spine;

public class MasonJar : SpineAnimatedElement
{

	// PRIVATE VARIABLES
	private STATE_MASON_JAR _stateMasonJar;

	private TYPE_MASON_JAR _type;

	private WMTweener _tweener;
		
	// CONSTRUCTOR
	public MasonJar(
		WMTweener tweener,
		TYPE_MASON_JAR type,
		string id = "MasonJar",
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
				ASSET.MasonJar,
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
		_stateMasonJar = STATE_MASON_JAR.NONE;

		_type = type;

		_tweener = tweener;
		
		// Each type maps to its own idle state, so a new jar never stays in NONE.
		switch (type) 
		{
			case TYPE_MASON_JAR.APPLE:		_setStateMasonJar (STATE_MASON_JAR.APPLE_IDLE);			break;
			case TYPE_MASON_JAR.TOMATO:		_setStateMasonJar (STATE_MASON_JAR.TOMATO_IDLE);		break;
		}
	}
	
	// PUBLIC METHODS
	public override void dispose()
	{
		// Stops this element's tweens before the base disposes it; after _tweener is nulled, fade
		// calls must not follow.
		_tweener.stop (this);

		base.dispose();
		
		_tweener = null;
	}
	
	// PRIVATE METHODS
	private void _setStateMasonJar (STATE_MASON_JAR state)
	{
		_stateMasonJar = state;
		
		switch (_stateMasonJar)
		{
			case STATE_MASON_JAR.APPLE_IDLE:			setAnimation(0, SPINE_ANIM.MasonJar_apple_idle, 0, false);			break;
			case STATE_MASON_JAR.APPLE_PICK:			setAnimation(0, SPINE_ANIM.MasonJar_apple_pluck, 1, false);			break;
			case STATE_MASON_JAR.APPLE_PICKED_IDLE:		setAnimation(0, SPINE_ANIM.MasonJar_apple_endidle, 0, false);		break;
			case STATE_MASON_JAR.TOMATO_IDLE:			setAnimation(0, SPINE_ANIM.MasonJar_tomato_idle, 0, false);			break;
			case STATE_MASON_JAR.TOMATO_PICK:			setAnimation(0, SPINE_ANIM.MasonJar_tomato_pluck, 1, false);		break;
			case STATE_MASON_JAR.TOMATO_PICKED_IDLE:	setAnimation(0, SPINE_ANIM.MasonJar_tomato_endidle, 0, false);		break;
		}
	}

	/// <summary>
	/// Only the two pick states advance. For example, APPLE_PICK finishing leads to
	/// APPLE_PICKED_IDLE, while completions in the idle states are ignored.
	/// </summary>
	protected override void _handleAnimationComplete (AnimationState state, int trackIndex, int loop)
	{
		switch (_stateMasonJar)
		{
			case STATE_MASON_JAR.APPLE_PICK: _setStateMasonJar (STATE_MASON_JAR.APPLE_PICKED_IDLE);		break;
			case STATE_MASON_JAR.TOMATO_PICK: _setStateMasonJar (STATE_MASON_JAR.TOMATO_PICKED_IDLE);	break;
		}
	}

	/// <summary>
	/// Calling pick again restarts the pluck animation.
	/// </summary>
	public void pick ()
	{
		switch (_type) 
		{
			case TYPE_MASON_JAR.APPLE:	_setStateMasonJar (STATE_MASON_JAR.APPLE_PICK);		break;
			case TYPE_MASON_JAR.TOMATO:	_setStateMasonJar (STATE_MASON_JAR.TOMATO_PICK); 	break;
		}
	}

	private void _onLeaveComplete(params object[] parameters)
	{
		visible = false;
	}

	// ANIMATION
	public void enterFadeIn(float pAlpha) 
	{
		// Starting from zero makes the tween run from transparent up to pAlpha, for example 0 to
		// 1.
		alpha = 0;
		visible = true;
		
		_tweener.tween(this, 0.2f, new Dictionary<string,float>() 
		{
			{ "alpha", pAlpha }
		});
	}
	
	public void leaveFadeOut () 
	{
		// Hiding happens only after the tween completes, so the fade stays visible.
		_tweener.tween(this, 0.2f, new Dictionary<string,float>() { { "alpha", 0.0f }}).onComplete(this._onLeaveComplete);
	}
	
	// CLASSES
	private enum STATE_MASON_JAR
	{
		NONE,
		APPLE_IDLE,
		APPLE_PICK,
		APPLE_PICKED_IDLE,
		TOMATO_IDLE,
		TOMATO_PICK,
		TOMATO_PICKED_IDLE
	}
	
	public enum TYPE_MASON_JAR
	{
		APPLE,
		TOMATO
	}
}
