/*
 * Runs an egg toy's two stacked Spine animation layers through a small state machine. The base
 * class's slice and idle hooks and this class's public methods each pick a state. The front
 * layer's completion handler moves FLIP back to IDLE and PLATE_LAND on to PLATE_EGG_IDLE. Scale
 * tweens on the food container shrink the egg out or squash-and-stretch it back in, and also
 * restore the shadow.
 */
using System.Collections.Generic;

public class EggFood : Food
{
	private enum STATE_EGG
	{
		NONE,
		IDLE,
		SLICE,
		FLIP,
		PLATE_IDLE,
		PLATE_LAND,
		PLATE_EGG_IDLE
	}

	/// <summary>
	/// Every change goes through _setStateEgg, so the field, the layer visibility and the render
	/// stay in step.
	/// </summary>
	private EggFood.STATE_EGG _stateEgg;

	public EggFood(WMTweener tweener, string id = "Egg", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 1f, float scaleY = 1f, float scaleZ = 1f) : base(tweener, TOY_ITEM.EGG, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._shadowOffsetY = -15f;
		// The two layers differ only in z offset (-0.01 against 0.01), so they stack as a front
		// and a back copy of the same animation.
		this._frontAnimation = new EggAnimation(this, "EggAnimation", 0f, 0f, -0.01f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		this._backAnimation = new EggAnimation(this, "EggAnimation", 0f, 0f, 0.01f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		this._food.addElement<SpineAnimatedElement>(this._frontAnimation);
		this._food.addElement<SpineAnimatedElement>(this._backAnimation);
		// Only the front layer's completions are watched, so state chaining depends on front
		// animations that do not loop.
		this._frontAnimation.skeletonAnimation.state.Complete += new Spine.AnimationState.CompleteDelegate(this._handleFrontAnimationComplete);
		this._stateEgg = EggFood.STATE_EGG.NONE;
		this._setStateEgg(EggFood.STATE_EGG.IDLE);
	}

	/// <summary>
	/// Stores the state, configures both layers for it, then renders. Re-entering the current state
	/// is not blocked, so it restarts that state's animation. NONE matches no case, so only the
	/// render runs.
	/// </summary>
	private void _setStateEgg(EggFood.STATE_EGG state)
	{
		this._stateEgg = state;
		switch (this._stateEgg)
		{
		case EggFood.STATE_EGG.IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Egg_Idle, 1f, true, true);
			// Outside SLICE the back layer is hidden and held at its setup pose; IDLE also freezes
			// it by setting its timeScale to 0.
			this._backAnimation.setToSetupPose();
			this._backAnimation.timeScale = 0f;
			break;
		case EggFood.STATE_EGG.SLICE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = true;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Egg_Slice_Front, 1f, false, true);
			this._backAnimation.setAnimation(0, SPINE_ANIM.Egg_Slice_Back, 1f, false, true);
			ConstantsLocalization.playSound(SOUND.A_slice_soft, 1f, 1f, true, false);
			break;
		case EggFood.STATE_EGG.FLIP:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Egg_flip, 1f, false, true);
			this._backAnimation.setToSetupPose();
			ConstantsLocalization.playSound(SOUND.A_slice_soft, 1f, 1f, true, false);
			break;
		case EggFood.STATE_EGG.PLATE_IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Egg_plate_only, 0f, false, true);
			this._backAnimation.setToSetupPose();
			break;
		case EggFood.STATE_EGG.PLATE_LAND:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			// This plays once, and its completion is turned into PLATE_EGG_IDLE by
			// _handleFrontAnimationComplete.
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Egg_plate_land, 1f, false, false);
			this._backAnimation.setToSetupPose();
			break;
		case EggFood.STATE_EGG.PLATE_EGG_IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Egg_plate_idle, 0f, false, false);
			this._backAnimation.setToSetupPose();
			break;
		}
		this.render();
	}

	protected override void _slice()
	{
		this._setStateEgg(EggFood.STATE_EGG.SLICE);
	}

	public override void idle()
	{
		this._setStateEgg(EggFood.STATE_EGG.IDLE);
	}

	public void scaleOut()
	{
		// Hides the shadow and tweens both scale axes to 0 over 0.3 seconds.
		this._hideShadow();
		this._tweener.tween(this._food, 0.3f, new Dictionary<string, float>
		{
			{
				"scaleX",
				0f
			},
			{
				"scaleY",
				0f
			}
		}, true, EASE.EASE_QUAD_IN, 0f, string.Empty);
	}

	public void scaleInToIdle()
	{
		this._setStateEgg(EggFood.STATE_EGG.IDLE);
		// Resets to IDLE, then tweens the scale to 1.05 by 0.95, then 0.975 by 1.025 (0.125
		// seconds each), then scaleY back to 1 over 0.25 seconds, giving a squash-and-stretch.
		this._tweener.tween(this._food, 0.125f, new Dictionary<string, float>
		{
			{
				"scaleX",
				1.05f
			},
			{
				"scaleY",
				0.95f
			}
		}, false, EASE.EASE_QUAD, 0f, string.Empty);
		this._tweener.tween(this._food, 0.125f, new Dictionary<string, float>
		{
			{
				"scaleX",
				0.975f
			},
			{
				"scaleY",
				1.025f
			}
		}, false, EASE.EASE_QUAD, 0f, string.Empty);
		this._tweener.tween(this._food, 0.25f, new Dictionary<string, float>
		{
			{
				"scaleY",
				1f
			}
		}, false, EASE.EASE_QUAD, 0f, string.Empty);
		// The shadow tween is skipped when its scaleX already equals the stored _shadowScaleX.
		if (this._shadow.scaleX != this._shadowScaleX)
		{
			this._tweener.tween(this._shadow, 0.2f, new Dictionary<string, float>
			{
				{
					"scaleX",
					this._shadowScaleX
				},
				{
					"scaleY",
					this._shadowScaleY
				}
			}, false, EASE.EASE_QUAD_OUT, 0f, string.Empty);
		}
	}

	public void performFlip()
	{
		this._setStateEgg(EggFood.STATE_EGG.FLIP);
	}

	public void setToPlateIdle()
	{
		this._setStateEgg(EggFood.STATE_EGG.PLATE_IDLE);
	}

	public void performEggPlateLand()
	{
		this._setStateEgg(EggFood.STATE_EGG.PLATE_LAND);
	}

	/// <summary>
	/// A FLIP completion returns to IDLE, and a PLATE_LAND completion moves to PLATE_EGG_IDLE.
	/// Completions in any other state are ignored.
	/// </summary>
	private void _handleFrontAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		EggFood.STATE_EGG stateEgg = this._stateEgg;
		if (stateEgg != EggFood.STATE_EGG.FLIP)
		{
			if (stateEgg == EggFood.STATE_EGG.PLATE_LAND)
			{
				this._setStateEgg(EggFood.STATE_EGG.PLATE_EGG_IDLE);
			}
		}
		else
		{
			this._setStateEgg(EggFood.STATE_EGG.IDLE);
		}
	}
}
