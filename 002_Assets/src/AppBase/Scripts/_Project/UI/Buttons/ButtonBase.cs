/*
 * Sizes a hit box at construction, adding a trigger BoxCollider when the asset brings no collider.
 * It listens to the shared input events until dispose. Every mouse event re-tests whether the
 * pointer is over the button. A press over the button scales it down and marks it pressed. The
 * matching release scales it back, and clicks only if the pointer is still over the button. The
 * pressed flag links the press to the release, and disable clears it. Subclasses change the hit
 * size and the rendering through the virtual members.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite button, the sprite twin of SpineAnimatedButton: pressed and released over its hit box
/// while enabled, it plays its click sound
/// and dispatches DOWN, CLICK and UP on its own dispatcher.
/// </summary>
public class ButtonBase : SpriteElement
{
	protected WMTweener _tweener;
	public SOUND clickSoundOverride;

	private WMEventDispatcher _dispatcher;
	private WMDictionary<string, object> _dispatchData;
	private WMRect _hitRect;
	private bool _flagEnabled;
	private bool _flagPressed;
	private bool _flagContainsInput;

	public ButtonBase(WMTweener tween, ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE, string id = "ButtonBase",
		float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_tweener = tween;
		_dispatcher = new WMEventDispatcher();
		_dispatchData = new WMDictionary<string, object>();
		_dispatchData.Add("button", this);
		// the hit box: the custom size, else the sprite's; a collider the asset brings sizes it instead
		_hitRect = new WMRect(0, 0, _customHitWidth != 0 ? _customHitWidth : width, _customHitHeight != 0 ? _customHitHeight : height);
		// A zero-size box gets no collider, which leaves _colliders empty, and then _isUnder
		// always returns false.
		if (_colliders.Length == 0 && _hitRect.width != 0 && _hitRect.height != 0)
		{
			BoxCollider collider = _root.AddComponent<BoxCollider>();
			collider.size = new Vector3(_hitRect.width, _hitRect.height, 0.1f);
			collider.isTrigger = true;
			// Re-read so that enable, disable and the hit test include the new collider.
			_colliders = _root.GetComponentsInChildren<Collider>();
		}
		else if (_colliders.Length > 0)
		{
			// Collider bounds are in world units. Dividing by the lossy scale stores a local size,
			// which _isUnder multiplies back by the current scale. For example, bounds 200 wide at
			// a lossy scale of 2 store a width of 100.
			_hitRect.width = _colliders[0].bounds.size.x / Mathf.Abs(_rootTransform.lossyScale.x);
			_hitRect.height = _colliders[0].bounds.size.y / Mathf.Abs(_rootTransform.lossyScale.y);
		}

		enable();
		// This subscription is removed in dispose; without that, the shared input would keep
		// calling a disposed button.
		SoltaRa.instance.input.inputEvent += _onEventInput;
	}

	public override void dispose()
	{
		// Tweens are stopped and input is unsubscribed before base.dispose, so nothing touches the
		// button's objects after they are released.
		_tweener.stop(this);
		disable();
		SoltaRa.instance.input.inputEvent -= _onEventInput;
		_dispatcher.dispose();
		base.dispose();
		_dispatcher = null;
		_dispatchData = null;
	}

	public WMEventDispatcher dispatcher
	{
		get { return _dispatcher; }
	}

	/// <summary>Whether the pointer was over this button at its last move.</summary>
	public bool containsInput
	{
		get { return _flagContainsInput; }
	}

	public void enable()
	{
		_flagEnabled = true;
		foreach (Collider collider in _colliders)
			collider.enabled = true;
	}

	public void disable()
	{
		_flagEnabled = false;
		// Clearing pressed means a release that comes after disabling does not click.
		_flagPressed = false;
		foreach (Collider collider in _colliders)
			collider.enabled = false;
	}

	protected virtual float _customHitWidth
	{
		get { return 0; }
	}

	protected virtual float _customHitHeight
	{
		get { return 0; }
	}

	/// <summary>Whether the pointer is over this button and nothing nearer takes it.</summary>
	private bool _isUnder(WMPointer pPointer)
	{
		if (!_flagEnabled || pPointer == null || pPointer.consumed || _colliders.Length == 0)
			return false;
		WMPoint point = pPointer.viewportAtZ(0);
		Vector3 scale = _rootTransform.lossyScale;
		float width = _hitRect.width * Mathf.Abs(scale.x);
		float height = _hitRect.height * Mathf.Abs(scale.y);
		// The rect is centred on the root position, with y negated to match viewport y. A stored
		// width of 100 at a lossy scale of 0.5 becomes 50, spanning 25 on each side of the root's
		// x.
		WMRect scaled = new WMRect(_rootTransform.position.x - width * 0.5f, -_rootTransform.position.y - height * 0.5f, width, height);
		if (!scaled.containsWMPoint(point))
			return false;

		RaycastHit hit;
		// The ray starts at z -100 and travels along +z on the root's layer only. The first
		// collider it hits must be one of this button's own; another collider on that layer, hit
		// first, takes the click.
		if (!Physics.Raycast(new Vector3(point.x, -point.y, -100), Vector3.forward, out hit, Mathf.Infinity, 1 << _root.layer))
			return false;
		return System.Array.IndexOf(_colliders, hit.collider) >= 0;
	}

	protected virtual void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (pInput != INPUT_TYPE.MOUSE)
			return;
		// This is updated on every mouse phase, including moves, so containsInput reflects the
		// latest event.
		_flagContainsInput = _isUnder(pPointer);
		switch (pPhase)
		{
			case INPUT_PHASE.DOWN:
				if (_flagContainsInput)
				{
					_flagPressed = true;
					_renderDown();
					_dispatch(EVENT.DOWN);
				}
				break;
			case INPUT_PHASE.UP:
				// A release is ignored unless this button received the press.
				if (!_flagPressed)
					break;
				_flagPressed = false;
				// The button scales back even when released away from it.
				_renderReturnUp();
				if (_flagContainsInput)
				{
					// CLICK is dispatched inside _click, before UP.
					_click();
					_dispatch(EVENT.UP);
				}
				break;
		}
	}

	protected virtual void _click()
	{
		// A sound plays only when an override is set.
		if (clickSoundOverride != SOUND.NONE)
			ConstantsLocalization.playSound(clickSoundOverride);
		_dispatch(EVENT.CLICK);
	}

	private void _dispatch(EVENT pId)
	{
		// The same dictionary is passed each time and becomes the event's data directly, so every
		// event carries "button" set to this button.
		_dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(pId, _dispatchData));
	}

	protected virtual void _renderUp()
	{
	}

	protected virtual void _renderDown()
	{
		// Shrinks the button to 0.9 over 0.15 seconds while it is pressed.
		_tweener.tween(this, 0.15f, new Dictionary<string, float>() { { "scale", 0.9f } }, true, EASE.EASE_QUAD_OUT);
	}

	protected virtual void _renderReturnUp()
	{
		_tweener.tween(this, 0.15f, new Dictionary<string, float>() { { "scale", 1f } }, true, EASE.EASE_QUAD_OUT);
		// The _renderUp hook runs once the tween back to full size has started.
		_renderUp();
	}

	protected virtual void _renderDisabled()
	{
	}
}
