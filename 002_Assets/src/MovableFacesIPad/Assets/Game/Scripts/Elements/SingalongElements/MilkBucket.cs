/*
 * Spine-animated milk bucket that drops into place with a squash-and-stretch bounce, plays its
 * single animation, and leaves by shrinking or sliding. enter sets the scale and a start position,
 * then issues four tweens: a fall to the target y, followed by three short bounce steps.
 * performAllInOne and performIdle both route through _setStateMilkBucket to the same
 * MilkBucket_All_in_one animation with different third arguments. Both leave methods end in
 * _onLeaveComplete, which only hides the element.
 */
using System.Collections.Generic;

public class MilkBucket : SpineAnimatedElement
{
	private enum STATE_MILK_BUCKET
	{
		NONE,
		IDLE,
		ALL_IN_ONE
	}

	private MilkBucket.STATE_MILK_BUCKET _stateMilkBucket;

	private WMTweener _tweener;

	public MilkBucket(WMTweener tweener, string id = "Milk Bucket", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.MilkBucket, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._stateMilkBucket = MilkBucket.STATE_MILK_BUCKET.NONE;
		this._tweener = tweener;
	}

	public override void dispose()
	{
		// Stops this bucket's tweens before the base teardown, while the tweener reference is
		// still set.
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	private void _setStateMilkBucket(MilkBucket.STATE_MILK_BUCKET state)
	{
		this._stateMilkBucket = state;
		// IDLE and ALL_IN_ONE both load MilkBucket_All_in_one on track 0. IDLE passes 0 where
		// ALL_IN_ONE passes 2, and NONE sets no animation.
		if (this._stateMilkBucket != MilkBucket.STATE_MILK_BUCKET.IDLE)
		{
			if (this._stateMilkBucket == MilkBucket.STATE_MILK_BUCKET.ALL_IN_ONE)
			{
				base.setAnimation(0, SPINE_ANIM.MilkBucket_All_in_one, 2f, false, false);
			}
		}
		else
		{
			base.setAnimation(0, SPINE_ANIM.MilkBucket_All_in_one, 0f, false, false);
		}
	}

	private void _onLeaveComplete(params object[] parameters)
	{
		base.visible = false;
	}

	public void enter(float scale, float y)
	{
		// Reference height for the bounce; the y offsets below are fractions of 624.
		float num = 624f;
		this.scaleY = (this.scaleX = scale);
		base.visible = true;
		// Starts 1000 units below the target y and falls to it over 0.375 seconds with quadratic
		// ease-in.
		this.pos.y = y - 1000f;
		this._tweener.tween(this, 0.375f, new Dictionary<string, float>
		{
			{
				"y",
				y
			}
		}, true, EASE.EASE_QUAD_IN, 0f, string.Empty);
		// Squash step: 1.05 wide, 0.95 tall, with y at y + 0.05 × 624 = y + 31.2. This call and
		// the next two pass false as the fourth argument, where the fall passes true.
		this._tweener.tween(this, 0.125f, new Dictionary<string, float>
		{
			{
				"scaleX",
				1.05f * scale
			},
			{
				"scaleY",
				0.95f * scale
			},
			{
				"y",
				y + 0.05f * num
			}
		}, false, EASE.EASE_QUAD, 0f, string.Empty);
		// Stretch step: 0.975 wide, 1.025 tall, with y at y − 0.5 × (0.025 × 624) = y − 7.8.
		this._tweener.tween(this, 0.125f, new Dictionary<string, float>
		{
			{
				"scaleX",
				0.975f * scale
			},
			{
				"scaleY",
				1.025f * scale
			},
			{
				"y",
				y - 0.5f * (0.025f * num)
			}
		}, false, EASE.EASE_QUAD, 0f, string.Empty);
		// Rest step: scale returns to the entrance scale and y returns to its target.
		this._tweener.tween(this, 0.125f, new Dictionary<string, float>
		{
			{
				"scaleX",
				1f * scale
			},
			{
				"scaleY",
				1f * scale
			},
			{
				"y",
				y
			}
		}, false, EASE.EASE_QUAD, 0f, string.Empty);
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

	public void leaveSlideDown()
	{
		// Tweens y to the absolute value 1000, whatever y the bucket entered at, then hides it.
		this._tweener.tween(this, 0.2f, new Dictionary<string, float>
		{
			{
				"y",
				1000f
			}
		}, true, EASE.EASE_QUAD, 0f, string.Empty).onComplete(new WMTweenDef.TweenCompleteDelegate(this._onLeaveComplete));
	}

	public void performAllInOne()
	{
		this._setStateMilkBucket(MilkBucket.STATE_MILK_BUCKET.ALL_IN_ONE);
	}

	public void performIdle()
	{
		this._setStateMilkBucket(MilkBucket.STATE_MILK_BUCKET.IDLE);
	}
}
