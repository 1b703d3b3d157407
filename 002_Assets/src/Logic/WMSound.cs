/*
 * Loads audio clips into a cache keyed by sound id on first use, and plays one music track plus
 * any number of effect clips on the GameObject passed to setGameObject. update(dt) must be called
 * every frame. It advances the volume and pitch tweens, detects finished music and starts the next
 * queued track, and drops disposed effect clips from the playing list. The mute flags and
 * _cachedMusicVolume are shared by playMusic, setMuteMusic and fadeMusic, so unmuting restores the
 * last volume that was asked for.
 */
using UnityEngine;
using System.Collections.Generic;

public class WMSound
{
	#region members
	private GameObject _object; 
	/// <summary>
	/// Entries stay here until unloadCachedClips removes them; both _getClip and _cacheClip add to
	/// it.
	/// </summary>
	private Dictionary<SOUND, AudioClipCache> _loadedClips;
	private List<WMSoundClip> _playingSounds;
	private WMSoundClip _playingMusic;
	private List<MusicQueue> _queuedMusic;
	private WMTweener _tween;
	private bool _muteSfx;
	private bool _muteMusic;
	private float _cachedMusicVolume;
	#endregion

	#region constructor
	public WMSound()
	{
		_loadedClips 		= new Dictionary<SOUND, AudioClipCache>();
		_playingSounds 		= new List<WMSoundClip>();
		_queuedMusic 		= new List<MusicQueue>();
		_tween 				= new WMTweener();
		_playingMusic 		= null;
		_muteSfx 			= false;
		_muteMusic 			= false;
		_cachedMusicVolume	= 1;
	}
	#endregion

	#region public API
	public void setGameObject(GameObject pObject)
	{
		_object = pObject;
	}

	public WMSoundClip playMusic(SOUND pId, float pVol = 1, bool pLoop = true)
	{
		if (pId == SOUND.NONE)
		{
			Debug.Log("[WMSound](playMusic) Can't play music without an id.");
			return null;
		}

		AudioClipCache workSound = _getClip(pId);

		if (workSound == null)
			return null;
				
		// If the same id is already playing, the existing clip is returned unchanged; playMusic(X,
		// 0.5) while X plays at 1 keeps volume 1.
		if (_playingMusic != null && _playingMusic.id == pId)
			return _playingMusic;
	
		if (_playingMusic != null)
		{ 
			_playingMusic.dispose();
			_playingMusic = null;
		}
		
		_playingMusic = new WMSoundClip(_object, workSound, pVol, pLoop);
		workSound = null;

		if (mutedMusic)
			_playingMusic.volume = 0;

		// Stored even when muted, so a later unmute plays at the requested volume.
		_cachedMusicVolume = pVol;

		return _playingMusic;		
	}

	// get the current music that we're playing
	public SOUND currentMusic
	{
		get 
		{  	
			// A disposed track already reads as silence before update clears the field.
			if (_playingMusic == null || _playingMusic.disposed)
				return SOUND.NONE;
			else 
				return _playingMusic.id; 
		}
	}

	public void queueMusic(SOUND pId, float pVol = 1, bool pLoop = true, bool pClearQueue = true)
	{
		// By default the whole queue is replaced; pass false to append. update dequeues one track
		// each time no music is playing.
		if (pClearQueue)
			_queuedMusic.Clear();

		_queuedMusic.Add(new MusicQueue(pId, pVol, pLoop));
	}
	
	public void clearMusicQueue()
	{
		_queuedMusic.Clear();
	}
	
	public WMSoundClip playClip(SOUND pId, float pVol = 1, float pPitch = 1, bool pStopOtherInstances = true, bool pLoop = false)
	{
		if (pId == SOUND.NONE)
			return null;
		
		// Effect ids go through getLocalizedId before the cache lookup, so the cache and the
		// comparisons below use the localized id.
		AudioClipCache workSound = _getClip(ConstantsLocalization.getLocalizedId<SOUND>(pId));
		
		if (workSound == null)
			return null;
		
		if (pStopOtherInstances)
		{
			foreach (WMSoundClip sound in _playingSounds)
			{ 
				// Stopped clips stay in the list until update removes them once they report
				// disposed.
				if (!sound.disposed && sound.id == workSound.id)
					sound.stop();
			}
		}

		WMSoundClip sndClip = new WMSoundClip(_object, workSound, pVol, pLoop, pPitch);
		workSound = null;
		
		_playingSounds.Add(sndClip);

		if (mutedSfx)
			sndClip.volume = 0;

		return sndClip;
	}

	public bool isPlaying(SOUND pId)
	{
		foreach (WMSoundClip sound in _playingSounds)
		{ 
			// Any listed clip counts, disposed or not, until update prunes it.
			if (sound.id == ConstantsLocalization.getLocalizedId<SOUND>(pId))
			return true;
		}
		
		return false;
	}

	public void stopClip(SOUND pId)
	{
		foreach (WMSoundClip sound in _playingSounds)
		{ 
			if (!sound.disposed && sound.id == ConstantsLocalization.getLocalizedId<SOUND>(pId))
				sound.stop();
		}
	}
	
	// kill all currently playing sounds 
	public void resetSounds()
	{
		foreach (WMSoundClip sound in _playingSounds)
		{ 
			sound.stop();
		}
	}

	// mute global SFX
	public void setMuteSfx(bool pMute)
	{ 
		mutedSfx = pMute;
		
		foreach (WMSoundClip sound in _playingSounds)
		{ 
			// Unmuting sets every listed effect to 1, whatever volume it was started with.
			sound.volume = mutedSfx ? 0 : 1;
		}
	}

	// mute global music
	public void setMuteMusic(bool pMute)
	{ 
		mutedMusic = pMute;

		if (_playingMusic != null)
		{
			if (mutedMusic) 
			{
				// The live, possibly faded, volume is saved so that unmuting restores it.
				_cachedMusicVolume = _playingMusic.volume;
				_playingMusic.volume = 0;
			}
			else
				_playingMusic.volume = _cachedMusicVolume;
		}
	}

	// enable the global pitch being modified
    public void setMusicPitch(float pPitch, float pRate = 0.5f)
    {
        if (_playingMusic != null)
        { 
            _tween.tween(_playingMusic, pRate, new Dictionary<string, float> { { "pitch", pPitch } }, true, EASE.LINEAR, 0f, string.Empty);
        }
    }

	// stop / kill the music
	public void stopMusic()
	{ 
		if (_playingMusic != null)
		{
			_playingMusic.dispose();
			_playingMusic = null;
		}
	}

	// fade out the current music
	public void fadeOutMusic(float pRate = 1)
	{ 
		if (_playingMusic != null)
		{ 
			// When the volume reaches 0, stopMusic disposes the track, which lets update start the
			// next queued one.
			_tween.tween(_playingMusic, pRate, new Dictionary<string, float> { { "volume", 0f } }, true,
					EASE.LINEAR, 0f, string.Empty).onComplete(stopMusic);
		}
		else
			Debug.Log("Can't Fade Music, nothing playing");
	}

	// fade the current music to a volume
	public void fadeMusic(float pVol, float pRate = 1)
	{ 
		// While muted, no tween runs but the target is still cached for the unmute. The clamp
		// applies only here, so fadeMusic(1.5) caches 1 when unmuted but 1.5 when muted.
		if (!mutedMusic)
		{
			if (pVol > 1)
				pVol = 1;
			
			if (_playingMusic != null)
			{ 
				_tween.tween(_playingMusic, pRate, new Dictionary<string, float> { { "volume", pVol } }, true, EASE.LINEAR, 0f, string.Empty);
			}
			else
				Debug.Log("Can't Fade Music, nothing playing");
		}
		
		_cachedMusicVolume = pVol;
	}

	// cache all the music in a folder 
	public void cacheSoundFolders(params SOUND_FOLDER[] pFolders)
	{ 
		foreach(SOUND_FOLDER folder in pFolders)
		{ 
			cacheClips(SoltaRa.instance.assets.soundFolder(folder));
		}		
	}

	// cache a sound by id
	public void cacheClips(params SOUND[] pClips)
	{ 
		foreach(SOUND clip in pClips)
		{ 
			_cacheClip(clip);
		}
	}

	// cached clips are never unloaded, so you should do it your self for memory purposes
	public void unloadCachedClips()
	{
		// Keys are collected first because removing from the dictionary while enumerating Keys
		// throws InvalidOperationException.
		List<SOUND> toDelete = new List<SOUND>();

		foreach (SOUND sound in _loadedClips.Keys)
		{ 
			// clips in use can't be deleted
			if (!_loadedClips[sound].isInUse)
			{
				_loadedClips[sound].dispose();
				toDelete.Add(sound);
			}			
		}

		while (toDelete.Count > 0)
		{ 
			_loadedClips.Remove(toDelete[toDelete.Count - 1]);
			toDelete.RemoveAt(toDelete.Count - 1);
		}

		toDelete = null;
	}

	public void setMusicVolume(float pVol)
	{ 
		if (_playingMusic == null)
			return;

		_playingMusic.volume = pVol;
	}
	#endregion

	#region frame update
	public void update(float dt)
    {
		_tween.update(dt);

		// checkComplete may dispose the track, and the test below then frees the slot in the same
		// frame.
		if (_playingMusic != null)
			_playingMusic.checkComplete();

		if (_playingMusic == null || _playingMusic.disposed)
		{
			_playingMusic = null;

			if (_queuedMusic.Count > 0)
			{
				MusicQueue mq = _queuedMusic[0];
				_queuedMusic.RemoveAt(0);
				// If the clip fails to load, playMusic returns null and the slot stays empty, so
				// the next update takes the following queued track.
				playMusic(mq.id, mq.volume, mq.loop);
			}
		}
		
		int clipNum = _playingSounds.Count;
		
		// The list is walked backwards, so each RemoveAt only shifts indices that have already
		// been visited.
		while(clipNum > 0)
		{
			clipNum--;
			_playingSounds[clipNum].checkComplete();
			if (_playingSounds[clipNum].disposed) 
				_playingSounds.RemoveAt(clipNum);
		}
	}
	#endregion

	#region private methods
	// get a clip, and cache it if it's not at the moment
	private AudioClipCache _getClip(SOUND pId)
	{ 
		if (!_loadedClips.ContainsKey(pId))
		{
			if (!_cacheClip(pId))
				return null;
		}

		return _loadedClips[pId]; 
	}

	// cache a clip from the asset pipeline
	private bool _cacheClip(SOUND pId)
	{ 
		// Returns true for a clip that is already cached; it returns false only when the asset
		// load gives null, and then nothing is added.
		if (_loadedClips.ContainsKey(pId))
            return true;

		AudioClip newClip = SoltaRa.instance.assets.loadClip(pId);
		if (newClip != null)
			_loadedClips.Add(pId, new AudioClipCache(newClip, pId));
		else
			return false;

		newClip = null;
		
		return true;
	}
	#endregion

	#region accessors
	public bool mutedSfx
	{ 
		get { return _muteSfx; }
		set { _muteSfx = value; }
	}

	public bool mutedMusic
	{
        get { return _muteMusic; }
        set { _muteMusic = value; }
    }
	#endregion 
}
