/*
 * Draws a spinning burst-glow sprite that grows in, pulses, and shrinks away, using a shared
 * tweener. It is built transparent at scale 0. doStartTween grows it to full size and, on
 * completion, hands off to _doGrowFadeAndShrinkTween. That method issues a shrink-and-dim tween
 * and then a restore tween whose completion calls the same method again, so the pulse loops.
 * doEndTween shrinks it to nothing, and update spins it every frame regardless of the tweens.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------------------------------------
//  CLASS: TrophyRewardGlow
//--------------------------------------------------------------------------
public class TrophyRewardGlow : SpriteElement
{

	//------------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------------
	WMTweener _tweener;
	/// <summary>
	/// Rotation added per second; zero skips the spin.
	/// </summary>
	private float _rotationalVelocity;

	//------------------------------------------------------------------------
	// GETTER & SETTERS
	//------------------------------------------------------------------------

	//------------------------------------------------------------------------
	// PUBLIC FUNCTIONS
	//------------------------------------------------------------------------

	//---------------------------------------------------
	// CONSTRUCTOR
	//---------------------------------------------------
	
	// The class's constructor method.
	public TrophyRewardGlow( WMTweener pTweener, float pRotationalVelocity, float pX=0, float pY=0, float pZ=0.1f)
	: base( ASSET.NONE, SPRITE.lt_k_effect_burst_glow, "TrophyRewardGlow", pX, pY, pZ)
	{
		_tweener = pTweener;
		_rotationalVelocity = pRotationalVelocity;
		scale = 0.0f;
		alpha = 0.0f;

		render();
	}//END constructor
	
	
	//---------------------------------------------------
	// DEALLOCATOR
	//---------------------------------------------------
	
	public override void dispose()
	{
		// Stops this element's tweens before teardown, so the looping onComplete chain cannot fire
		// on a disposed element.
		_tweener.stop( this );
		base.dispose();
		_tweener = null;
	}//END dispose
	
	
	//---------------------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------------------
	
	public override void update( float dt )
	{
		base.update( dt );

		// Example: a velocity of 30 at a 1/60 s frame adds 0.5 to rotation.
		if( _rotationalVelocity != 0 )
			rotation += _rotationalVelocity*dt;
	}//END update

	//---------------------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------------------
	private void _doGrowFadeAndShrinkTween( params object[] pParams )
	{
		// Each half of the pulse takes 0.5 s: down to scale 0.75 and alpha 0.5, then back to 1 and
		// 1. The second tween's completion re-enters this method, so the loop runs until the
		// tweens are stopped. The params argument matches the onComplete callback shape and is not
		// read.
		_tweener
			.tween( this, 0.5f, new Dictionary<string, float>(){ {"scale",0.75f}, {"alpha",0.5f} }, true, EASE.EASE_QUAD);
		_tweener.tween( this, 0.5f, new Dictionary<string, float>(){ {"scale",1.0f}, {"alpha",1.0f} }, false, EASE.EASE_QUAD)
			.onComplete( _doGrowFadeAndShrinkTween );
	}//END _doGrowFadeAndShrinkTween


	public void doEndTween( )
	{
		// Goes to scale 0 and alpha 0 over 0.25 s with ease-in, speeding up as it vanishes.
		_tweener
			.tween( this, 0.25f, new Dictionary<string, float>(){ {"scale",0.0f}, {"alpha",0.0f} }, true, EASE.EASE_QUAD_IN );
	}//END doEndTween

	public void doStartTween( )
	{
		// Grows from the current scale and alpha to full over 0.25 s, easing out, then starts the
		// pulse loop.
		_tweener
			.tween( this, 0.25f, new Dictionary<string, float>(){ {"scale",1.0f}, {"alpha",1.0f} }, true, EASE.EASE_QUAD_OUT )
			.onComplete( _doGrowFadeAndShrinkTween );
	}//END doStartTween
	
	//------------------------------------------------------------------------
	// EVENT HANDLERS
	//------------------------------------------------------------------------


	//------------------------------------------------------------------------
	// INTERNAL CLASSES / ENUMS / STRUCTS
	//------------------------------------------------------------------------

}//END CLASS
