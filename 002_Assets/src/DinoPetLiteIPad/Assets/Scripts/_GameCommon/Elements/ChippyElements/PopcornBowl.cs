/*
 * Scales a popcorn bowl sprite in and out with the shared tweener. enter shows the bowl and grows
 * it from zero to a given scale, and leave shrinks it back to zero, hiding it only once that tween
 * completes.
 */
using System.Collections.Generic;

public class PopcornBowl : SpriteElement
{
	private WMTweener _tweener;

	public PopcornBowl(WMTweener tweener, string id = "Popcorn", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.BasicSprite, SPRITE.lt_k_corn_bowl, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._tweener = tweener;
	}

	/// <summary>
	/// Stops this element's tweens before base disposal, then clears the tweener, so enter and
	/// leave cannot be called afterwards.
	/// </summary>
	public override void dispose()
	{
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	public void enter(float scale)
	{
		base.visible = true;
		// Both axes start at zero so the tween grows the bowl from nothing; enter(1) runs scaleX
		// and scaleY from 0 to 1.
		this.scaleY = (this.scaleX = 0f);
		this._tweener.tween(this, 0.2f, new Dictionary<string, float>
		{
			{
				"scaleX",
				scale
			},
			{
				"scaleY",
				scale
			}
		}, true, EASE.EASE_QUAD, 0f, string.Empty);
	}

	public void leave()
	{
		this._tweener.tween(this, 0.2f, new Dictionary<string, float>
		{
			{
				"scaleX",
				0f
			},
			{
				"scaleY",
				0f
			}
		}, true, EASE.EASE_QUAD, 0f, string.Empty).onComplete(new WMTweenDef.TweenCompleteDelegate(this._onLeaveComplete));
	}

	private void _onLeaveComplete(params object[] parameters)
	{
		base.visible = false;
	}
}
