/*
 * Spine-animated pan that grows in at a given y, shrinks away before hiding, and plays either a
 * toggle animation or a vegetable-heating animation. The state setter picks one animation per
 * state. No completion handler is overridden, so nothing in this class changes state when an
 * animation ends.
 */
using System.Collections.Generic;

public class SingalongPan : SpineAnimatedElement
{
	private enum STATE
	{
		NONE,
		TOGGLE,
		COOK_VEGGIES
	}

	private SingalongPan.STATE _state;

	private WMTweener _tweener;

	public SingalongPan(WMTweener tweener, string id = "SingalongBoat", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.SingALongPan, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._state = SingalongPan.STATE.NONE;
		this._tweener = tweener;
	}

	public override void dispose()
	{
		// Stops this pan's tweens before the base teardown, while the tweener reference is still
		// set.
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	private void _setStateSingalongPan(SingalongPan.STATE state)
	{
		this._state = state;
		// TOGGLE passes true as the fourth argument and COOK_VEGGIES passes false; NONE sets no
		// animation.
		if (this._state != SingalongPan.STATE.TOGGLE)
		{
			if (this._state == SingalongPan.STATE.COOK_VEGGIES)
			{
				base.setAnimation(0, SPINE_ANIM.SingALongPan_Heat_Vegetables, 1f, false, true);
			}
		}
		else
		{
			base.setAnimation(0, SPINE_ANIM.SingALongPan_toggle, 1f, true, true);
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
		// Shrinks both axes to zero over 0.2 seconds, then _onLeaveComplete hides the pan.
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

	public void performToggle()
	{
		this._setStateSingalongPan(SingalongPan.STATE.TOGGLE);
	}

	public void performCookVeggies()
	{
		this._setStateSingalongPan(SingalongPan.STATE.COOK_VEGGIES);
	}
}
