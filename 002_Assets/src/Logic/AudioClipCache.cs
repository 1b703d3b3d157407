using UnityEngine;

/// <summary>
/// A loaded clip and how many playing sounds use it.
/// </summary>
public class AudioClipCache
{
	private AudioClip _clip;
	private SOUND _id;
	private int _users;

	public AudioClipCache(AudioClip pClip, SOUND pId)
	{
		_clip = pClip;
		_id = pId;
		_users = 0;
	}

	public AudioClip clip
	{
		get { return _clip; }
	}

	public SOUND id
	{
		get { return _id; }
	}

	public bool isInUse
	{
		get { return _users > 0; }
	}

	public void retain()
	{
		_users++;
	}

	public void release()
	{
		if (_users > 0)
			_users--;
	}

	public void dispose()
	{
		Resources.UnloadAsset(_clip);
		_clip = null;
	}
}
