using UnityEngine;
using System.Collections.Generic;

public class WMInput
{
	public delegate void EventInputListener(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer);
	public event EventInputListener inputEvent;
	
	private const string _DEFAULT_POINTER = "def";
	private const string _CONSTANT_TOUCH = "const";
	private const string _DEFAULT_MOUSER = "defr";

	private INPUT_TYPE[] _inputs;
	private Dictionary<INPUT_TYPE, bool> _inputDown;
	private Dictionary<INPUT_TYPE, bool> _inputFresh;
	private Dictionary<INPUT_TYPE, KeyCode[]> _keyCodes;
	private Dictionary<INPUT_TYPE, AxisTracker[]> _axis;
	private Dictionary<INPUT_TYPE, INPUT_TYPE[]> _virtualCodes;
	private List<INPUT_TYPE> _tempInputs;

	private KeyCode[] _joyStickInputs;
	//key code tracking
	private Dictionary<KeyCode, bool> _keyDown;
	private Dictionary<INPUT_TYPE, bool> _virtualDown;

	private WMPointer _pointer;
	private Dictionary<string, WMPointer> _touchList;
	private string[] _touchRemoval;
	private int _removalIndex;
	private Vector3 _lastMousePosition;
	private WMPoint _joyStickVector;

	private bool _multiTouchAvail;
	private bool _controllerActive;


	// Variables for multitouch id tracking cycling only
	private int _searchIndex;
	private bool _searchFound;

	public WMInput()
	{
		_multiTouchAvail = Input.multiTouchEnabled;

		inputEvent = null;

		_tempInputs = new List<INPUT_TYPE>();
		_inputDown = new Dictionary<INPUT_TYPE, bool>();
		_inputFresh = new Dictionary<INPUT_TYPE, bool>();
		_keyCodes = new Dictionary<INPUT_TYPE, KeyCode[]>();
		_axis = new Dictionary<INPUT_TYPE, AxisTracker[]>();
		_virtualCodes = new Dictionary<INPUT_TYPE, INPUT_TYPE[]>();


		_keyDown = new Dictionary<KeyCode, bool>();
		_virtualDown = new Dictionary<INPUT_TYPE, bool>();
		
		_touchList = new Dictionary<string, WMPointer>();
		_touchRemoval = new string[15];
		_removalIndex = 0;

		_lastMousePosition = new Vector3();
		_baked = false;

		_fakeMouse = false;
		_joyStickVector = new WMPoint(0,0,0);
		_joyStickInputs = new KeyCode[0];

		_controllerActive = false;

		// Registered up front so they exist in the tables; update() leaves their state to the
		// pointer code.
		registerInput(INPUT_TYPE.MOUSE, new KeyCode[0]);
		registerInput(INPUT_TYPE.MOUSER, new KeyCode[0]);
		
		_pointer = new WMPointer(_DEFAULT_POINTER, 0);
		
	}
	
	public void update(float dt)
	{
		foreach(KeyCode[] key in _keyCodes.Values)
		{
			foreach(KeyCode code in key)
			{
			    //key code down
			    if (Input.GetKeyDown(code))
			    {

					// Each key press resets the flag, and only codes given to setJoystickInputs
					// set it again. Later touch, mouse and stick checks in this frame can still
					// override it.
					_controllerActive = false;
					foreach(KeyCode c in _joyStickInputs)
					{
						if(code == c)
						{
							_controllerActive = true;
						}
					}

			        _onKeyDown(code);
			    }

			    //key code up
			    if (Input.GetKeyUp(code))
			    {
			        _onKeyUp(code);
			    }
			}
		}
			
		//touch
		foreach (Touch t in Input.touches)
		{
			_controllerActive = false;

			if (t.phase == TouchPhase.Began)
			{
				_onPointerDown(t.position.x, t.position.y, t.fingerId.ToString(), false);
			}
			if (t.phase == TouchPhase.Moved)
			{
				_onPointerMove(t.position.x, t.position.y, t.fingerId.ToString(), false);
			}
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				_onPointerUp(t.position.x, t.position.y, t.fingerId.ToString(), false);
					
			}
		}
			
			
		// cover mouse
		if (Input.GetMouseButtonDown(0))
		{
			_controllerActive = false;
			_onPointerDown(Input.mousePosition.x, Input.mousePosition.y, _DEFAULT_POINTER, false);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			_controllerActive = false;
			_onPointerUp(Input.mousePosition.x, Input.mousePosition.y, _DEFAULT_POINTER, false);
		}
		else
		{
			// Skipped on press or release frames, so one frame never fires both a move and a down
			// or up.
			if (_lastMousePosition != Input.mousePosition)
			{
				_controllerActive = false;
				_onPointerMove(Input.mousePosition.x, Input.mousePosition.y, _DEFAULT_POINTER, false);
			}
		}
			


		_lastMousePosition = Input.mousePosition;

		// Vertical is negated to match the flipped pointer y, so pushing up gives a negative y.
		// Both axes are clamped to -1..1.
		_joyStickVector.to(Mathf.Clamp(Input.GetAxis ("Horizontal"), -1.0f, 1.0f), Mathf.Clamp(-Input.GetAxis ("Vertical"), -1.0f, 1.0f), 0);
		_joyStickVector.calculateLength();
		// Any stick deflection wins over earlier mouse or touch activity this frame.
		if(_joyStickVector.length > 0)
		{
			_controllerActive = true;
		}

		//update down or not down
		foreach (INPUT_TYPE key  in _inputs)
		{
			
			//defer to mouse
			if(key == INPUT_TYPE.MOUSE || key == INPUT_TYPE.MOUSER)
				continue;
			//reset one frame
			_inputFresh[key] = false;
			
			//toggle on and off if is down
			if(_inputDown[key])
			{
				if(!_isInputDown(key))
				{
					_inputDown[key] = false;
					// Key, axis and virtual UP/DOWN events carry no pointer.
					_fireEvent(key, INPUT_PHASE.UP, null, false);
				}
			}else{
				
				if(_isInputDown(key))
				{
					_inputDown[key] = true;
					_inputFresh[key] = true;
					_fireEvent(key, INPUT_PHASE.DOWN, null, false);
				}
			}
		}
		
		
		
		//update pointer and touches
		_pointer.update(dt);
		
		
		//update touches
		foreach (WMPointer touch in _touchList.Values)
		{
			// An ended touch stays in the list for the update after its UP, then is disposed.
			if(touch.phase == INPUT_PHASE.UP)
			{
				_touchRemoval[_removalIndex] = touch.id;
				_removalIndex++;
			} else {
				touch.update(dt);
			}
		}
			
		//remove any done touches
		while(_removalIndex > 0)
		{
			_removalIndex--;
			_touchList[_touchRemoval[_removalIndex]].dispose();
			_touchList.Remove(_touchRemoval[_removalIndex]);
		}
		
	}

	private void _fireEvent(INPUT_TYPE pId, INPUT_PHASE pPhase, WMPointer pPointer, bool pFake)
	{
		if(pId == INPUT_TYPE.MOUSE)
		{
			// Set before listeners run, so fakeMouse tells them whether this pointer event was
			// forced.
			_fakeMouse = pFake;
		}
		if(inputEvent != null)
		{
			inputEvent(pId, pPhase, pPointer);
		}
	}





	public WMPoint joystickVector()
	{
		return _joyStickVector;
	}

	public bool controllerActive()
	{
		return _controllerActive;
	}

	public void setJoystickInputs(params KeyCode[] pParams)
	{
		_joyStickInputs = pParams;
	}
	
	
	
	
	/***** POINTER *****
	 * These are used for forcing certain INPUT(MOUSE) events. They will pass
	 * a 'fake = true' parameter the any event that is broadcasted. This way,
	 * a widget could check itself if the event came from an actual user
	 * or another widget. This is useful, for example, if you have a button
	 * that switches to another tab and the click will pass through. With
	 * fake events, it might stop it from actually being a real click.
	 * 
	 * FIELDS:
	 * 
	 * @pX: x coordinate. Remember the (0,0) is the bottom left of the window
	 * @pY: y coordinate.
	 * */
	private bool _fakeMouse;

	/// <summary>
	/// Takes bottom-left-origin coordinates, like Input.mousePosition; other phases do nothing.
	/// </summary>
	public void fakeMouseEvent(INPUT_PHASE pPhase, float pX, float pY)
	{
		switch(pPhase)
		{
			case INPUT_PHASE.DOWN:
				_onPointerDown(pX, pY, _DEFAULT_POINTER, true);
				break;
			case INPUT_PHASE.MOVE:
				_onPointerMove(pX, pY, _DEFAULT_POINTER, true);
				break;
			case INPUT_PHASE.UP:
				_onPointerUp(pX, pY, _DEFAULT_POINTER, true);
				break;
		}
	}

	public WMPointer pointer
	{
		get{return _pointer;}
	}
	
	public Dictionary<string, WMPointer> multiTouch
	{
		get{return _touchList;}
	}
	
	public bool multiTouchAvailable
	{
		get{return _multiTouchAvail;}
	}

	public bool fakeMouse
	{
		get{ return _fakeMouse; }
	}



	/********
	 * Specify each type of INPUT and the INPUT KEYS for these
	 * types of inputs to listen to.
	 * */
	public void registerInput(INPUT_TYPE pInput, params KeyCode[] pKeys)
	{
		if(_baked)
		{
			throw new WMInputException("[WMInput](registerInput) Cannot register another input, input arrays have been baked.");
		}

		_initInput(pInput);
		
		//To allow the mutiple calls to register the same INPUT_TYPE, action is performed
		if(_keyCodes[pInput] != null)
		{
			KeyCode[] codes = _keyCodes[pInput];
			KeyCode[] keyCodes = new KeyCode[pKeys.Length + codes.Length];
			
			for(int i = 0; i < pKeys.Length; i++)
			{
				keyCodes[i] = pKeys[i];
			}
			
			for(int i = 0; i < codes.Length; i++)
			{
				keyCodes[i+pKeys.Length] = codes[i];
			}
			codes = null;
			pKeys = keyCodes;
			keyCodes = null;
		}
		//-----end
					
		_keyCodes[pInput] = pKeys;
		
		//adds code to key tracker
		foreach(KeyCode code in pKeys)
		{
			// Every registered code needs a _keyDown entry, or the lookup in _isInputDown throws.
			if(!_keyDown.ContainsKey(code))
			{
				_keyDown.Add(code, false);
			}
		}
	}
	
	public void registerInputAxis(INPUT_TYPE pInput, params AxisTracker[] pAxis)
	{
		if(_baked)
		{
			throw new WMInputException("[WMInput](registerInputAxis) Cannot register another input, input arrays have been baked.");
		}
		
		_initInput(pInput);
		
		// Replaces any trackers from an earlier call rather than appending.
		_axis[pInput] = pAxis;
	}
	
	public void registerInputVirtual(INPUT_TYPE pInput, params INPUT_TYPE[] pVirtual)
	{
		if(_baked)
		{
			throw new WMInputException("[WMInput](registerInputVirtual) Cannot register another input, input arrays have been baked.");
		}
		
		_initInput(pInput);
		
		// Replaces any earlier list. Each virtual input gets a _virtualDown entry, which
		// onVirtualDown/onVirtualUp need before they will change it.
		_virtualCodes[pInput] = pVirtual;
		foreach(INPUT_TYPE _type in pVirtual)
		{
			setVirtual(_type, false);
		}
	}
	
	private void _initInput(INPUT_TYPE pInput)
	{
		if(!_inputDown.ContainsKey(pInput))
		{
			_tempInputs.Add(pInput);
			_inputDown.Add(pInput, false);
			_inputFresh.Add(pInput, false);
			_keyCodes.Add(pInput, new KeyCode[0]);
			_virtualCodes.Add(pInput, new INPUT_TYPE[0]);
			_axis.Add(pInput, new AxisTracker[0]);
		}
	}
	
	private bool _baked;
	/// <summary>
	/// Must be called once, after every register call and before the first update(); update() walks
	/// _inputs, which stays null until here, and register calls afterwards throw.
	/// </summary>
	public void bakeInputs()
	{
		_baked = true;

		_inputs = new INPUT_TYPE[_tempInputs.Count];
		for(int i = 0; i < _inputs.Length; i++)
		{
			_inputs[i] = _tempInputs[i];
		}

		_tempInputs = null;
	}
	
	/******
	 * GET INPUT
	 * 
	 * Supply a registered INPUT_TYPE. See WMInput.registerInput()
	 * for an example of a registered one.
	 * 
	 * getAnyInput returns true as soon as any registered input is down.
	 * 
	 * e.g.
	 * 
	 * if(SoltaRa.instance.input.getInput(INPUT_TYPE.UP))
	 * {
	 * 		//Perform Action
	 * }
	 * */
	public bool getAnyInput()
	{
		foreach(bool down in _inputDown.Values)
		{
			if(down) return true;
		}
		return false;
	}
	
	public bool getInput(INPUT_TYPE pKey)
	{
		// An INPUT_TYPE that was never registered throws KeyNotFoundException.
		return _inputDown[pKey];
	}

	public bool getInputFresh(INPUT_TYPE pKey)
	{
		return _inputFresh[pKey];
	}
	
	/* KEY CODES
	 * 
	 * This is how the input system watches for input. Watch for KeyCode.forGettingName to find out
	 * which ENUM to use to represent the key being pressed. Examples:
	 * 
	 * Left Click: KeyCode.Mouse0
	 * Right Click: KeyCode.Mouse1
	 * Spacebar: KeyCode.Space
	 * X: KeyCode.X
	 * D: KeyCode.D
	 * W: KeyCode.W
	 * 
	 * Use with registerInput, ex:
	 * SoltaRa.instance.input.registerInput(INPUT_TYPE.CLICK, KeyCode.Mouse1);
	 * */
	private void _onKeyDown(KeyCode pKey)
	{
		_keyDown[pKey] = true;
	}
	
	private void _onKeyUp(KeyCode pKey)
	{
		_keyDown[pKey] = false;
	}

	//VIRTUAL FUNCTIONS
	/* These are to set an INPUT(virtually) down. Let's say you have a toggle
	 * button, you could watch for INPUT_TYPE.CLICK, but you would only want
	 * the toggle button to work if it's under the pointer. You can call
	 * SoltaRa.instance.input.onVirtualDown(INPUT_TYPE.CLICK) to tell WMInput
	 * that that INPUT_TYPE should be considered down without dealing with
	 * any real positional data. You should, by the way, then call
	 * SoltaRa.instance.input.onVirtualUp(INPUT_TYPE.CLICK) when the action
	 * is completed.
	 * 
	 * Setting virtual down or up does NOT fire any event!
	 * 
	 * Other Uses:
	 * Button hold (useful for virtual controllers)
	 * */
	public void onVirtualDown(INPUT_TYPE pId)
	{
		if(_virtualDown.ContainsKey(pId))
		{
			_virtualDown[pId] = true;
		}
	}
	
	public void onVirtualUp(INPUT_TYPE pId)
	{
		if(_virtualDown.ContainsKey(pId))
		{
			_virtualDown[pId] = false;
		}
	}

	public void setVirtual(INPUT_TYPE pVirtual, bool pDown)
	{
		_virtualDown[pVirtual] = pDown;
	}

	public bool getVirtual(INPUT_TYPE pVirtual)
	{
		// Throws for a type never passed to setVirtual or registerInputVirtual.
		return _virtualDown[pVirtual];
	}

	
	/// <summary>
	/// Any one source is enough: a key, an active axis, or a virtual input.
	/// </summary>
	private bool _isInputDown(INPUT_TYPE pInput)
	{
		foreach(KeyCode key in _keyCodes[pInput])
		{
			if(_keyDown[key])
			{
				return true;
			}
		}

		foreach(AxisTracker axis in _axis[pInput])
		{
			if(axis.isActive)
			{
				return true;
			}
		}

		foreach(INPUT_TYPE v in _virtualCodes[pInput])
		{
			if(_virtualDown[v])
			{
				return true;
			}
		}

		return false;
	}
	
	
	private void _onPointerDown(float pX, float pY, string pId, bool pFake)
	{
		WMPointer pos = null;
		//adjust for pointer
		if(pId == _DEFAULT_POINTER)
		{
			pos = _pointer;
		}
		else
		{
			//cycles to find good id number for the touch
			_searchIndex = 0;
			_searchFound = false;
			// Finds the lowest index no current touch uses; indices {0, 1, 3} give 2. Ended
			// touches still hold their index until update() removes them.
			do
			{
				_searchFound = true;
				foreach(WMPointer p in _touchList.Values)
				{
					//found one either check the next
					if(_searchIndex == p.index)
					{
						_searchIndex++;
						_searchFound = false;
						break;
					}
					//no match, we can use this index
				}
			}
			while(!_searchFound);
			//we have our empty index
			pos = new WMPointer(pId, _searchIndex);
			// A reused fingerId replaces the earlier pointer under that id.
			if(_touchList.ContainsKey(pos.id))
			{
				_touchList[pos.id] = pos;
			}else{
				_touchList.Add(pos.id, pos);
			}
		}
		
		//do basic moves with the pointers
		pos.begin(pX, Screen.height - pY);
		_fireEvent(INPUT_TYPE.MOUSE, INPUT_PHASE.DOWN, pos, pFake);
		pos = null;
		//put in pos to make up for lack of multitouch
		if(!_multiTouchAvail)
		{
			pos = new WMPointer(_CONSTANT_TOUCH, 0);
			pos.begin(_pointer.currentPos.x, _pointer.currentPos.y);
			if(!_touchList.ContainsKey(_CONSTANT_TOUCH))
			{
				_touchList.Add(_CONSTANT_TOUCH, pos);
			}else{
				_touchList[_CONSTANT_TOUCH] = pos;
			}
			pos = null;
		}
		
		
		
	}
	
	private void _onPointerMove(float pX, float pY, string pId, bool pFake)
	{
		
		WMPointer pos = null;
		//adjust for pointer
		if(pId == _DEFAULT_POINTER)
		{
			pos = _pointer;
		}
		else
		{
			// A touch id not in the list throws here, unlike _onPointerUp, which ignores it.
			pos = _touchList[pId];
		}
		pos.move(pX, Screen.height - pY);
		_fireEvent(INPUT_TYPE.MOUSE, INPUT_PHASE.MOVE, pos, pFake);
		pos = null;
		//constant touch
		if(!_multiTouchAvail && _touchList.ContainsKey(_CONSTANT_TOUCH))
		{
			_touchList[_CONSTANT_TOUCH].move(_pointer.currentPos.x, _pointer.currentPos.y);
		}
		
	}
	
	private void _onPointerUp(float pX, float pY, string pId, bool pFake)
	{
		
		WMPointer pos = null;
		//adjust for pointer
		if(pId == _DEFAULT_POINTER)
		{
			pos = _pointer;
		}
		else
		{
			//In the rare case the append system fails
			//we don't get the up event for a touching that ends up being dropped because of it
			if(!_touchList.ContainsKey(pId))
			{
				return;
			}
			pos = _touchList[pId];
		}
		pos.end(pX, Screen.height - pY);
		_fireEvent(INPUT_TYPE.MOUSE, INPUT_PHASE.UP, pos, pFake);
		pos = null;
		//constant touch
		if(!_multiTouchAvail &&_touchList.ContainsKey(_CONSTANT_TOUCH))
		{
			_touchList[_CONSTANT_TOUCH].end(_pointer.currentPos.x, _pointer.currentPos.y);
		}
	}
	
    
}
