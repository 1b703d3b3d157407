/*
 * Flat sprite shadow that a tweener grows into view at half opacity or shrinks away, sized
 * relative to the scale given at construction.
 */
using System.Collections.Generic;

public class Shadow : SpriteElement
{
	private WMTweener _tweener;

	/// <summary>
	/// The constructor scale, kept so that show can size the shadow relative to it.
	/// </summary>
	private float _baseScaleX;

	private float _baseScaleY;

	public Shadow(WMTweener tweener, float x, float y, float z, float scaleX, float scaleY) : base(ASSET.NONE, SPRITE.lt_k_shadow_temp, "Shadow", x, y, z, 0f, 0f, 0f, 1f, scaleX, scaleY, 1f)
	{
		this._tweener = tweener;
		this._baseScaleX = scaleX;
		this._baseScaleY = scaleY;
	}

	public override void dispose()
	{
		// Stops any tweens on this shadow before the base dispose runs and before the tweener
		// reference is dropped.
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	public void hide()
	{
		// Takes size and alpha to zero in 0.05 seconds, linearly, instead of using a caller-chosen
		// duration as show does.
		this._tweener.tween(this, 0.05f, new Dictionary<string, float>
		{
			{
				"scaleX",
				0f
			},
			{
				"scaleY",
				0f
			},
			{
				"alpha",
				0f
			}
		}, true, EASE.LINEAR, 0f, string.Empty);
	}

	public void show(float duration, float scale)
	{
		// Targets are relative to the constructor scale: a base scaleX of 2 with scale 0.5 tweens
		// scaleX to 1. Alpha always ends at 0.5, never fully opaque.
		this._tweener.tween(this, duration, new Dictionary<string, float>
		{
			{
				"scaleX",
				1f * this._baseScaleX * scale
			},
			{
				"scaleY",
				1f * this._baseScaleY * scale
			},
			{
				"alpha",
				0.5f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}
}
