/*
 * Owns a world's tween, cache, element manager and camera, creating them in the constructor and
 * disposing them together. The constructor then registers listeners and calls the virtual
 * _initWorld, so subclass overrides run before the subclass constructor body. Updates are skipped
 * while the app or the world is paused. The tween advances in any state, but elements and the
 * camera update only after start() sets the gameplay state. Input is ignored until an INPUT_UNLOCK
 * event clears the lock flag set in _initWorld.
 */
using UnityEngine;

public class World
{
	protected ElementManager _elementManager;
	protected CacheManager _cacheManager;
	protected WMCamera _camera;
	protected WMTweener _tween;

	protected WORLD_STATE _state;
	
	protected bool _loadComplete;
	protected bool _flagInputLocked;
	
	public World()
	{
		#region START
		_setState (WORLD_STATE.STATE_INITIALIZING);
		
		_tween = new WMTweener();
		_cacheManager = new CacheManager();
		_elementManager = new ElementManager("World", 0);
		_camera = new WMCamera("MainCamera", "UICamera");
		// The camera's z is set to -100 here, and _initWorld also targets (0, 0, -100).
		_camera.pos.z = -100;
		
		_loadComplete = true;
		
		// Order matters: the managers above must exist before these virtual calls, because
		// subclass overrides use _tween and _elementManager.
		_addEventListeners ();
		_initWorld ();
		#endregion
	}
	
	virtual public void dispose()
	{
		_tween.dispose();
		_camera.dispose ();
		_elementManager.dispose();
		_cacheManager.dispose();
		// Listeners are removed last, after the managers are disposed.
		_removeEventListeners();
		
		_tween = null;
		_camera = null;
		_elementManager = null;
		_cacheManager = null;
	}

	public bool loadComplete
	{
		get{ return _loadComplete; }
	}
	
	public void start()
	{
		_setState (WORLD_STATE.STATE_GAMEPLAY);
	}
	
	private void _setState(WORLD_STATE pState)
	{
		_state = pState;
		switch (pState)
		{
			case WORLD_STATE.STATE_INITIALIZING:
			break;
			
			case WORLD_STATE.STATE_GAMEPLAY:
			break;
		}
	}

	virtual public void update(float dt)
	{
		if(ConstantsApp.isPaused || ConstantsApp.isPausedWorld) return;
		
		_tween.update(dt);
		
		switch (_state)
		{
			case WORLD_STATE.STATE_INITIALIZING:
			break;

			case WORLD_STATE.STATE_GAMEPLAY:
				_elementManager.update(dt);
				_camera.update(dt);
			break;
		}
	}
	
	virtual protected void _addEventListeners()
	{
		SoltaRa.instance.input.inputEvent += _onEventInput;
		SoltaRa.instance.dispatcher.addEventListener(EVENT.INPUT_UNLOCK, _onInputUnlock);
	}
	
	
	virtual protected void _removeEventListeners()
	{
		SoltaRa.instance.input.inputEvent -= _onEventInput;
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.INPUT_UNLOCK, _onInputUnlock);
	}
	
	//need to wait until screen transition has unlocked to start playing music
	private void _onInputUnlock(WMEvent inEvent)
	{
		_flagInputLocked = false;
		
		_startMusic();
	}
	
	virtual protected void _onEventInput(INPUT_TYPE input, INPUT_PHASE phase, WMPointer pointer)
	{
		// Every branch below is empty, so input does nothing here unless a subclass overrides this
		// method.
		if(_flagInputLocked || ConstantsApp.isPaused) return;
		
		switch (_state)
		{
			case WORLD_STATE.STATE_GAMEPLAY:
				switch (input)
				{
					case INPUT_TYPE.MOUSER:
						switch (phase)
						{
							case INPUT_PHASE.DOWN:
							break;
							
							case INPUT_PHASE.UP:
							break;
						}
					break;
					
					case INPUT_TYPE.SPACE:
						switch (phase)
						{
							case INPUT_PHASE.DOWN:
							break;
						}
					break;
				}
			break;
		}
	}
	
	
	virtual protected void _initWorld () 
	{
		_flagInputLocked = true;
		_camera.pos.to(0, 0, -100);
		_loadComplete = true;
		ConstantsEvent.dispatchFlowEvent(FLOW.START_WORLD);
	}
	
	private void _startMusic()
	{
	}
}
