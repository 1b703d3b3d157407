/*
 * Keeps one lazily created shared store of typed values keyed by CLOUD, alongside the input,
 * event, asset, sound, random and localization subsystems it builds once. Each type has its own
 * table, and a read of a missing key returns a default without adding it. Every setter, including
 * modifyFloat, modifyInt, toggleBool and the generic setObject that call through to one, stores
 * the value and then dispatches an UPDATE_DISPLAY event naming the key. A per-frame update call
 * forwards the frame time to input and sound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// WM cloud.
/// </summary>
public class SoltaRa
{
	/// <summary>
	/// Created on the first read of instance and shared from then on.
	/// </summary>
	private static SoltaRa _instance;

	// variable tables
	private Dictionary<CLOUD, float> _float;
	private Dictionary<CLOUD, bool> _bool;
	private Dictionary<CLOUD, string> _string;
	private Dictionary<CLOUD, int> _int;
	// json format defaults
	private Dictionary<CLOUD, object> _object;
	// properties
	private WMInput _input;
	private WMEventDispatcher _dispatcher;
	private WMAssetManager _assets;
	private WMSound _sound;
	private WMRandom _random;
	private WMLocalization _localization;

	private TimeKeeper _timeKeeper;



	/// <summary>
	/// Private, so the only instance comes from the instance property.
	/// </summary>
	private SoltaRa()
	{
		_float = new Dictionary<CLOUD, float>();
		_string = new Dictionary<CLOUD, string>();
		_int = new Dictionary<CLOUD, int>();
		_bool = new Dictionary<CLOUD, bool>();
		_object = new Dictionary<CLOUD, object>();

		_input = new WMInput();
		_dispatcher = new WMEventDispatcher();
		_assets = new WMAssetManager();
		_sound = new WMSound();
		_random = new WMRandom();
		_localization = new WMLocalization();
	}

	public static SoltaRa instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SoltaRa();
			}
			return _instance;
		}
	}

	// Subsystem Accessors
	public WMInput input
	{
		get { return _input; }
	}
	
	public WMEventDispatcher dispatcher
	{
		get { return _dispatcher; }
	}
	
	public WMAssetManager assets
	{
		get { return _assets; }
	}
	
	public WMSound sound
	{
		get { return _sound; }
	}
	
	public WMRandom random
	{
		get { return _random; }
	}

	public WMLocalization localization
	{
		get {return _localization;}
	}


	/// <summary>
	/// Per-frame update
	/// </summary>
	public void update(float dt)
	{
		// Only input and sound are advanced here, with input before sound.
		_input.update(dt);
		_sound.update(dt);

	}

	/// <summary>
	/// FLOAT DATA ACCESS START
	/// </summary>
	public float getFloat(CLOUD pId)
	{
		// A missing key reads as 0 and is not stored.
		if(!_float.ContainsKey(pId))
		{
			return 0;
		}
		
		return _float[pId];
	}
	
	public float setFloat(CLOUD pId, float pFloat)
	{
		// Stores the value whether or not the key exists, and fires the event even when the value
		// is unchanged.
		if(_float.ContainsKey(pId))
		{
			_float[pId] = pFloat;
		} else {
			_float.Add(pId, pFloat);
		}

		_onMutate(pId);
		return pFloat;
	}

	public float modifyFloat(CLOUD pId, float pFloat)
	{
		// With 2.5 stored, modifyFloat(id, -1) stores and returns 1.5; with nothing stored it
		// starts from 0.
		return setFloat(pId, getFloat(pId) + pFloat);
	}


	/// <summary>
	/// FLOAT DATA ACCESS END
	/// </summary>








	/// <summary>
	/// INTEGER DATA ACCESS START
	/// </summary>
	public int getInt(CLOUD pId)
	{
		if(!_int.ContainsKey(pId))
		{
			return 0;
		}
		
		return _int[pId];
	}
	
	public int setInt(CLOUD pId, int pInt)
	{
		if(_int.ContainsKey(pId))
		{
			_int[pId] = pInt;
		} else {
			_int.Add(pId, pInt);
		}

		_onMutate(pId);
		return pInt;
	}

	public int modifyInt(CLOUD pId, int pInt)
	{
		// Same as modifyFloat: with 4 stored, modifyInt(id, 3) stores and returns 7.
		return setInt(pId, getInt(pId) + pInt);
	}

	/// <summary>
	/// INTEGER DATA ACCESS END
	/// </summary>







	
	/// <summary>
	/// BOOL DATA ACCESS START
	/// </summary>
	public bool getBool(CLOUD pId)
	{
		if(!_bool.ContainsKey(pId))
		{
			return false;
		}
		
		return _bool[pId];
	}
	
	public bool setBool(CLOUD pId, bool pBool)
	{
		if(_bool.ContainsKey(pId))
		{
			_bool[pId] = pBool;
		} else {
			_bool.Add(pId, pBool);
		}

		_onMutate(pId);
		return pBool;
	}
	
	public bool toggleBool(CLOUD pId)
	{
		// A missing key reads as false, so the first toggle stores true.
		return setBool(pId, !getBool(pId));
	}



	/// <summary>
	/// BOOL DATA ACCESS END
	/// </summary>
	




	/// <summary>
	/// STRING DATA ACCESS START
	/// </summary>
	public string getString(CLOUD pId)
	{
		if(!_string.ContainsKey(pId))
		{
			// A missing key gives string.Empty, but a null that was stored is returned as null.
			return string.Empty;
		}
		
		return _string[pId];
	}

	public string setString(CLOUD pId, string pString)
	{
		if(_string.ContainsKey(pId))
		{
			_string[pId] = pString;
		} else {
			_string.Add(pId, pString);
		}

		_onMutate(pId);
		// Returns the value just written, read back from the table.
		return _string[pId];
	}

	// close string data access

	




	/// <summary>
	/// OBJECT DATA ACCESS START
	/// </summary>
	public object getObject(CLOUD pId)
	{
		if(!_object.ContainsKey(pId))
		{
			// A missing key gives null.
			return null;
		}
		
		return _object[pId];
	}

	

	public T getObject<T>(CLOUD pId)
	{
		// A stored value of another type throws InvalidCastException; a missing key for a value
		// type T throws when unboxing null.
		return (T)getObject(pId);
	}

	public object setObject(CLOUD pId, object pObject)
	{
		if(_object.ContainsKey(pId))
		{
			_object[pId] = pObject;
		} else {
			_object.Add(pId, pObject);
		}

		_onMutate(pId);
		return pObject;
	}

	public T setObject<T>(CLOUD pId, T pObject)
	{
		// Value types are boxed for storage and unboxed for the return.
		return (T)setObject(pId, (object)pObject);
	}
	/// <summary>
	/// OBJECT DATA ACCESS END
	/// </summary>




	
	//Event to alert static display to change
	private void _onMutate(CLOUD pId)
	{
		// The event carries the key under "value", not the new value, so listeners read it back
		// through the getters.
		_dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.UPDATE_DISPLAY, "value", pId));
	}




}
