/// <summary>
/// An event: its id and its data, keyed by name.
/// </summary>
public class WMEvent
{
	public const string CHARACTER = "character";
	public const string QUEUE_EVENT_ID = "queueEventId";

	private EVENT _id;
	private WMDictionary<string, object> _data;

	public WMEvent(EVENT pId) : this(pId, new WMDictionary<string, object>())
	{
	}

	public WMEvent(EVENT pId, WMDictionary<string, object> pData)
	{
		_id = pId;
		_data = pData;
	}

	public EVENT id
	{
		get { return _id; }
	}

	public WMDictionary<string, object> data
	{
		get { return _data; }
	}

	/// <summary>An event whose data is the given key, value pairs, or the one dictionary given.</summary>
	public static WMEvent EventWithKeysAndObjects(EVENT pId, params object[] pKeysAndObjects)
	{
		if (pKeysAndObjects.Length == 1 && pKeysAndObjects[0] is WMDictionary<string, object>)
			return new WMEvent(pId, (WMDictionary<string, object>)pKeysAndObjects[0]);

		WMEvent wmEvent = new WMEvent(pId);
		for (int i = 0; i + 1 < pKeysAndObjects.Length; i += 2)
			wmEvent._data[(string)pKeysAndObjects[i]] = pKeysAndObjects[i + 1];
		return wmEvent;
	}
}
