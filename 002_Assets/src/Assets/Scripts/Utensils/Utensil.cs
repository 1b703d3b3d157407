/*
 * Base for RFID-linked utensils that pop in and out through scale tweens and are drawn at a base
 * position plus an offset that subclasses animate. enter clears the offsets, places the utensil,
 * drops its scale to 0 and tweens it to 1 over 0.2 s with quad easing, then calls
 * _handleEnterComplete. leave tweens the scale back to 0 and calls _handleLeaveComplete. render
 * rebuilds the total position and rotation only when a dirty flag is set. On every call it
 * recomputes the color from the parent's and renders the children.
 */
using UnityEngine;
using System.Collections.Generic;


public class Utensil : RFIDElement 
{
	//--------------------------------------
	// ENUM
	//--------------------------------------

	public enum ENTER_TYPE
	{
		NONE,
		DEFAULT
	};
	
	public enum LEAVE_TYPE
	{
		NONE,
		DEFAULT
	};

	
	//--------------------------------------
	// MEMBERS
	//--------------------------------------
	
	protected ENTER_TYPE _enterType;
	protected LEAVE_TYPE _leaveType;
	protected WMTweener _tweener;
	
	/// <summary>
	/// Created by subclasses; this class only releases it in dispose.
	/// </summary>
	protected SpineAnimatedElement _utensilAnimation;
	
	/// <summary>
	/// Totals are derived in render as _pos and the rotation angles plus the alternate offsets; the
	/// alternate points are what subclasses animate.
	/// </summary>
	protected WMPoint _totalPos;
	protected WMPoint _totalRotation;
	protected WMPoint _alternatePos;
	protected WMPoint _alternateRotation;
	
	/// <summary>
	/// Elapsed idle time used by subclasses as the phase of their motion; _resetPos sets it back to
	/// 0.
	/// </summary>
	protected float _alternateTime;

	//--------------------------------------
	// GETTERS / SETTERS
	//--------------------------------------
	
	public float alternatePosY { get { return _alternatePos.y; } set { _alternatePos.y = value; } }
	public float alternateRotationZ { get { return _alternateRotation.z; } set { _alternateRotation.z = value; } }
	
	//--------------------------------------
	// CONSTRUCTOR
	//--------------------------------------
	
	public Utensil(WMTweener tweener, TOY_ITEM toyItem, SPRITE sprite, string id = "Utensil", float x = 0, float y = 0, float z = 0, 
	               float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1, 
	               float scaleY = 1, float scaleZ = 1) :
		base(null, toyItem, ASSET.BasicSprite, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_tweener = tweener;
		
		_enterType = ENTER_TYPE.NONE;
		_leaveType = LEAVE_TYPE.NONE;
		_totalPos = new WMPoint();
		_totalRotation = new WMPoint();
		_alternatePos = new WMPoint();
		_alternateRotation = new WMPoint();
		_alternateTime = 0;
	}
	
	//--------------------------------------
	// DISPOSE
	//--------------------------------------
	
	public override void dispose()
	{
		// Tweens on this element are stopped before the base dispose runs and before the
		// references are dropped.
		_tweener.stop(this);
		base.dispose();
		_utensilAnimation = null;
		_tweener = null;
		_totalPos = null;
		_totalRotation = null;
		_alternatePos = null;
		_totalRotation = null;
	}
	
	//--------------------------------------
	// PUBLIC METHODS
	//--------------------------------------
	
	
	public virtual void enter(float x, float y, float rotation)
	{
		// _reset stops running tweens and clears the offsets, then _resetPos places the utensil at
		// (x, y) with z = -1. Scale is then forced to 0 and rendered once, so the tween grows it
		// from nothing.
		_enterType = ENTER_TYPE.DEFAULT;
		_reset();
		_resetPos(x, y);
		rotationZ = rotation;
		scaleX = scaleY = 0;
		visible = true;
		render();
		_tweener.tween(this, 0.2f, new Dictionary<string, float>{{"scaleX", 1}, {"scaleY", 1}}, true, EASE.EASE_QUAD).onComplete(_handleEnterComplete);
	}
	
	
	public virtual void leave()
	{
		_leaveType = LEAVE_TYPE.DEFAULT;
		_tweener.tween(this, 0.2f, new Dictionary<string, float>{{"scaleX", 0}, {"scaleY", 0}}, true, EASE.EASE_QUAD).onComplete(_handleLeaveComplete);
	}
	

	//--------------------------------------
	// PROTECTED METHODS
	//--------------------------------------
	
	
	protected void _reset()
	{
		scaleX = scaleY = 1;
		_resetPos();
		_tweener.stop(this);
	}
	
	/// <summary>
	/// The default z of -1 is used both by _reset and by enter.
	/// </summary>
	protected void _resetPos(float pX = 0, float pY = 0, float pZ = -1)
	{
		_alternatePos.to(0, 0, 0);
		_alternateRotation.to(0, 0, 0);
		
		
		_alternateTime = 0;
		
		_pos.x = pX;
		_pos.y = pY;
		_pos.z = pZ;
	}
	
	
	public override void render()
	{		
		// All point dirty flags are folded into _dirty and cleared together before the totals are
		// recomputed, so one change causes one rebuild.
		_dirty = _dirty || _pos.dirty || _alternatePos.dirty || _totalPos.dirty
		|| _alternateRotation.dirty || _totalRotation.dirty;
		
		if (_dirty)
		{
			_totalRotation.dirty = _alternateRotation.dirty = _totalPos.dirty = _alternatePos.dirty = _pos.dirty = _dirty = false;
			
			_totalPos.x = _pos.x + _alternatePos.x;
			_totalPos.y = _pos.y + _alternatePos.y;
			_totalPos.z = _pos.z + _alternatePos.z;
			_totalRotation.x = rotationX + _alternateRotation.x;
			_totalRotation.y = rotationY + _alternateRotation.y;
			_totalRotation.z = rotationZ + _alternateRotation.z;
			
			// The y axis and every rotation angle are negated. Example: _pos.y 200 with an offset
			// y of 50 and offsetY 0 gives a local y of -250.
			_rootTransform.localPosition = new Vector3(_totalPos.x + offsetX, -(_totalPos.y + offsetY), _totalPos.z + offsetZ);
			_rootTransform.localRotation = Quaternion.Euler(new Vector3(-_totalRotation.x, -_totalRotation.y, -_totalRotation.z));
			_rootTransform.localScale = new Vector3(scaleX * _overrideScaleX, scaleY * _overrideScaleY, 1);
			_postRender();
		}
		
		// Color runs on every call, even when nothing is dirty. Each channel is multiplied by the
		// parent's result, so an own alpha of 0.5 under a parent alpha of 0.5 gives 0.25.
		_multipliedColor.r = _color.r;
		_multipliedColor.g = _color.g;
		_multipliedColor.b = _color.b;
		_multipliedColor.a = _color.a;
		
		if (_parent != null)
		{
			_multipliedColor.r *= _parent.multipliedColor.r;
			_multipliedColor.g *= _parent.multipliedColor.g;
			_multipliedColor.b *= _parent.multipliedColor.b;
			_multipliedColor.a *= _parent.multipliedColor.a;
		}
		
		_applyColor();
		
		// Children render after _multipliedColor is updated, so they multiply by this frame's
		// value.
		foreach(Element child in _children)
		{
			child.render();
		}
		
		// The GameObject's active state follows visible on every render.
		if (_root != null)
		{
			_root.SetActive(visible);
		}
	}
}
