using System;
using System.Collections.Generic;

/// <summary>
/// Random numbers, optionally from a named seeded stream, and weighted picks from tagged lists.
/// </summary>
public class WMRandom
{
	private Random _random;
	private Dictionary<string, Random> _seeded;
	private Dictionary<string, List<KeyValuePair<object, double>>> _weights;

	public WMRandom()
	{
		_random = new Random();
		_seeded = new Dictionary<string, Random>();
		_weights = new Dictionary<string, List<KeyValuePair<object, double>>>();
	}

	/// <summary>Starts a new seeded stream under the tag.</summary>
	public void setSeed(string pTag)
	{
		_seeded[pTag] = new Random(_random.Next());
	}

	private Random _stream(string pTag)
	{
		Random seeded;
		return !string.IsNullOrEmpty(pTag) && _seeded.TryGetValue(pTag, out seeded) ? seeded : _random;
	}

	/// <summary>A whole number from min to max, both included.</summary>
	public int getRandomInt(int pMin, int pMax, string pSeedTag = "")
	{
		return _stream(pSeedTag).Next(pMin, pMax + 1);
	}

	public float getRandomFloat(float pMin, float pMax, string pSeedTag = "")
	{
		return pMin + (float)_stream(pSeedTag).NextDouble() * (pMax - pMin);
	}

	public T getRandomObject<T>(params T[] pItems)
	{
		return pItems[getRandomInt(0, pItems.Length - 1)];
	}

	/// <summary>Empties the weighted list under the tag.</summary>
	public void startWeight(string pTag)
	{
		_weights[pTag] = new List<KeyValuePair<object, double>>();
	}

	/// <summary>Adds an item to the weighted list under the tag; with replace, an item already there takes the new weight.</summary>
	public void addWeight<T>(T item, double weight, string tag = "", bool replace = true)
	{
		if (!_weights.ContainsKey(tag))
			startWeight(tag);
		List<KeyValuePair<object, double>> list = _weights[tag];
		if (replace)
			list.RemoveAll(entry => entry.Key.Equals(item));
		list.Add(new KeyValuePair<object, double>(item, weight));
	}

	/// <summary>Picks an item of the weighted list under the tag, each as likely as its weight.</summary>
	public T getWeight<T>(string pTag)
	{
		List<KeyValuePair<object, double>> list = _weights[pTag];
		double total = 0;
		foreach (KeyValuePair<object, double> entry in list)
			total += entry.Value;
		double pick = _random.NextDouble() * total;
		foreach (KeyValuePair<object, double> entry in list)
		{
			if (entry.Value > 0 && pick < entry.Value)
				return (T)entry.Key;
			pick -= entry.Value;
		}
		return (T)list[list.Count - 1].Key;
	}
}
