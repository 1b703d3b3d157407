/*
 * A pie toy that plays one Spine clip per state on a front animation layer and can show three
 * steam puffs for a set time. Each public perform call sets a state through _setStatePie, which
 * shows only the front layer, picks that state's clip and re-renders. When a front clip ends,
 * landing on the plate moves on to the landed idle and starts three seconds of steam, and the
 * apple fill returns to idle. update counts the steam time down and hides the puffs when it runs
 * out, then hands on to the base update.
 */
using System.Collections.Generic;
using UnityEngine;

public class PieFood : Food
{
	public enum STATE_PIE
	{
		NONE,
		IDLE,
		OUTLINE_TRIANGLE,
		P_ANIMATION,
		PIE_SHAPE,
		PIE_PLATE_IDLE,
		PIE_LAND_PLATE,
		PIE_LAND_PLATE_IDLE,
		PIE_CRUST_IDLE,
		PIE_CRUST_FILL_APPLE
	}

	/// <summary>
	/// Current pie state. It is set to NONE first and then to IDLE in the constructor, so it is
	/// never NONE once construction ends.
	/// </summary>
	private PieFood.STATE_PIE _statePie;

	private List<AnimatedElement> _steam;

	private bool _isSteaming;

	/// <summary>
	/// Seconds of steam left. It is only counted down while _isSteaming is true and the value is
	/// above zero, so a time of zero or less keeps the puffs visible until another call changes it.
	/// </summary>
	private float _steamTimer;

	public PieFood.STATE_PIE statePie
	{
		get
		{
			return this._statePie;
		}
	}

	public PieFood(WMTweener tweener, string id = "Pie", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 1f, float scaleY = 1f, float scaleZ = 1f) : base(tweener, TOY_ITEM.PIE, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._shadowOffsetX = 20f;
		this._shadowOffsetY = 50f;
		// The two layers differ only in z offset, -0.01 against 0.01. Only the front one is ever
		// made visible.
		this._frontAnimation = new PieAnimation(this, "PieAnimation", 0f, 0f, -0.01f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		this._backAnimation = new PieAnimation(this, "PieAnimation", 0f, 0f, 0.01f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		this._food.addElement<SpineAnimatedElement>(this._frontAnimation);
		this._food.addElement<SpineAnimatedElement>(this._backAnimation);
		// Only the front layer's clip completions drive state changes.
		this._frontAnimation.skeletonAnimation.state.Complete += new Spine.AnimationState.CompleteDelegate(this._handleFrontAnimationComplete);
		this._steam = new List<AnimatedElement>();
		// Three puffs at (-100,-100), (0,-200) and (100,-100), at half animation speed and hidden
		// until a steam call shows them.
		AnimatedElement steam = new AnimatedElement(ASSET.Steam, string.Empty, -100f, -100f, -0.1f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		base.addElement<AnimatedElement>(steam);
		this._steam.Add(steam);
		steam.setAnimationSpeed(0.5f);
		steam.visible = false;
		steam = new AnimatedElement(ASSET.Steam, string.Empty, 0f, -200f, -0.1f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		base.addElement<AnimatedElement>(steam);
		this._steam.Add(steam);
		steam.setAnimationSpeed(0.5f);
		steam.visible = false;
		steam = new AnimatedElement(ASSET.Steam, string.Empty, 100f, -100f, -0.1f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		base.addElement<AnimatedElement>(steam);
		this._steam.Add(steam);
		steam.setAnimationSpeed(0.5f);
		steam.visible = false;
		steam = null;
		this._isSteaming = false;
		this._steamTimer = 0f;
		this._statePie = PieFood.STATE_PIE.NONE;
		this._setStatePie(PieFood.STATE_PIE.IDLE);
	}

	public override void dispose()
	{
		// The handler is removed before base disposal, so the Spine state stops calling back into
		// this object.
		this._frontAnimation.skeletonAnimation.state.Complete -= new Spine.AnimationState.CompleteDelegate(this._handleFrontAnimationComplete);
		this._steam.Clear();
		base.dispose();
		this._steam = null;
	}

	/// <summary>
	/// Each listed state shows the front layer, hides the back one and sets a clip on track 0. The
	/// third argument is 1 for most clips, 0.5 for the shapes clip and 0 for the plate-idle,
	/// landed-idle and crust-idle clips.
	/// </summary>
	private void _setStatePie(PieFood.STATE_PIE state)
	{
		this._statePie = state;
		switch (this._statePie)
		{
		case PieFood.STATE_PIE.IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_Pie_Idle, 1f, true, true);
			break;
		case PieFood.STATE_PIE.OUTLINE_TRIANGLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_Triangle, 1f, false, true);
			break;
		case PieFood.STATE_PIE.P_ANIMATION:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_letter_p, 1f, false, true);
			break;
		case PieFood.STATE_PIE.PIE_SHAPE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_Pie_Shapes, 0.5f, false, true);
			break;
		case PieFood.STATE_PIE.PIE_PLATE_IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_Pie_Land_plate_startidle, 0f, false, true);
			break;
		case PieFood.STATE_PIE.PIE_LAND_PLATE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_Pie_Land_plate, 1f, false, true);
			break;
		case PieFood.STATE_PIE.PIE_LAND_PLATE_IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_Pie_Land_plate_idle, 0f, false, true);
			break;
		case PieFood.STATE_PIE.PIE_CRUST_IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_pie_crust_idle, 0f, false, true);
			break;
		case PieFood.STATE_PIE.PIE_CRUST_FILL_APPLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Pie_pie_crust_fill, 1f, false, true);
			break;
		}
		// Re-renders after every call, even when the state is unchanged.
		this.render();
	}

	public override void update(float dt)
	{
		if (this._isSteaming)
		{
			if (this._steamTimer > 0f)
			{
				this._steamTimer -= dt;
				if (this._steamTimer <= 0f)
				{
					this._isSteaming = false;
					// Walks the puffs from last to first, stopping and hiding each one.
					int count = this._steam.Count;
					while (count > 0)
					{
						this._steam[count - 1].stopAnimation();
						this._steam[count - 1].visible = false;
						count--;
					}
				}
			}
		}
		base.update(dt);
	}

	/// <summary>
	/// Slicing is overridden to do nothing for the pie.
	/// </summary>
	protected override void _slice()
	{
	}

	public void performOutlineTriangle()
	{
		this._setStatePie(PieFood.STATE_PIE.OUTLINE_TRIANGLE);
	}

	public void performShape()
	{
		this._setStatePie(PieFood.STATE_PIE.PIE_SHAPE);
	}

	public void performPAnimation()
	{
		this._setStatePie(PieFood.STATE_PIE.P_ANIMATION);
	}

	public void performPlateIdle()
	{
		this._setStatePie(PieFood.STATE_PIE.PIE_PLATE_IDLE);
	}

	public void performPlateLand()
	{
		this._setStatePie(PieFood.STATE_PIE.PIE_LAND_PLATE);
	}

	public void performCrustIdle()
	{
		this._setStatePie(PieFood.STATE_PIE.PIE_CRUST_IDLE);
	}

	public void performCrustFill()
	{
		this._setStatePie(PieFood.STATE_PIE.PIE_CRUST_FILL_APPLE);
	}

	/// <summary>
	/// Restarts the timer and animates every puff in place. The x positions are left unchanged, so
	/// puffs keep any spread from an earlier slice steam.
	/// </summary>
	public void performSteam(float time)
	{
		this._isSteaming = true;
		this._steamTimer = time;
		int count = this._steam.Count;
		while (count > 0)
		{
			this._steam[count - 1].visible = true;
			this._steam[count - 1].animate(ANIM.Steam_steam);
			count--;
		}
	}

	/// <summary>
	/// Respreads the puffs in a row before showing them. Walking from last to first sets puff 2 to
	/// x -50, puff 1 to 0 and puff 0 to 50. The y values are kept.
	/// </summary>
	public void performSliceSteam(float time)
	{
		this._isSteaming = true;
		this._steamTimer = time;
		float steamX = -50f;
		int count = this._steam.Count;
		while (count > 0)
		{
			this._steam[count - 1].x = steamX;
			this._steam[count - 1].visible = true;
			this._steam[count - 1].animate(ANIM.Steam_steam);
			count--;
			steamX += 50f;
		}
	}

	/// <summary>
	/// Only two states react to a completed clip, and every other state ignores it. Landing on the
	/// plate moves to the landed idle and starts three seconds of slice steam, while finishing the
	/// apple fill goes back to IDLE.
	/// </summary>
	private void _handleFrontAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		PieFood.STATE_PIE statePie = this._statePie;
		if (statePie != PieFood.STATE_PIE.PIE_LAND_PLATE)
		{
			if (statePie == PieFood.STATE_PIE.PIE_CRUST_FILL_APPLE)
			{
				this._setStatePie(PieFood.STATE_PIE.IDLE);
			}
		}
		else
		{
			this._setStatePie(PieFood.STATE_PIE.PIE_LAND_PLATE_IDLE);
			this.performSliceSteam(3f);
		}
	}
}
