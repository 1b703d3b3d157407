using UnityEngine;

/// <summary>
/// A screen: its elements under a container that Main places in the screen stack, its own tweener,
/// and its life: built, opened, open (updated and given input), closed, then disposed by Main.
/// A click wall behind its elements keeps clicks from the screens beneath.
/// </summary>
public class ScreenBase
{
	protected SCREEN _id;
	protected WMTweener _tween;
	protected ElementManager _elementManager;
	protected SCREEN_STATE _state;
	protected bool _isOnTop;

	private BoxCollider _clickWall;

	public ScreenBase(SCREEN pId, Transform pParent)
	{
		_id = pId;
		_tween = new WMTweener();
		_state = SCREEN_STATE.CLOSED;
		_isOnTop = true;

		_elementManager = new ElementManager(pId.ToString(), LayerMask.NameToLayer("UI"));
		_elementManager.rootTransform.SetParent(pParent, false);

		_clickWall = _elementManager.root.AddComponent<BoxCollider>();
		_clickWall.size = new Vector3(ConstantsApp.STAGE_WIDTH, ConstantsApp.STAGE_HEIGHT, 0.1f);
		_clickWall.center = new Vector3(0, 0, 4);

		_addEventListeners();
		_buildScreen();
	}

	public SCREEN id
	{
		get { return _id; }
	}

	public SCREEN_STATE state
	{
		get { return _state; }
	}

	/// <summary>Whether no screen that takes clicks stands above this one.</summary>
	public bool isOnTop
	{
		get { return _isOnTop; }
		set { _isOnTop = value; }
	}

	public bool hasClickWall
	{
		get { return _clickWall.enabled; }
	}

	public Transform rootTransform
	{
		get { return _elementManager.rootTransform; }
	}

	public virtual void dispose()
	{
		_removeEventListeners();
		if (_tween != null)
			_tween.stopAllTweens();
		_elementManager.dispose();
		_elementManager = null;
	}

	public void open()
	{
		_state = SCREEN_STATE.OPENING;
		_openScreen();
	}

	public void close()
	{
		if (_state == SCREEN_STATE.CLOSING || _state == SCREEN_STATE.CLOSED)
			return;
		_state = SCREEN_STATE.CLOSING;
		_closeScreen();
	}

	public virtual void update(float dt)
	{
		_tween.update(dt);
		if (_state == SCREEN_STATE.OPEN)
			_updateOpen(dt);
		if (_elementManager != null)
			_elementManager.update(dt);
	}

	protected virtual void _buildScreen()
	{
	}

	protected virtual void _openScreen()
	{
		_onOpenComplete();
	}

	protected virtual void _onOpenComplete(params object[] parameters)
	{
		_state = SCREEN_STATE.OPEN;
		_onScreenOpen();
	}

	protected virtual void _onScreenOpen()
	{
	}

	protected virtual void _updateOpen(float dt)
	{
	}

	protected virtual void _closeScreen()
	{
		_onCloseComplete();
	}

	/// <summary>The closing has played out: Main disposes the screen.</summary>
	protected virtual void _onCloseComplete(params object[] parameters)
	{
		_state = SCREEN_STATE.CLOSED;
	}

	protected void _fadeOutBG(params object[] parameters)
	{
		_onCloseComplete();
	}

	protected void _disableClickWall()
	{
		_clickWall.enabled = false;
	}

	protected virtual void _onViewportResize()
	{
	}

	protected virtual void _addEventListeners()
	{
		SoltaRa.instance.input.inputEvent += _handleInputEvent;
	}

	protected virtual void _removeEventListeners()
	{
		SoltaRa.instance.input.inputEvent -= _handleInputEvent;
	}

	protected virtual void _handleInputEvent(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
	}
}
