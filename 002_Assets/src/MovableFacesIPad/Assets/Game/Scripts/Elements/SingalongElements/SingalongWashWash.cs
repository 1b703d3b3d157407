/*
 * Spine-animated washing scene that shows one item skin and plays scrub_in, one or two scrub
 * passes, then scrub_out. performWashItem stores the loop flag, sets the item skin, and starts IN.
 * From there, _handleAnimationComplete advances the state on each finished animation, using
 * _washLoopCount to decide when to leave SCRUB. Finishing OUT changes nothing, so the element
 * holds the end of scrub_out until the next performWashItem call.
 */
using Spine;

public class SingalongWashWash : SpineAnimatedElement
{
	public enum ITEM_SKIN
	{
		NONE,
		CUP,
		FORK,
		JAR,
		KNIFE,
		PAN,
		PLATE,
		POT,
		SPOON
	}

	protected enum STATE
	{
		IDLE_NONE,
		IN,
		SCRUB,
		OUT
	}

	private SingalongWashWash.STATE _state;

	/// <summary>
	/// Set on each performWashItem call: true makes scrub play twice before out, false plays it
	/// once.
	/// </summary>
	private bool _shouldLoopOnce;

	/// <summary>
	/// Counts finished scrub passes while _shouldLoopOnce is true, and is reset to 0 when OUT
	/// starts.
	/// </summary>
	private int _washLoopCount;

	public SingalongWashWash(string id = "SingalongWashWash", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.SingalongWashWash, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._state = SingalongWashWash.STATE.IDLE_NONE;
		this._washLoopCount = 0;
		// Applies the default skin and sets scrub_in with 0 as its third argument, where IN passes
		// 1.
		this._setState(SingalongWashWash.STATE.IDLE_NONE);
	}

	private void _setState(SingalongWashWash.STATE state)
	{
		this._state = state;
		switch (this._state)
		{
		case SingalongWashWash.STATE.IDLE_NONE:
			base.setSkin("default");
			base.setAnimation(0, SPINE_ANIM.SingalongWashWash_scrub_in, 0f, false, true);
			break;
		case SingalongWashWash.STATE.IN:
			base.setAnimation(0, SPINE_ANIM.SingalongWashWash_scrub_in, 1f, false, true);
			break;
		case SingalongWashWash.STATE.SCRUB:
			base.setAnimation(0, SPINE_ANIM.SingalongWashWash_scrub, 1f, false, true);
			break;
		case SingalongWashWash.STATE.OUT:
			base.setAnimation(0, SPINE_ANIM.SingalongWashWash_scrub_out, 1f, false, true);
			break;
		}
	}

	private void _setItemSkin(SingalongWashWash.ITEM_SKIN skin)
	{
		// Each name must exist as a skin in the SingalongWashWash skeleton; NONE maps to the same
		// default skin as the idle pose.
		switch (skin)
		{
		case SingalongWashWash.ITEM_SKIN.NONE:
			base.setSkin("default");
			break;
		case SingalongWashWash.ITEM_SKIN.CUP:
			base.setSkin("cup");
			break;
		case SingalongWashWash.ITEM_SKIN.FORK:
			base.setSkin("fork");
			break;
		case SingalongWashWash.ITEM_SKIN.JAR:
			base.setSkin("jar");
			break;
		case SingalongWashWash.ITEM_SKIN.KNIFE:
			base.setSkin("knife");
			break;
		case SingalongWashWash.ITEM_SKIN.PAN:
			base.setSkin("pan");
			break;
		case SingalongWashWash.ITEM_SKIN.PLATE:
			base.setSkin("plate");
			break;
		case SingalongWashWash.ITEM_SKIN.POT:
			base.setSkin("pot");
			break;
		case SingalongWashWash.ITEM_SKIN.SPOON:
			base.setSkin("spoon");
			break;
		}
	}

	protected override void _handleAnimationComplete(AnimationState state, int trackIndex, int loop)
	{
		// IN leads to SCRUB, and SCRUB leads to another SCRUB or to OUT; finishing OUT or the idle
		// pose falls through with no change.
		switch (this._state)
		{
		case SingalongWashWash.STATE.IN:
			this._setState(SingalongWashWash.STATE.SCRUB);
			break;
		case SingalongWashWash.STATE.SCRUB:
			// Trace with true: the first scrub ends, the count becomes 1, which is not greater
			// than 1, so scrub replays; the second ends, the count becomes 2, OUT starts, and the
			// count resets to 0.
			if (this._shouldLoopOnce)
			{
				this._washLoopCount++;
				if (this._washLoopCount > 1)
				{
					this._setState(SingalongWashWash.STATE.OUT);
					this._washLoopCount = 0;
				}
				else
				{
					this._setState(SingalongWashWash.STATE.SCRUB);
				}
			}
			else
			{
				// With false, a single scrub pass goes straight to OUT, and the count is cleared
				// so that a later run with true starts from 0.
				this._washLoopCount = 0;
				this._setState(SingalongWashWash.STATE.OUT);
			}
			break;
		}
		base._handleAnimationComplete(state, trackIndex, loop);
	}

	/// <summary>
	/// The skin is set before IN starts, so the item shows from the first frame of scrub_in; a call
	/// made mid-wash restarts from IN with the new item.
	/// </summary>
	public void performWashItem(SingalongWashWash.ITEM_SKIN item, bool shouldLoopOnce = true)
	{
		this._shouldLoopOnce = shouldLoopOnce;
		this._setItemSkin(item);
		this._setState(SingalongWashWash.STATE.IN);
	}
}
