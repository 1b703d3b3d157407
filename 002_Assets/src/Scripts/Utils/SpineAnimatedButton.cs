/*
 * Turns a Spine-animated element into a mouse-driven button. The constructor subscribes to the
 * global input event, and each mouse event runs a small state machine over UP, OVER and DOWN. A
 * press counts only when the pointer lies inside a hit rectangle scaled by the captured base scale
 * and a physics raycast first hits one of this button's colliders. Transitions call overridable
 * render hooks and send events, carrying the shared dispatch data, through the button's own
 * dispatcher. A click may also send a flow or custom event to the global dispatcher. dispose must
 * be called to unsubscribe from input.
 */
using UnityEngine;
using System;

public class SpineAnimatedButton : SpineAnimatedElement {
	
	protected WMTweener _tweener;
	public SOUND clickSoundOverride;
	
	/// <summary>
	/// Changed by _onEventInput; it determines which input phases cause a transition.
	/// </summary>
	private BUTTON_STATE _state;

	private WMEventDispatcher _dispatcher;
	/// <summary>
	/// Sent with every event from _dispatch; the constructor stores this button under "button".
	/// </summary>
	private WMDictionary<String, System.Object> _dispatchData;

	/// <summary>
	/// Scale captured at construction; afterwards scale acts as a multiplier on it, applied in
	/// _postRender.
	/// </summary>
	protected WMPoint _buttonScaleBase;

	protected WMRect _workRectangle;
	private float _hitRectangleWidth;
	private float _hitRectangleHeight;

	private bool _flagContainsInput;
	private bool _flagDragged;	

	private bool _flagEnabled;

	/// <summary>
	/// A layer index, not a bit mask; _depthTest shifts it, so 5 becomes 1 &lt;&lt; 5 = 32.
	/// </summary>
	protected int _layerMask;

	public SpineAnimatedButton(
		WMTweener tweener,
		ASSET asset=ASSET.NONE, 
		String id="SpineAnimatedButton",
		float x=0,
		float y=0,
		float z=0,
		float rotX=0,
		float rotY=0,
		float rotZ=0,
		float scale=1,
		float scaleX=0,
		float scaleY=0,
		float scaleZ=0
		) : 
	base (
		asset,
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
		_dispatcher = new WMEventDispatcher();
		_dispatchData = new WMDictionary<String, System.Object>();

		_tweener = tweener;
		addDispatchData("button", this);

		_layerMask = 5;

		_flagContainsInput = false;
		_flagDragged = false;
		_flagEnabled = false;

		_state = BUTTON_STATE.UP;

		enable ();
		_buildHitBox();

		SoltaRa.instance.input.inputEvent += _onEventInput;


		//Save scale
		_buttonScaleBase = new WMPoint(this.scaleX, this.scaleY, this.scaleZ);
		// With scaleX 2, the base x becomes 2 and scale resets to 1, so localScale x is 2; a press
		// tween to 0.9 then gives 1.8.
		this.scale = 1;

		render ();
	}

	override public void dispose()
	{	
		// Stops any running tween on this button before its state is torn down.
		_tweener.stop(this);

		disable ();
		// Without this the input handler would keep firing on the disposed button.
		SoltaRa.instance.input.inputEvent -= _onEventInput;

		_dispatcher.dispose ();

		base.dispose ();

		_tweener = null;
		_workRectangle = null;
		_buttonScaleBase = null;
		_dispatcher = null;
		_dispatchData = null;
	}

	public WMEventDispatcher dispatcher
	{
		get { return _dispatcher; }
	}
	
	public WMPoint buttonBaseScale
	{
		get { return _buttonScaleBase; }
	}
	
	public bool containsInput
	{
		get { return _flagContainsInput; }
	}
	
	public bool isEnabled
	{
		get { return _flagEnabled; }
	}
	
	public void enable() 
	{
		_flagEnabled = true;
		foreach(Collider collider in _colliders) {
			collider.enabled = true;
		}
	}

	public void enableAndRender() {
		enable ();
		_renderUp ();
	}
	
	public void disable()
	{
		_flagEnabled = false;
		foreach(Collider collider in _colliders) {
			collider.enabled = false;
		}
	}

	public void disableAndRender() {
		disable ();
		_renderDisabled();
	}
	
	public void addDispatchData(String pId, System.Object pData) 
	{
		_dispatchData.Add(pId, pData);
	}
	
	private void _buildHitBox()
	{
		// Custom dimensions apply only when both are nonzero; otherwise the size comes from the
		// first collider's world bounds, and with neither it stays 0.
		if(_customHitHeight != 0 && _customHitWidth != 0)
		{
			_hitRectangleWidth = _customHitWidth;
			_hitRectangleHeight = _customHitHeight;

			if(_colliders.Length == 0 || _colliders[0] == null) 
			{
				_addCollider ();
			}
		}
		else if(_colliders.Length > 0 && _colliders[0] != null) 
		{
			_hitRectangleWidth = _colliders[0].bounds.size.x;
			_hitRectangleHeight = _colliders[0].bounds.size.y;
		}

		_workRectangle = new WMRect(0, 0, 0, 0);
	}

	private void _addCollider()
	{
		//Add rigidbody to root - doesn't matter if it's parent is a sprite or empty
		Rigidbody rigidbody = _root.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		
		//Add collider to root - necessary for interaction to work properly
		BoxCollider collider = _root.AddComponent<BoxCollider>();
		// The Y offset is negated because the hit rectangle uses flipped y, as in testMouseInput.
		collider.center = new Vector3(_customHitOffsetX, -_customHitOffsetY, 0);
		collider.size = new Vector3(_hitRectangleWidth, _hitRectangleHeight, 0.1f);
		collider.isTrigger = true;

		// Refreshes the list so enable, disable and _depthTest include the new collider.
		_colliders = _root.GetComponentsInChildren<BoxCollider>();
	}

	public bool testMouseInput(WMPointer pPointer)
	{
		if(pPointer == null || pPointer.consumed) 
			return false;

		// Abs keeps the size positive for mirrored buttons: width 100 with base x -2 gives 200; at
		// position x 50 the rectangle's left edge is 50 - 100 = -50.
		_workRectangle.width = _hitRectangleWidth * Mathf.Abs(_buttonScaleBase.x);
		_workRectangle.height = _hitRectangleHeight * Mathf.Abs(_buttonScaleBase.y);
		_workRectangle.x = _rootTransform.position.x - _workRectangle.width * 0.5f + _customHitOffsetX;
		_workRectangle.y = -_rootTransform.position.y - _workRectangle.height * 0.5f + _customHitOffsetY;

		return _workRectangle.containsWMPoint(pPointer.viewportAtZ(0));
	}

	void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase,  WMPointer pPointer) 
	{
		if (pInput != INPUT_TYPE.MOUSE)
			return;

		WMPoint p = pPointer.viewportAtZ(0);

		// Updated on every mouse event, whatever the phase, and read later by containsInput.
		_flagContainsInput = testMouseInput(pPointer);
		switch(pPhase)
		{
			case INPUT_PHASE.DOWN:
				switch(_state)
				{
					case BUTTON_STATE.UP:
					case BUTTON_STATE.OVER:
					case BUTTON_STATE.CLICK:
						// A press needs both the rectangle test and the raycast; while disabled
						// _depthTest returns false, so nothing is pressed.
						if(_flagContainsInput && _depthTest (p)) {
							_state = BUTTON_STATE.DOWN;
							_onDown(pPointer.currentPos.x, pPointer.currentPos.y);
						}
						break;
				}
				break;
			case INPUT_PHASE.MOVE:
				switch(_state)
				{
					case BUTTON_STATE.UP:
						if(_flagContainsInput && _depthTest (p)) {
							_state = BUTTON_STATE.OVER;
							_onOver();
						}
						break;
					case BUTTON_STATE.OVER:
						if(!_flagContainsInput || !_depthTest (p)) {
							_state = BUTTON_STATE.UP;
							_onOut();
						}
						break;
				}
				break;
			case INPUT_PHASE.UP:
				switch(_state)
				{
					case BUTTON_STATE.DOWN:
						// Release checks only the rectangle, not depth. Inside, it triggers the
						// click; outside, it only restores the visuals. Both cases return to UP.
						if(_flagContainsInput) {
							_state = BUTTON_STATE.UP;
							_onUp(pPointer.currentPos.x, pPointer.currentPos.y);
						} else {
							_state = BUTTON_STATE.UP;
							_renderReturnUp();
						}
						break;
				}
				break;
		}
	}

	private bool _depthTest(WMPoint pPoint) {
		if (!_flagEnabled)
			return false;

		int layerMask = 1 << _layerMask;
		RaycastHit hit;
		// The ray starts at z -100 and travels toward +z, flipping y back. The first collider hit
		// on the layer must belong to this button, so a button in front blocks one behind it.
		Vector3 start = new Vector3(pPoint.x, -pPoint.y, -100);

		if (Physics.Raycast(start, Vector3.forward, out hit, Mathf.Infinity, layerMask)) {
			foreach(Collider collider in _colliders) {
				if(collider == hit.collider)
					return true;
			}
		}
		else {
			Debug.DrawRay(start, Vector3.forward, Color.green, 10);
		}

		return false;
	}
	
	virtual protected float _customHitWidth
	{
		get { return 0; }
	}
	
	virtual protected float _customHitHeight
	{
		get { return 0; }
	}
	
	virtual protected float _customHitOffsetX
	{
		get { return 0; }
	}
	
	virtual protected float _customHitOffsetY
	{
		get { return 0; }
	}
	
	/// <summary>
	/// When false, events from the button's own dispatcher are suppressed, but _doClick still sends
	/// flow and custom events globally.
	/// </summary>
	virtual protected bool _doDispatch
	{
		get { return true; }
	}
	
	/// <summary>
	/// The default CLICK means no global event is sent; any other value is sent to the global
	/// dispatcher alongside the local CLICK.
	/// </summary>
	virtual protected EVENT _clickEvent
	{
		get { return EVENT.CLICK; }
	}
	
	/// <summary>
	/// A non-empty value is sent to the global dispatcher as an EVENT.FLOW event under the key
	/// "id".
	/// </summary>
	virtual protected String _clickFlow
	{
		get { return String.Empty; }
	}
	
	public void externalClick()
	{	
		_doClick ();
	}
	
	private void _dispatch(EVENT pId)
	{
		if(!_doDispatch)
			return;

		_dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(pId, _dispatchData));
	}
	
	virtual protected void _click()
	{
		_doClick ();
	}

	private void _clickEaseComplete(params System.Object[] pParams) {
		if(_flagContainsInput) {
			_state = BUTTON_STATE.OVER;
			_renderOver ();
		}
		else {
			_state = BUTTON_STATE.UP;
		}
	}

	private void _doClick() {
		_playSoundClick ();

		_dispatch(EVENT.CLICK);
		
		if(_clickFlow != String.Empty)
			SoltaRa.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.FLOW, "id", _clickFlow));
		
		// A custom click event goes out after the local CLICK and any flow event.
		if(_clickEvent != EVENT.CLICK)
			SoltaRa.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(_clickEvent));
	}
	
	private void _onDown(float pX, float pY)
	{
		_renderDown ();
		_dispatch(EVENT.DOWN);
	}
	
	private void _onUp(float pX, float pY)
	{
		//Return to "min" position
		_renderReturnUp ();
		// The button starts tweening back before the click, so listeners see CLICK before UP.
		_click ();
		
		if(_flagDragged) 
			_onCancelDrag();
		
		//Post up
		_dispatch(EVENT.UP);
	}
	
	private void _onOver()
	{
		_renderOver ();

		_dispatch(EVENT.OVER);
	}
	
	private void _onOut()
	{
		//Return to "min" position
		_renderOut ();

		_dispatch(EVENT.OUT);
	}
	
	private void _onDrag()
	{
		_flagDragged = true;
		_dispatch(EVENT.DRAG);
	}
	
	private void _onCancelDrag()
	{
		_flagDragged = false;
		_dispatch(EVENT.CANCEL_DRAG);
	}
	
	private void _onDrop()
	{
		_flagDragged = false;
		_dispatch(EVENT.DROP);
	}

	virtual protected void _playSoundClick() {
		// A sound plays only when an override is set; SOUND.NONE keeps the click silent.
		if(clickSoundOverride != SOUND.NONE) {
			ConstantsLocalization.playSound(clickSoundOverride, 1f, 1f, true, false);
		}
	}

	virtual protected void _playSoundOver() {}

	override protected void _postRender () {
		// Multiplies the relative scale by the base scale for each axis.
		_rootTransform.localScale = new Vector3(scaleX * _buttonScaleBase.x, scaleY * _buttonScaleBase.y, scaleZ * _buttonScaleBase.z);
	}

	virtual protected void _renderUp() {}
	virtual protected void _renderOver() {}
	virtual protected void _renderOut() {}
	virtual protected void _renderDown() {
		// Shrinks the button to 0.9 of its base scale over 0.15 seconds.
		_tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>() {
			{"scale", 0.9f},
			{"alpha", 1f}
		}, true, EASE.EASE_QUAD_OUT, 0f, String.Empty);
	}

	virtual protected void _renderReturnUp() {
		_tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>() {
			{"scale", 1f},
			{"alpha", 1f}
		}, true, EASE.EASE_QUAD_OUT, 0f, String.Empty);
		
		// The up hook runs as soon as the tween starts, not when it finishes.
		_renderUp();
	}

	virtual protected void _renderDisabled() {}
}
