/*
 * Runs the tomato food item with a front and a back TomatoAnimation layer, switching Spine
 * animations through a state machine. Idle shows only the front layer and holds the back one
 * still. The slice states show both layers so the halves play together, along with a soft slice
 * sound. The base slice hook enters SLICE and the public perform and set methods enter the other
 * states. When the front layer finishes SANDWICH_FALL, the state moves on to SANDWICH_IDLE, and
 * every state change ends with a render.
 */
using UnityEngine;
using System.Collections.Generic;

public class TomatoFood : Food
{
	private enum STATE_TOMATO
	{
		NONE,
		IDLE,
		SLICE,
		SLICE_LONG_BACK,
		SLICE_LONG_FRONT,
		SEEDS,
		PLATE_IDLE,
		SANDWICH_FALL_PLATE,
		SANDWICH_FALL,
		SANDWICH_IDLE,
	}

	private STATE_TOMATO _stateTomato;

	public TomatoFood(WMTweener tweener, string id = "Tomato", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1, float scaleY = 1, float scaleZ = 1) : base(tweener, TOY_ITEM.TOMATO, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_shadowOffsetY = 40;

		// Both layers use the same asset, with the front at z -0.01 and the back at 0.01; only
		// front completions are listened to, and dispose removes that handler.
		_frontAnimation = new TomatoAnimation(this, "TomatoAnimation", 0, 0, -.01f, 0, 0, 0, .5f);
		_backAnimation = new TomatoAnimation(this, "TomatoAnimation", 0, 0, .01f, 0, 0, 0, .5f);
		_food.addElement(_frontAnimation);
		_food.addElement(_backAnimation);
		_frontAnimation.skeletonAnimation.state.Complete += _handleFrontAnimationComplete;

		_stateTomato = STATE_TOMATO.NONE;
		_setStateTomato(STATE_TOMATO.IDLE);
	}

	override public void dispose()
	{
		_frontAnimation.skeletonAnimation.state.Complete -= _handleFrontAnimationComplete;
		base.dispose();
	}

	private void _setStateTomato(STATE_TOMATO state)
	{
		_stateTomato = state;
		switch (_stateTomato)
		{
			case TomatoFood.STATE_TOMATO.IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Tomato_Idle, 1, true, true);
				// The hidden back layer is put to its setup pose with a time scale of 0, so it
				// does not advance while hidden.
				_backAnimation.setToSetupPose();
				_backAnimation.timeScale = 0;
				break;
			case TomatoFood.STATE_TOMATO.SLICE:
				_frontAnimation.visible = true;
				_backAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Tomato_Slice_Front, 1, false, true);
				_backAnimation.setAnimation(0, SPINE_ANIM.Tomato_Slice_Back, 1, false, true);
				ConstantsLocalization.playSound(SOUND.A_slice_soft);
				break;
			case TomatoFood.STATE_TOMATO.SLICE_LONG_FRONT:
				_frontAnimation.visible = true;
				_backAnimation.visible = true;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Tomato_Slice_Front_LONG, 1, false, false);
				// The back layer gets its long slice with 0 as the third argument here, and
				// SLICE_LONG_BACK sets the same animation again with 1.
				_backAnimation.setAnimation(0, SPINE_ANIM.Tomato_Slice_Back_LONG, 0, false, false);
				ConstantsLocalization.playSound(SOUND.A_slice_soft);
				break;
			case TomatoFood.STATE_TOMATO.SLICE_LONG_BACK:
				_frontAnimation.visible = true;
				_backAnimation.visible = true;
				_backAnimation.setAnimation(0, SPINE_ANIM.Tomato_Slice_Back_LONG, 1, false, false);
				break;
			case TomatoFood.STATE_TOMATO.SEEDS:
				// Only the back layer changes, and visibility stays as the previous state left it.
				_backAnimation.setAnimation(0, SPINE_ANIM.Tomato_Idle_Back_SEEDS, 1, false, false);
				break;
			case TomatoFood.STATE_TOMATO.PLATE_IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Tomato_plate_only, 0, false, true);
				break;
			case TomatoFood.STATE_TOMATO.SANDWICH_FALL_PLATE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Tomato_sandwich_land, 1, false, false);
				break;
			case TomatoFood.STATE_TOMATO.SANDWICH_IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Tomato_sandwich_idle, 0, false, true);
				break;
			case TomatoFood.STATE_TOMATO.SANDWICH_FALL:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Tomato_sandwich_land_noplate, 1, false, true);
				break;
		}
		render();
	}

	public void scaleDownThenUpToIdle( )
	{
		// Shrinks to zero over 0.3 s and then hands over to scaleUpToIdle.
		_tweener.tween(this, .3f, new Dictionary<string, float>{{"scaleX", 0}, {"scaleY", 0}}, true, EASE.EASE_QUAD_IN).onComplete(scaleUpToIdle );
	}

	public void scaleUpToIdle( )
	{
		// Idle is set first, and then the scale targets wobble about 1: 1.05 by 0.95 over 0.125 s,
		// then 0.975 by 1.025 over 0.125 s, then scaleY 1 over 0.25 s. These tweens pass false as
		// the fourth argument, where the other tweens here pass true.
		_setStateTomato(STATE_TOMATO.IDLE);
		_tweener.tween(this, .125f, new Dictionary<string, float>{{"scaleX", 1.05f}, {"scaleY", .95f}}, false, EASE.EASE_QUAD);
		_tweener.tween(this, .125f, new Dictionary<string, float>{{"scaleX", .975f}, {"scaleY", 1.025f}}, false, EASE.EASE_QUAD);
		_tweener.tween(this, .25f, new Dictionary<string, float>{{"scaleY", 1f}}, false, EASE.EASE_QUAD);
	}

	override protected void _slice()
	{
		// The base slice hook lands here and plays the short front and back slice with its sound.
		_setStateTomato(STATE_TOMATO.SLICE);
	}

	public void performLongSliceFront()
	{
		_setStateTomato(STATE_TOMATO.SLICE_LONG_FRONT);
	}

	public void performLongSliceBack()
	{
		_setStateTomato(STATE_TOMATO.SLICE_LONG_BACK);
	}

	public void performSeeds()
	{
		_setStateTomato(STATE_TOMATO.SEEDS);
	}

	public void setPlateIdle()
	{
		_setStateTomato(STATE_TOMATO.PLATE_IDLE);
	}

	public void performSandwichFall()
	{
		_setStateTomato(STATE_TOMATO.SANDWICH_FALL);
	}

	public void performSandwichFallPlate()
	{
		_setStateTomato(STATE_TOMATO.SANDWICH_FALL_PLATE);
	}

	private void _handleFrontAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// Matches on the stored state, not the animation name, so only the end of SANDWICH_FALL
		// advances, to SANDWICH_IDLE; SANDWICH_FALL_PLATE stays on its landing animation.
		switch (_stateTomato)
		{
			case TomatoFood.STATE_TOMATO.SANDWICH_FALL:
				_setStateTomato(STATE_TOMATO.SANDWICH_IDLE);
				break;
		}
	}
}
