/*
 * Drives a Spine salt-and-pepper shaker through a small state machine. The public shake and stop
 * calls each pick a state, and _setStateShaker applies that state's skin and animation on track 0,
 * adding the shake sound for the shake states. Fade in and fade out tween alpha with the shared
 * tweener, and the element is hidden only after the fade out completes.
 */
using Spine;
using System.Collections.Generic;

public class Shakers : SpineAnimatedElement
{
	private enum STATE_SHAKERS
	{
		NONE,
		SALT_IDLE,
		PEPPER_IDLE,
		SALT_SHAKE,
		PEPPER_SHAKE
	}

	private Shakers.STATE_SHAKERS _stateShakers;

	private WMTweener _tweener;

	public Shakers(WMTweener tweener, string id = "Shaker", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.Shakers, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// NONE is stored directly rather than through _setStateShaker, so no skin or animation is
		// set until the first shake or stop call.
		this._stateShakers = Shakers.STATE_SHAKERS.NONE;
		this._tweener = tweener;
	}

	public override void dispose()
	{
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	private void _setStateShaker(Shakers.STATE_SHAKERS state)
	{
		this._stateShakers = state;
		// NONE has no case, so setting it only records the state and leaves the current skin and
		// animation in place.
		switch (this._stateShakers)
		{
		case Shakers.STATE_SHAKERS.PEPPER_IDLE:
			base.setSkin("pepper");
			base.setAnimation(0, SPINE_ANIM.Shakers_Idle, 0f, false, false);
			break;
		case Shakers.STATE_SHAKERS.SALT_IDLE:
			base.setSkin("salt");
			base.setAnimation(0, SPINE_ANIM.Shakers_Idle, 0f, false, false);
			break;
		case Shakers.STATE_SHAKERS.PEPPER_SHAKE:
			base.setSkin("pepper");
			base.setAnimation(0, SPINE_ANIM.Shakers_Sprinkle, 1f, true, true);
			ConstantsLocalization.playSound(SOUND.A_shake, 1f, 1f, true, false);
			break;
		case Shakers.STATE_SHAKERS.SALT_SHAKE:
			base.setSkin("salt");
			base.setAnimation(0, SPINE_ANIM.Shakers_Sprinkle, 1f, true, true);
			ConstantsLocalization.playSound(SOUND.A_shake, 1f, 1f, true, false);
			break;
		}
	}

	private void _onLeaveComplete(params object[] parameters)
	{
		base.visible = false;
	}

	public void performPepperShake()
	{
		this._setStateShaker(Shakers.STATE_SHAKERS.PEPPER_SHAKE);
	}

	public void performSaltShake()
	{
		this._setStateShaker(Shakers.STATE_SHAKERS.SALT_SHAKE);
	}

	/// <summary>
	/// Only "pepper" and "salt" are matched; any other string, including null, leaves the state
	/// unchanged.
	/// </summary>
	public void stopShaking(string skin)
	{
		switch (skin)
		{
		case "pepper":
			this._setStateShaker(Shakers.STATE_SHAKERS.PEPPER_IDLE);
			break;
		case "salt":
			this._setStateShaker(Shakers.STATE_SHAKERS.SALT_IDLE);
			break;
		}
	}

	public void enterFadeIn(float pAlpha)
	{
		// Alpha starts at zero so the tween fades from transparent up to pAlpha.
		this.alpha = 0f;
		base.visible = true;
		this._tweener.tween(this, 0.2f, new Dictionary<string, float>
		{
			{
				"alpha",
				pAlpha
			}
		}, true, EASE.EASE_QUAD, 0f, string.Empty);
	}

	public void leaveFadeOut()
	{
		this._tweener.tween(this, 0.2f, new Dictionary<string, float>
		{
			{
				"alpha",
				0f
			}
		}, true, EASE.EASE_QUAD, 0f, string.Empty).onComplete(new WMTweenDef.TweenCompleteDelegate(this._onLeaveComplete));
	}
}
