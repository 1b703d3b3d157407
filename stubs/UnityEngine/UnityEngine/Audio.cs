// Stand-in for Unity's audio: nothing is heard; a source plays its clip for the clip's length in frame time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Blank clips are silent and last one second.</summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		private float _startedAt = -1;
		private float _pausedTime;

		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		public void Play()
		{
			_startedAt = Time.time;
			_pausedTime = -1;
			if (clip != null)
				Debug.Log("[sound] " + clip.name);
		}

		public void Stop()
		{
			_startedAt = -1;
			_pausedTime = -1;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				_pausedTime = time;
				_startedAt = -1;
			}
		}

		public void UnPause()
		{
			if (_pausedTime >= 0)
			{
				_startedAt = Time.time - _pausedTime / pitchFactor;
				_pausedTime = -1;
			}
		}

		private float pitchFactor
		{
			get { return pitch <= 0 ? 1 : pitch; }
		}

		/// <summary>Seconds into the clip.</summary>
		public float time
		{
			get
			{
				if (_pausedTime >= 0)
					return _pausedTime;
				if (_startedAt < 0 || clip == null)
					return 0;
				float t = (Time.time - _startedAt) * pitchFactor;
				return loop ? t % clip.length : Mathf.Min(t, clip.length);
			}
		}

		public bool isPlaying
		{
			get { return _startedAt >= 0 && clip != null && (loop || (Time.time - _startedAt) * pitchFactor < clip.length); }
		}
	}
}
