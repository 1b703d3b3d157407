// Stand-in for the Spine 3.x runtime's AnimationState: every animation name exists and lasts one
// second; Start, Complete and End fire in Spine's order as the skeleton is updated frame by frame,
// and a looping track completes once a second. Blank skeletons have no keyed events.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}

		public string Name { get; private set; }
		public float Duration { get; private set; }
	}

	public class EventData
	{
		public EventData(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class Event
	{
		public Event(EventData data)
		{
			Data = data;
		}

		public EventData Data { get; private set; }
	}

	public class TrackEntry
	{
		public Animation animation;
		public float time;
		public float lastTime = -1;
		public float endTime;
		public float delay;
		public bool loop;
		public TrackEntry next;

		public Animation Animation { get { return animation; } }
		public float Time { get { return time; } set { time = value; } }
		public float EndTime { get { return endTime; } }
		public bool Loop { get { return loop; } set { loop = value; } }
	}

	public class AnimationState
	{
		public const float DURATION = 1;

		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

		public float TimeScale = 1;

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = newEntry(animationName, loop);
			setCurrent(trackIndex, entry);
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = newEntry(animationName, loop);
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null)
			{
				setCurrent(trackIndex, entry);
				return entry;
			}
			while (last.next != null)
				last = last.next;
			last.next = entry;
			entry.delay = delay <= 0 ? delay + last.endTime : delay;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			TrackEntry current = GetCurrent(trackIndex);
			if (current == null)
				return;
			if (End != null)
				End(this, trackIndex);
			_tracks[trackIndex] = null;
		}

		public void ClearTracks()
		{
			for (int i = 0; i < _tracks.Count; i++)
				ClearTrack(i);
		}

		/// <summary>Advances every track; a queued entry starts at its delay, a finished one-shot ends.</summary>
		public void Update(float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < _tracks.Count; i++)
			{
				TrackEntry current = _tracks[i];
				if (current == null)
					continue;
				current.time += delta;
				TrackEntry next = current.next;
				if (next != null)
				{
					next.time = current.lastTime - next.delay;
					if (next.time >= 0)
						setCurrent(i, next);
				}
				else if (!current.loop && current.lastTime >= current.endTime)
					ClearTrack(i);
			}
		}

		/// <summary>Fires Complete when a track reaches its end (each loop for a looping track).</summary>
		public void Apply()
		{
			for (int i = 0; i < _tracks.Count; i++)
			{
				TrackEntry current = _tracks[i];
				if (current == null)
					continue;
				float lastTime = current.lastTime, time = current.time, endTime = current.endTime;
				bool complete = current.loop
					? lastTime >= 0 && (lastTime % endTime > time % endTime || (int)(lastTime / endTime) < (int)(time / endTime))
					: lastTime < endTime && time >= endTime;
				if (complete && Complete != null)
					Complete(this, i, (int)(time / endTime));
				current.lastTime = current.time;
			}
		}

		private TrackEntry newEntry(string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry();
			// Any name is accepted and lasts DURATION; Spine's SetAnimation by name looks the
			// animation up in the skeleton data and throws ArgumentException when it is not found.
			entry.animation = new Animation(animationName, DURATION);
			entry.loop = loop;
			entry.endTime = DURATION;
			return entry;
		}

		private void setCurrent(int index, TrackEntry entry)
		{
			while (_tracks.Count <= index)
				_tracks.Add(null);
			TrackEntry current = _tracks[index];
			if (current != null && End != null)
				End(this, index);
			_tracks[index] = entry;
			if (Start != null)
				Start(this, index);
		}
	}
}
