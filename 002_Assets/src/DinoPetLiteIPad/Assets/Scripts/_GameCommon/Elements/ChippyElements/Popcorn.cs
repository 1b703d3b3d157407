/*
 * Drives a Spine-animated popcorn element through one of two entrances: a corn cob that drops into
 * place and plays an intro chain, or a bowl placed directly with its entrance animation. Each
 * entrance sets visibility, scale and position before starting its first state. Animation
 * completions then advance the corn states. Leaving either hides the element at once or shrinks it
 * to zero scale over 0.2 seconds and hides it on completion. The tweener passed in is used until
 * dispose, which stops this element's tweens before the reference is cleared.
 */
using Spine;
using System.Collections.Generic;

public class Popcorn : SpineAnimatedElement
{
	private enum STATE_POPCORN
	{
		NONE,
		CORN_INTRO_START,
		CORN_INTRO_FINISH,
		CORN_INTRO_LOOP,
		POPCORN_BOWL,
		POP_1,
		POP_2,
		POP_3,
		POP_4,
		POP_5,
		POP_6,
		POP_7,
		POP_8
	}

	private Popcorn.STATE_POPCORN _statePopcorn;

	private WMTweener _tweener;

	public Popcorn(WMTweener tweener, string id = "Popcorn", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.Popcorn, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._statePopcorn = Popcorn.STATE_POPCORN.NONE;
		this._tweener = tweener;
	}

	public override void dispose()
	{
		// Tweens targeting this element are stopped before base disposal and before the tweener
		// reference is dropped.
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	private void _setStatePopcorn(Popcorn.STATE_POPCORN state)
	{
		// Stores the state, then starts its animation on track 0; a state with no case below is
		// stored with no visible change.
		this._statePopcorn = state;
		switch (this._statePopcorn)
		{
		case Popcorn.STATE_POPCORN.CORN_INTRO_START:
			base.visible = true;
			base.setAnimation(0, SPINE_ANIM.Popcorn_Corn_Intro_Start, 0.75f, false, true);
			break;
		case Popcorn.STATE_POPCORN.CORN_INTRO_FINISH:
			base.setAnimation(0, SPINE_ANIM.Popcorn_Corn_Intro_Finish, 0.75f, false, true);
			break;
		case Popcorn.STATE_POPCORN.CORN_INTRO_LOOP:
			base.setAnimation(0, SPINE_ANIM.Popcorn_Corn_Intro_Loop, 0.75f, false, true);
			break;
		case Popcorn.STATE_POPCORN.POPCORN_BOWL:
			base.setAnimation(0, SPINE_ANIM.Popcorn_PopcornBowlEntrance, 1f, false, true);
			break;
		}
	}

	public override void update(float dt)
	{
		base.update(dt);
	}

	protected override void _handleAnimationComplete(AnimationState state, int trackIndex, int loop)
	{
		// Picks the next state from the name of the animation that just finished; the bowl
		// entrance has no case, so its completion starts nothing.
		string name = state.GetCurrent(trackIndex).Animation.Name;
		switch (name)
		{
		case "Corn_Intro_Start":
			this._setStatePopcorn(Popcorn.STATE_POPCORN.CORN_INTRO_FINISH);
			break;
		case "Corn_Intro_Finish":
			this._setStatePopcorn(Popcorn.STATE_POPCORN.CORN_INTRO_LOOP);
			break;
		case "Corn_Intro_Loop":
			// Loop going back to Finish keeps Finish and Loop alternating until the element is
			// hidden or disposed.
			this._setStatePopcorn(Popcorn.STATE_POPCORN.CORN_INTRO_FINISH);
			break;
		}
	}

	public void enterAsCornFalling(float fromY, float toY, float scale)
	{
		base.visible = true;
		this.scaleY = (this.scaleX = scale);
		// The start y is set directly, then y is tweened to toY over 0.2 seconds with quadratic
		// ease-out while the intro animation starts at the same time.
		this.pos.y = fromY;
		this._tweener.tween(this, 0.2f, new Dictionary<string, float>
		{
			{
				"y",
				toY
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
		this._setStatePopcorn(Popcorn.STATE_POPCORN.CORN_INTRO_START);
	}

	public void enterAsBowl(float x, float y, float scale)
	{
		base.visible = true;
		this.scaleX = (this.scaleY = scale);
		this.pos.x = x;
		this.pos.y = y;
		this._setStatePopcorn(Popcorn.STATE_POPCORN.POPCORN_BOWL);
	}

	public void leave()
	{
		// Hides immediately through the same handler the scale-out tween calls on completion; the
		// empty array fills its params argument.
		this._onLeaveComplete(new object[0]);
	}

	public void leaveScaleOut()
	{
		// Scale is left at zero; a later enterAsCornFalling or enterAsBowl sets scaleX and scaleY
		// again.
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
