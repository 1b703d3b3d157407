/*
 * Wraps an Element built from an asset whose children hold an Animator and, if present, an
 * AnimationListener, so animations can be played, restarted, sped up or stopped by name or by ANIM
 * value. When the listener fires, the subclass hook _onAnimationEvent runs first and then the
 * public eventDelegate.
 */
using UnityEngine;

public class AnimatedElement : SpriteElement
{
	public delegate void AnimationListenerDelegate();

	protected Animator _animator;
	private AnimationListener _animListener;
	
	public AnimationListenerDelegate eventDelegate;

	public AnimatedElement (ASSET asset, string id="", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1, float scaleX=0, float scaleY=0, float scaleZ=0) : base(asset, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Both lookups search the asset's children, so an asset without an AnimationListener never
		// raises animation events.
		_animator = _root.GetComponentInChildren<Animator>();
		_animListener = _root.GetComponentInChildren<AnimationListener>();

		if(_animListener != null) {
			_animListener.listener = new AnimationListener.AnimationEventListener(_animationEvent);
		}
	}

	override public void dispose()
	{	
		_animator = null;
		eventDelegate = null;

		base.dispose();
	}

	public AnimatedElement setSpriterSortingLayer(int pLayer) {
		// Passing true includes inactive children, so hidden sprites also get the new layer.
		SpriteRenderer[] sprites = _root.GetComponentsInChildren<SpriteRenderer>(true);

		foreach(SpriteRenderer sprite in sprites) {
			sprite.sortingLayerID = pLayer;
		}
		return this;
	}

	public AnimatedElement setSpriterSortingLayer(string pLayer) {
		SpriteRenderer[] sprites = _root.GetComponentsInChildren<SpriteRenderer>(true);
		foreach(SpriteRenderer sprite in sprites) {
			sprite.sortingLayerName = pLayer;
		}
		return this;
	}

	public virtual AnimatedElement animate(string pAnim) 
	{
		_animator.enabled = true;
		// Playing on layer 0 at normalized time 0 always restarts the clip, even if it is already
		// running.
		_animator.Play(pAnim, 0, 0);
		
		return this;
	}

	public AnimatedElement stopAnimation() {
		// Disabling the Animator freezes the current pose; animate re-enables it.
		if (_animator != null)
			_animator.enabled = false;
		return this;
	}

	public virtual AnimatedElement setAnimationSpeed(float pSpeed) {
		_animator.speed = pSpeed;
		return this;
	}

	public virtual AnimatedElement animate(ANIM pAnim)
	{
		// ANIM.NONE leaves whatever is currently playing untouched.
		if(pAnim == ANIM.NONE) 
			return this;
		else
			return animate(SoltaRa.instance.assets.getAnimationString(pAnim));
	}

	private void _animationEvent() {
		// The subclass hook runs before any external delegate.
		_onAnimationEvent();
		if (eventDelegate != null)
			eventDelegate();
	}

	protected virtual void _onAnimationEvent () {}

}
