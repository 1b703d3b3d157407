/*
 * A basket element that grows in and shrinks out through the shared tweener and plays its
 * chop-vegetables Spine animation once; leaving hides it only when the shrink tween completes.
 */
using System.Collections.Generic;

public class Basket : SpineAnimatedElement
{
	private enum STATE
	{
		NONE,
		CHOP_VEGGIES
	}

	private Basket.STATE _state;

	private WMTweener _tweener;

	public Basket(WMTweener tweener, string id = "Basket", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.Basket, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._state = Basket.STATE.NONE;
		this._tweener = tweener;
	}

	public override void dispose()
	{
		// Runs before base.dispose and before _tweener is cleared, since the call needs the
		// tweener reference.
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	private void _setStateBasket(Basket.STATE state)
	{
		this._state = state;
		// Only CHOP_VEGGIES starts an animation; setting NONE just records the state and leaves
		// the current animation playing.
		if (this._state == Basket.STATE.CHOP_VEGGIES)
		{
			// Track 0, played once (loop false), from the setup pose.
			base.setAnimation(0, SPINE_ANIM.Basket_Chop_Vegetables, 1f, false, true);
		}
	}

	private void _onLeaveComplete(params object[] parameters)
	{
		base.visible = false;
	}

	public void enterScaleIn(float scale)
	{
		// Starts from zero scale so the tween always grows from nothing to the given scale.
		this.scaleX = (this.scaleY = 0f);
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

	public void leaveScaleOut()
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

	public void performChopVeggies()
	{
		this._setStateBasket(Basket.STATE.CHOP_VEGGIES);
	}
}
