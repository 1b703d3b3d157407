/*
 * Wraps one playing sound. The constructor adds an AudioSource to the given GameObject, starts it
 * and retains the cached clip. dispose stops the source, releases the cache entry and destroys the
 * source. Callers must poll checkComplete: once the source stops playing, it calls the handler set
 * by onComplete with its stored arguments and then disposes.
 */
using System;
using UnityEngine;

public class WMSoundClip
{	
	#region members
	public delegate void SoundOverDelegate(params object[] args);

	private AudioClipCache _soundClip;
	private AudioSource _source;

	private object[] _completionArgs;
	private SoundOverDelegate _completionHandler;
	
	private float _volume;
	private float _normalizedVolume;
	private bool _disposed;
	#endregion 
	#region constructor
	public WMSoundClip(GameObject gO, AudioClipCache pClip, float pVolume, bool pLoop, float pPitch = 1)
    {
		_source = gO.AddComponent<AudioSource>();
		_source.playOnAwake = false;
		_source.clip = pClip.clip;
		_volume = pVolume;
		_source.volume = pVolume;
		_source.loop = pLoop;
		_source.pitch = pPitch;
		_completionHandler = null;

		_soundClip = pClip;
		// This retain is paired with the release in dispose, which the _disposed flag limits to
		// one call.
		_soundClip.retain();
		_source.Play();

		_disposed = false;
		_normalizedVolume = 1;
	}
	#endregion

	#region public API
	public void dispose()
	{
		if (_disposed)
			return;

		_disposed = true;
		stop();
		
		_soundClip.release();
		_soundClip = null;
		
		UnityEngine.Object.Destroy(_source);
		_source = null;

		_completionArgs = null;
		_completionHandler = null;
	}

	#region accessors
	public SOUND id
	{ 
		get { return _soundClip.id; }
	}

	public bool disposed
	{ 
		get { return _disposed; }
	}

	public float volume
	{ 
		get { return _normalizedVolume; }
		set 
		{ 
			// The value is a multiplier on the construction volume. For example, a base of 0.8
			// with volume 0.5 plays at 0.4.
			_normalizedVolume = value;
			if (_source != null)
				_source.volume = _volume * _normalizedVolume;
		}
	}
	
	public float pitch
	{ 
		get { return _source.pitch; }
		set 
		{ 
			if (_source != null)
				_source.pitch = value;
		}
	}

	public float time
	{
		get 
		{ 
			// Progress is returned as a fraction of the clip length, not in seconds.
			if (_source != null && _source.clip != null)
				return _source.time / _source.clip.length;
			else 
				return 0;
		}
	}
	#endregion

	public void stop()
	{ 
		if (!_disposed)
			_source.Stop();

		// Clearing the handler means a stopped clip never fires its completion callback.
		_completionArgs = null;
		_completionHandler = null;
	}

	// check if the clip has completed.
	public void checkComplete()
	{
		if (_disposed)
			return;

		// A looping source keeps playing, so this never disposes it while it loops.
		if (!_source.isPlaying)
		{ 
			if (_completionHandler != null)
				_completionHandler(_completionArgs);
			
			dispose();
		}
	}

	// pass in a function to be called when the clip is complete
	public WMSoundClip onComplete(SoundOverDelegate pFunction, params object[] pArgs)
	{ 
		// Returns this so the call can chain on the constructor. A later call replaces the earlier
		// handler.
		_completionHandler = pFunction;
		_completionArgs = pArgs;

		return this;
	}
	#endregion
}
