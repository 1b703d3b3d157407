using UnityEngine;

/// <summary>Convenience utility to adjust deltaTimes due to timeScale changing by tutorial or others</summary>
public class TimeKeeper
{
    private float _prevRealTime;

    /// <summary>CTOR</summary>
	public TimeKeeper ()
	{
        _prevRealTime = 0;
	}

    /// <summary>Our convenience handling to get delta times even the game is paused by unity. Call this once per update frame</summary>
    public float deltaTime
    {
        get
        {
            // Undoes time scaling: 0.008 s at timeScale 0.5 returns 0.016. Also clears the paused
            // baseline.
            if (Time.timeScale > 0)
            {
                _prevRealTime = 0;
                return Time.deltaTime / Time.timeScale;
            }

            // Zero marks no baseline, so the first paused call returns 0. The max blocks negative
            // deltas.
            if (_prevRealTime == 0)
            {
                _prevRealTime = Time.realtimeSinceStartup;
                return 0f;
            }

            float adjustedDT = Mathf.Max(Time.realtimeSinceStartup - _prevRealTime, 0);
            _prevRealTime = Time.realtimeSinceStartup;
            return adjustedDT;
        }
    }

    public void resetRealTime()
    {
        _prevRealTime = 0;
    }
}
