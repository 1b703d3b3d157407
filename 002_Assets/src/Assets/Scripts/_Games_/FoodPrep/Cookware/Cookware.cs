/*
 * Base class for RFID-tracked cookware sprites. They enter by dropping in, scaling in or appearing
 * in place, and leave by lifting away. Each enter method records its type, resets the transform
 * and stops running tweens before it starts. Subclasses can then branch on _enterType inside
 * _handleEnterComplete. All motion runs on the shared WMTweener passed in, and dispose stops this
 * element's tweens before releasing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cookware : RFIDElement
{
	public enum ENTER_TYPE
	{
		NONE,
		DROP,
		SCALE_IN,
		APPEAR
	}
	
	public enum LEAVE_TYPE
	{
		NONE,
		LIFT,
		SCALE_OUT,
	}
	
	protected Cookware.ENTER_TYPE _enterType;
	protected Cookware.LEAVE_TYPE _leaveType;
	
	protected WMTweener _tweener;
	
	/// <summary>
	/// Added to the drop target so a subclass can nudge where its sprite lands; both default to 0.
	/// </summary>
	protected float _landOffsetX;
	protected float _landOffsetY;
	
	protected bool _flagSFXEnabled;
	
	public Cookware(Hardware hardware, WMTweener tweener, TOY_ITEM toyItem, SPRITE sprite, string id = "Cookware", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1, float scaleY = 1, float scaleZ = 1) : base(hardware, toyItem, ASSET.BasicSprite, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_tweener = tweener;
		
		_enterType = ENTER_TYPE.NONE;
		_leaveType = LEAVE_TYPE.NONE;
		
		_landOffsetX = 0;
		_landOffsetY = 0;
	}
	
	public override void dispose()
	{
		_tweener.stop(this);
		
		base.dispose();
		_tweener = null;
	}

	public void enterDrop(float x = 0, float y = 0, float z = -0.1f, float pScale = 1, bool pIdle = true)
	{
		_enterType = ENTER_TYPE.DROP;
		_reset();
		
		pos.x = x + _landOffsetX;
		// Starts 1000 units off the target in y and tweens back over 0.375s; for example y=20 with
		// offset 0 starts at -980 and ends at 20.
		pos.y = y + _landOffsetY - 1000;
		pos.z = z;
		scale = pScale;
		visible = true;
		render();
		_tweener.tween(this, 0.375f, new Dictionary<string, float>(){ {"y", y + _landOffsetY} }, true, EASE.EASE_QUAD_OUT, 0f, string.Empty).onComplete(_handleEnterComplete);
		// idle runs immediately, before the drop tween has finished.
		if (pIdle)
		{
			idle();
		}
	}

	public void enterScaleIn(float scale)
	{
		_enterType = ENTER_TYPE.SCALE_IN;
		_reset();
		
		// Overrides the scale of 1 that _reset just set, so the tween grows both axes from 0 to
		// the given scale.
		scaleX = scaleY = 0;
		visible = true;
		render();
		_tweener.tween(this, 0.3f, new Dictionary<string, float>(){ {"scaleX", scale}, {"scaleY", scale} }, true, EASE.EASE_QUAD_OUT, 0f, string.Empty).onComplete(_handleEnterComplete);
	}
	
	public void enterAppear(float pX, float pY, float pScale)
	{
		_enterType = ENTER_TYPE.APPEAR;
		_reset();
		x = pX;
		y = pY;
		scale = pScale;
		
		visible = true;
		render();
		// Nothing is tweened here, so the completion handler runs synchronously inside this call.
		_handleEnterComplete();
	}

	public void leaveLift()
	{
		_leaveType = LEAVE_TYPE.LIFT;
		// Unlike the enter methods, this does not call _reset, so the lift starts from wherever
		// the element currently is.
		_tweener.tween(this, 0.375f, new Dictionary<string, float>(){ {"y", -1000} }, false, EASE.EASE_QUAD_IN, 0, "y").onComplete(_handleLeaveComplete);
	}

	/// <summary>
	/// Returns the transform to the origin at z -0.1, then stops this element's tweens so an
	/// earlier enter or leave can't complete later and overwrite the new state.
	/// </summary>
	private void _reset()
	{
		scaleX = scaleY = 1;
		x = 0;
		y = 0;
		z = -0.1f;
		rotation = 0;
		
		_tweener.stop(this);
	}
	
	public virtual void idle()
	{
	}
}
