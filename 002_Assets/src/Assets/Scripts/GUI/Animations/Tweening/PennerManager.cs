/*
 * Maps an EASE value to an easing function shaped like WMTweener's delegate. Each function returns
 * start at time 0 and start plus diff at time dur; only elasticOut clamps time.
 */
using UnityEngine;

/// <summary>
/// Robert Penner's easing equations, by EASE: each gives the value at elapsed time el of a tween
/// from start by diff over dur.
/// </summary>
public static class PennerManager
{
	public static WMTweener.EaseDelegate getEaseMethod(EASE pEase)
	{
		switch (pEase)
		{
			case EASE.EASE_IN:
			case EASE.EASE_QUAD_IN:
				return quadIn;
			case EASE.EASE_OUT:
			case EASE.EASE_QUAD_OUT:
				return quadOut;
			case EASE.EASE:
			case EASE.EASE_QUAD:
				return quadInOut;
			case EASE.EASE_ELASTIC_OUT:
				return elasticOut;
			// Any EASE not listed above eases linearly.
			default:
				return linear;
		}
	}

	private static float linear(float start, float diff, float el, float dur)
	{
		return diff * el / dur + start;
	}

	private static float quadIn(float start, float diff, float el, float dur)
	{
		el /= dur;
		return diff * el * el + start;
	}

	private static float quadOut(float start, float diff, float el, float dur)
	{
		el /= dur;
		return -diff * el * (el - 2) + start;
	}

	private static float quadInOut(float start, float diff, float el, float dur)
	{
		// Time is measured in half-durations: with dur 2 and el 1, el becomes 1, and the second
		// branch runs with el 0, giving start + diff/2, the midpoint.
		el /= dur / 2;
		if (el < 1)
			return diff / 2 * el * el + start;
		el--;
		return -diff / 2 * (el * (el - 2) - 1) + start;
	}

	private static float elasticOut(float start, float diff, float el, float dur)
	{
		if (el <= 0)
			return start;
		el /= dur;
		if (el >= 1)
			return start + diff;
		float period = dur * 0.3f;
		// The shift of a quarter period makes the sine start at -1 at time 0, which cancels the
		// added diff; the 2^(-10·el) factor then damps the swing around start + diff.
		float shift = period / 4;
		return diff * Mathf.Pow(2, -10 * el) * Mathf.Sin((el * dur - shift) * (2 * Mathf.PI) / period) + diff + start;
	}
}
