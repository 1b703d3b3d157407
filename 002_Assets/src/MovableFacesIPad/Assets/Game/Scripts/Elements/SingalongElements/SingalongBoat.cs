/*
 * Spine-animated boat that grows in at a given y, plays its floating animation when performIdle is
 * called, and shrinks away before hiding. Entrance and exit are scale tweens on the shared
 * tweener; the animation state is independent of them.
 */
using System.Collections.Generic;

public class SingalongBoat : SpineAnimatedElement
{
	private enum STATE
	{
		NONE,
		IDLE
	}

	/// <summary>
	/// Set only through performIdle; nothing here returns it to NONE.
	/// </summary>
	private SingalongBoat.STATE _stateSingalongBoat;

	private WMTweener _tweener;

	public SingalongBoat(WMTweener tweener, string id = "SingalongBoat", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.SingAlongBoat, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._stateSingalongBoat = SingalongBoat.STATE.NONE;
		this._tweener = tweener;
	}

	public override void dispose()
	{
		base.dispose();
		this._tweener = null;
	}

	private void _setStateSingalongBoat(SingalongBoat.STATE state)
	{
		this._stateSingalongBoat = state;
		if (this._stateSingalongBoat == SingalongBoat.STATE.IDLE)
		{
			// This is the only animation the boat starts, and it passes true as the fourth
			// argument.
			base.setAnimation(0, SPINE_ANIM.SingAlongBoat_floating, 1f, true, true);
		}
	}

	private void _onLeaveComplete(params object[] parameters)
	{
		base.visible = false;
	}

	public void enter(float scale, float y)
	{
		// Scale starts at 0 and grows to the given scale over 0.2 seconds at the given y; x is
		// left unchanged.
		this.scaleY = (this.scaleX = 0f);
		this.pos.y = y;
		base.visible = true;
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
		// Shrinks both axes to zero over 0.2 seconds, then _onLeaveComplete hides the boat.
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

	public void performIdle()
	{
		this._setStateSingalongBoat(SingalongBoat.STATE.IDLE);
	}
}
