using UnityEngine;
using System.Collections.Generic;
using System;
/******
 * DICTIONARY WRAPPER: This class provides functionality needed to quickly grab
 * values from a dictionary. It utilizes some of the C# features like generics
 * to make it flexible. Remember to include the System.Collections.Generic
 * file. Also, the return functions will often return the default value for
 * the corresponding type if the given key was not set. 
 * Remember to include:
 * using System.Collections.Generic;
 * 
 * Quick Examples:
 * 
 * WMDictionary<string, string> props = new WMDictionary<string, string>();
 * string prefabDir = prefabs.getString("prefab_select_level");
 * 
 * accounts = new WMDictionary<string, object>();
 * accounts.Add("Sentry Account", _account);
 * WMGameAccount account = accounts.getObject<WMGameAccount>("Sentry Account");
 * 
 * WMDictionary<BEHAVIOR_EFFECT, int> tEffects = arena_get_actor_effects(true);
 * int effectValue = tEffects.getInt(BEHAVIOR_EFFECT.AP_TICK_PERCENTAGE);
 * 
 *  WMDictionary<EVENT, WMGameEffect> events = new WMDictionary<EVENT, WMGameEffect>();
 * WMGameEffect val = WMGameEffect.buildEffect(0f,10f,0f, false, false);
 * events.Add(EVENT.ON_DAMAGE, val);
 * val = events.getObject<WMGameEffect>(EVENT.ON_DAMAGE);
 */
[System.Serializable]
public class WMDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
	/// <summary>
	/// A missing key gives 0. A present value goes through Convert, so a string like "1.5" is
	/// parsed, and a value that can't convert throws.
	/// </summary>
	public float getFloat(TKey pKey)
	{
		if(!ContainsKey(pKey))
		{
			return 0;
		}
		return Convert.ToSingle(this[pKey]);
	}

	public bool getBool(TKey pKey)
	{
		if(!ContainsKey(pKey))
		{
			return false;
		}
		return Convert.ToBoolean(this[pKey]);
	}

	public string getString(TKey pKey)
	{
		if(!ContainsKey(pKey))
		{
			return string.Empty;
		}
		return Convert.ToString(this[pKey]);
	}

	public int getInt(TKey pKey)
	{
		if(!ContainsKey(pKey))
		{
			return 0;
		}
		// Convert rounds rather than truncates: 3.7f gives 4, and 2.5f gives 2 because halves go
		// to even. Values outside int range throw OverflowException.
		return Convert.ToInt32(this[pKey]);
	}

	//This function is great for handling 3rd party classes which cannot be serialized 
	public R getObject<R>(TKey pKey) where R : class
	{
		if(!ContainsKey(pKey))
		{
			return null;
		}
		// A stored value of another type gives null rather than throwing.
		return this[pKey] as R;
	}

	//This function is designed for Enums and structs 
	//Please do not use if you are retrieving a class object related
	public R getValue<R>(TKey pKey) where R : struct
	{
		if (!ContainsKey (pKey))
		{
			return default(R);
		}

		// Unboxing throws InvalidCastException if the stored value is a different struct type.
		return (R)(object)this [pKey];
	}

	public object getObject(TKey pKey)
	{
		// Unlike the other getters, a missing key throws KeyNotFoundException here.
		return this[pKey];
	}
}
