/// <summary>
/// Spine-animated fruit or vegetable whose skin is fixed at construction from the VEGGIE value.
/// enter makes it visible and plays the in animation. When that animation completes, the completion
/// handler switches to a looping-style idle. leave plays the out animation, and when that
/// completes, the handler hides the element. The handler branches on the stored state rather than
/// on the animation's name, then always forwards to the base handler.
/// </summary>
public class SingalongVeggies : SpineAnimatedElement
{
	public enum VEGGIE
	{
		APPLE,
		BROCCOLI,
		CARROT,
		CORN,
		EGGPLANT,
		ONION,
		ORANGE,
		PEAR,
		PEPPER,
		TOMATO
	}

	private enum STATE
	{
		NONE,
		IDLE,
		IN,
		OUT
	}

	private SingalongVeggies.STATE _state;

	/// <summary>
	/// Chosen at construction and never changed; its only use is selecting the skin.
	/// </summary>
	private SingalongVeggies.VEGGIE _veggie;

	private WMTweener _tweener;

	public SingalongVeggies(SingalongVeggies.VEGGIE veggieType, WMTweener tweener, string id = "SingalongVeggie", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.SingALongVeggies, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._state = SingalongVeggies.STATE.NONE;
		this._veggie = veggieType;
		this._tweener = tweener;
		// Each skin name must exist in the SingALongVeggies skeleton; the skin is applied once,
		// before any animation is set.
		switch (this._veggie)
		{
		case SingalongVeggies.VEGGIE.APPLE:
			base.setSkin("apple");
			break;
		case SingalongVeggies.VEGGIE.BROCCOLI:
			base.setSkin("broccoli");
			break;
		case SingalongVeggies.VEGGIE.CARROT:
			base.setSkin("carrot");
			break;
		case SingalongVeggies.VEGGIE.CORN:
			base.setSkin("corn");
			break;
		case SingalongVeggies.VEGGIE.EGGPLANT:
			base.setSkin("eggplant");
			break;
		case SingalongVeggies.VEGGIE.ONION:
			base.setSkin("onion");
			break;
		case SingalongVeggies.VEGGIE.ORANGE:
			base.setSkin("orange");
			break;
		case SingalongVeggies.VEGGIE.PEAR:
			base.setSkin("pear");
			break;
		case SingalongVeggies.VEGGIE.PEPPER:
			base.setSkin("pepper");
			break;
		case SingalongVeggies.VEGGIE.TOMATO:
			base.setSkin("tomato");
			break;
		}
	}

	public override void dispose()
	{
		// Stops this element's tweens before the base teardown, while the tweener reference is
		// still set.
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	private void _setStateSingalongVeggie(SingalongVeggies.STATE state)
	{
		this._state = state;
		// NONE matches no case and sets no animation.
		switch (this._state)
		{
		case SingalongVeggies.STATE.IDLE:
			base.setAnimation(0, SPINE_ANIM.SingALongVeggies_idle, 1f, true, true);
			break;
		case SingalongVeggies.STATE.IN:
			base.setAnimation(0, SPINE_ANIM.SingALongVeggies_in2, 1f, false, true);
			break;
		case SingalongVeggies.STATE.OUT:
			// The out animation passes 2 as the third argument, where in and idle pass 1.
			base.setAnimation(0, SPINE_ANIM.SingALongVeggies_out, 2f, false, true);
			break;
		}
	}

	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// Finishing the entrance starts idle, and finishing out hides the element; a completion
		// while in IDLE or NONE changes nothing here.
		switch (this._state)
		{
		case SingalongVeggies.STATE.IN:
			this._setStateSingalongVeggie(SingalongVeggies.STATE.IDLE);
			break;
		case SingalongVeggies.STATE.OUT:
			base.visible = false;
			break;
		}
		// Runs after any state change above, so the base handler sees the newly set animation.
		base._handleAnimationComplete(state, trackIndex, loop);
	}

	public void enter()
	{
		base.visible = true;
		// visible is set before IN so the element is already shown when the in animation starts.
		this._setStateSingalongVeggie(SingalongVeggies.STATE.IN);
	}

	public void leave()
	{
		this._setStateSingalongVeggie(SingalongVeggies.STATE.OUT);
	}
}
