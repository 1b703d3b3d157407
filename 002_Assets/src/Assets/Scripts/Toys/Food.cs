/*
 * Base for food items on the RFID stage: it holds an inner container for the artwork, an optional
 * shadow, a shared tweener, and enter and leave animations. Most enters go through _beginEnter,
 * which marks the item ON and calls _reset; every leave goes through _beginLeave, which marks it
 * LEAVING. The tweens they start end in _handleEnterComplete or _handleLeaveComplete, which clear
 * the type and pass on to the base class. update spins the container and counts down a delayed
 * slice, while subclasses supply idle and _slice.
 */
using System.Collections.Generic;
using UnityEngine;

public class Food : RFIDElement
{
	public enum ENTER_TYPE
	{
		NONE,
		APPEAR,
		BOUNCE,
		BOUNCE_SCALE,
		FADE_IN,
		SCALE_UP,
		SPLASH
	}

	public enum LEAVE_TYPE
	{
		NONE,
		FADE_OUT,
		FLING,
		SCALE_DOWN,
		LIFT
	}

	protected Food.ENTER_TYPE _enterType;

	protected Food.LEAVE_TYPE _leaveType;

	protected WMTweener _tweener;

	protected SpineAnimatedElement _frontAnimation;

	protected SpineAnimatedElement _backAnimation;

	/// <summary>
	/// Turn rate added to the container's rotation per unit of dt; only leaveFling sets it
	/// non-zero, and _reset clears it.
	/// </summary>
	protected float _rotationalVelocity;

	protected float _rotationalAcceleration;

	/// <summary>
	/// Time left until a delayed slice; zero or less means none is pending.
	/// </summary>
	private float _timerSlice;

	protected Element _food;

	protected Shadow _shadow;

	protected float _shadowScaleX;

	protected float _shadowScaleY;

	protected float _shadowOffsetX;

	protected float _shadowOffsetY;

	/// <summary>
	/// Passes null as the first base argument. The artwork lives in the _food container created
	/// here, so tweens of its scale, rotation and alpha stay apart from tweens of the item's own
	/// position and scale.
	/// </summary>
	public Food(WMTweener tweener, TOY_ITEM toyItem, SPRITE sprite, string id = "Food", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 1f, float scaleY = 1f, float scaleZ = 1f) : base(null, toyItem, ASSET.BasicSprite, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._tweener = tweener;
		this._timerSlice = 0f;
		this._rotationalVelocity = 0f;
		this._rotationalAcceleration = 0f;
		this._shadowScaleX = 1f;
		this._shadowScaleY = 1f;
		this._enterType = Food.ENTER_TYPE.NONE;
		this._leaveType = Food.LEAVE_TYPE.NONE;
		this._food = base.addElement<Element>(new Element(ASSET.NONE, "FoodContainer", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		this._shadowOffsetX = 0f;
		this._shadowOffsetY = 20f;
	}

	/// <summary>
	/// Stops every tween on the shadow, container and item before the base dispose, then drops the
	/// references.
	/// </summary>
	public override void dispose()
	{
		this._tweener.stop(this._shadow);
		this._tweener.stop(this._food);
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
		this._frontAnimation = null;
		this._backAnimation = null;
		this._shadow = null;
		this._food = null;
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
	}

	/// <summary>
	/// Rotation uses the velocity before acceleration is added, so a change in velocity shows only
	/// on the next frame.
	/// </summary>
	public override void update(float dt)
	{
		if (this._rotationalVelocity != 0f)
		{
			this._food.rotation += this._rotationalVelocity * dt;
		}
		if (this._rotationalAcceleration != 0f)
		{
			this._rotationalVelocity += this._rotationalAcceleration * dt;
		}
		// Example: slice(0.5) with dt 0.2 leaves 0.3, then 0.1, then -0.1, and the third update
		// slices.
		if (this._timerSlice > 0f)
		{
			this._timerSlice -= dt;
			if (this._timerSlice <= 0f)
			{
				this.slice(0f);
			}
		}
		base.update(dt);
	}

	/// <summary>
	/// Creates the shadow only once; later calls do nothing, even with new scales, and the offsets
	/// are read only at that moment.
	/// </summary>
	public void addShadow(float scaleX = 1f, float scaleY = 1f)
	{
		if (this._shadow == null)
		{
			this._shadow = base.addElement<Shadow>(new Shadow(this._tweener, this._shadowOffsetX, this._shadowOffsetY, 0.01f, scaleX, scaleY));
		}
	}

	/// <summary>
	/// Unlike the other enters, z is left as is and the enter completes at once, with no tween.
	/// </summary>
	public void enterAppear(float x, float y)
	{
		this._rfidStageState = RFIDElement.RFID_STAGE_STATE.ON;
		this._leaveType = Food.LEAVE_TYPE.NONE;
		this._enterType = Food.ENTER_TYPE.APPEAR;
		this._reset();
		this.x = x;
		this.y = y;
		this.visible = true;
		this.render();
		this._handleEnterComplete(new object[0]);
	}

	/// <summary>Falls onto the spot, squashes and springs back, its shadow growing under it.</summary>
	public void enterBounceScale(float x = 0f, float y = 0f, float z = -0.1f, float scale = 1f, bool showShadow = true)
	{
		// The item starts 300 above its target and falls for 0.25 s. The container squash is
		// delayed 0.25 s to meet the landing, and only the final elastic tween completes the
		// enter.
		this._beginEnter(Food.ENTER_TYPE.BOUNCE_SCALE, x, y, z);
		this.y = y - 300f;
		this.scaleX = (this.scaleY = scale);
		if (showShadow && this._shadow != null)
		{
			this._shadow.show(0.3f, 1f);
		}
		this._tweener.tween(this, 0.25f, new Dictionary<string, float> { { "y", y } }, true, EASE.EASE_QUAD_IN, 0f, "y");
		this._tweener.tween(this._food, 0.1f, new Dictionary<string, float> { { "scaleX", 1.2f }, { "scaleY", 0.8f } }, true, EASE.EASE_QUAD_OUT, 0.25f, string.Empty);
		this._tweener.tween(this._food, 0.2f, new Dictionary<string, float> { { "scaleX", 1f }, { "scaleY", 1f } }, false, EASE.EASE_ELASTIC_OUT, 0f, string.Empty).onComplete(this._handleEnterComplete);
	}

	/// <summary>Pops the apple pie up with a bounce where it stands.</summary>
	public void enterPieBounce()
	{
		this.enterBounceScale(0f, 0f, -0.1f, 1f, true);
		// Set after the call, so the completing tween reports BOUNCE instead of BOUNCE_SCALE.
		this._enterType = Food.ENTER_TYPE.BOUNCE;
	}

	/// <summary>Grows from nothing on the spot.</summary>
	public void enterScaleUp(float x, float y, float z = 0f, float scale = 1f)
	{
		this._beginEnter(Food.ENTER_TYPE.SCALE_UP, x, y, z);
		this.scaleX = (this.scaleY = 0f);
		this._tweener.tween(this, 0.3f, new Dictionary<string, float> { { "scaleX", scale }, { "scaleY", scale } }, true, EASE.EASE_QUAD_OUT, 0f, string.Empty).onComplete(this._handleEnterComplete);
	}

	public void enterScaleUpWithShadow(float x, float y, float z, float scale)
	{
		this.enterScaleUp(x, y, z, scale);
		if (this._shadow != null)
		{
			this._shadow.show(0.3f, scale);
		}
	}

	/// <summary>Drops into the pot below and makes it splash.</summary>
	public void enterSplash(float x, float y)
	{
		this._enterDrop(x, y, 1f).onComplete(this._splashAndComplete);
	}

	/// <summary>Drops, small, into a recipe's pot.</summary>
	public void enterSplashRecipe(float x, float y)
	{
		this._enterDrop(x, y, 0.5f).onComplete(this._splashAndComplete);
	}

	/// <summary>Drops into the pot of song 9.</summary>
	public void enterSplashMusic09(float x, float y)
	{
		this._enterDrop(x, y, 0.5f).onComplete(this._splashAndComplete);
	}

	/// <summary>Drops into the pot of a thought bubble, which does not splash.</summary>
	public void enterSplashThoughtBubble(float x, float y)
	{
		// Still hidden on landing, because the type is SPLASH, but no POT_SPLASH event fires.
		this._enterDrop(x, y, 0.25f).onComplete(this._handleEnterComplete);
	}

	/// <summary>
	/// Starts 600 above the target at the given scale with no shadow. It returns the 0.4 s fall so
	/// each caller chooses what runs on landing.
	/// </summary>
	private WMTweenDef _enterDrop(float x, float y, float scale)
	{
		this._beginEnter(Food.ENTER_TYPE.SPLASH, x, y, -0.1f);
		this.y = y - 600f;
		this.scaleX = (this.scaleY = scale);
		this._hideShadow();
		return this._tweener.tween(this, 0.4f, new Dictionary<string, float> { { "y", y } }, true, EASE.EASE_QUAD_IN, 0f, "y");
	}

	private void _splashAndComplete(params object[] parameters)
	{
		this._splash(parameters);
		this._handleEnterComplete(parameters);
	}

	/// <summary>
	/// _reset puts the item at 0,0 and scale 1 before the new position is written, so values left
	/// from an earlier enter or leave do not carry over.
	/// </summary>
	private void _beginEnter(Food.ENTER_TYPE enterType, float x, float y, float z)
	{
		this._rfidStageState = RFIDElement.RFID_STAGE_STATE.ON;
		this._leaveType = Food.LEAVE_TYPE.NONE;
		this._enterType = enterType;
		this._reset();
		this.x = x;
		this.y = y;
		this.z = z;
		this.visible = true;
		this.render();
	}

	/// <summary>Flies off the side of the screen, spinning.</summary>
	public void leaveFling()
	{
		this._beginLeave(Food.LEAVE_TYPE.FLING);
		this._hideShadow();
		this._rotationalVelocity = 720f;
		// x moves one stage width from where the item is and y moves 400 up, in 0.5 s, while
		// update spins the container at 720 per unit of dt.
		this._tweener.tween(this, 0.5f, new Dictionary<string, float> { { "x", this.x + ConstantsApp.STAGE_WIDTH }, { "y", this.y - 400f } }, true, EASE.EASE_QUAD_IN, 0f, string.Empty).onComplete(this._handleLeaveComplete);
	}

	/// <summary>Shrinks to nothing where it is.</summary>
	public void leaveScaleDown()
	{
		this._beginLeave(Food.LEAVE_TYPE.SCALE_DOWN);
		this._hideShadow();
		this._tweener.tween(this, 0.25f, new Dictionary<string, float> { { "scaleX", 0f }, { "scaleY", 0f } }, true, EASE.EASE_QUAD_IN, 0f, string.Empty).onComplete(this._handleLeaveComplete);
	}

	public void leaveFadeOut()
	{
		this._beginLeave(Food.LEAVE_TYPE.FADE_OUT);
		this._hideShadow();
		this._tweener.tween(this._food, 0.3f, new Dictionary<string, float> { { "alpha", 0f } }, true, EASE.LINEAR, 0f, string.Empty).onComplete(this._handleLeaveComplete);
	}

	/// <summary>Is lifted off the top of the screen; its shadow shrinks away.</summary>
	public void leaveLiftOut()
	{
		if (this._shadow != null)
		{
			this._shadow.show(0.2f, 0f);
		}
		this._leaveLift();
	}

	/// <summary>Is lifted off the top of the screen, its shadow gone at once.</summary>
	public void leaveLiftWithoutShadow()
	{
		this._hideShadow();
		this._leaveLift();
	}

	private void _leaveLift()
	{
		this._beginLeave(Food.LEAVE_TYPE.LIFT);
		// y is an absolute -1000, not relative to the current position.
		this._tweener.tween(this, 0.375f, new Dictionary<string, float> { { "y", -1000f } }, true, EASE.EASE_QUAD_IN, 0f, "y").onComplete(this._handleLeaveComplete);
	}

	/// <summary>
	/// Unlike _beginEnter, nothing is reset here, so the leave starts from the current position and
	/// scale.
	/// </summary>
	private void _beginLeave(Food.LEAVE_TYPE leaveType)
	{
		this._rfidStageState = RFIDElement.RFID_STAGE_STATE.LEAVING;
		this._enterType = Food.ENTER_TYPE.NONE;
		this._leaveType = leaveType;
	}

	protected override void _handleEnterComplete(params object[] parameters)
	{
		// NONE means no enter was recorded; it is logged as an error, but completion still goes
		// on. A SPLASH item is hidden once it lands.
		Food.ENTER_TYPE enterType = this._enterType;
		if (enterType != Food.ENTER_TYPE.NONE)
		{
			if (enterType == Food.ENTER_TYPE.SPLASH)
			{
				this.visible = false;
			}
		}
		else
		{
			Debug.LogError("(Food)[_handleEnterComplete] The enter type cannot be none. Did you forget to set it?");
		}
		this._enterType = Food.ENTER_TYPE.NONE;
		base._handleEnterComplete(parameters);
	}

	protected void _hideShadow()
	{
		if (this._shadow != null)
		{
			this._shadow.hide();
		}
	}

	protected override void _handleLeaveComplete(params object[] parameters)
	{
		this._leaveType = Food.LEAVE_TYPE.NONE;
		// Both animations return to their setup pose and the item is hidden, ready for the next
		// enter.
		this._frontAnimation.setToSetupPose();
		this._backAnimation.setToSetupPose();
		this.visible = false;
		base._handleLeaveComplete(parameters);
	}

	public void moveTo(float x, float y, float z = -0.1f)
	{
		this._tweener.tween(this, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				x
			},
			{
				"y",
				y
			},
			{
				"z",
				z
			}
		}, true, EASE.EASE_QUAD, 0f, string.Empty);
	}

	protected void _reset()
	{
		// The shadow stays visible but at scale and alpha 0, so it remains unseen until show is
		// called.
		base.scaleX = (base.scaleY = 1f);
		this._rotationalVelocity = (this._rotationalAcceleration = 0f);
		base.x = (base.y = 0f);
		this._food.x = 0f;
		this._food.y = 0f;
		this._food.z = -0.02f;
		this._food.rotation = 0f;
		this._food.scaleX = (this._food.scaleY = 1f);
		this._food.alpha = 1f;
		if (this._shadow != null)
		{
			this._shadow.visible = true;
			this._shadow.scaleX = (this._shadow.scaleY = 0f);
			this._shadow.alpha = 0f;
		}
		// Tweens are stopped after the values are written. idle is virtual, so the subclass sets
		// its idle animation last.
		this._tweener.stop(this);
		this._tweener.stop(this._food);
		this._tweener.stop(this._shadow);
		this.idle();
	}

	/// <summary>
	/// A delay of exactly 0 slices now. A positive delay waits for update, and a negative one is
	/// stored but never counts down. A new non-zero delay replaces a pending one, while slice(0)
	/// leaves it pending.
	/// </summary>
	public virtual void slice(float delay = 0f)
	{
		if (delay == 0f)
		{
			this._slice();
		}
		else
		{
			this._timerSlice = delay;
		}
	}

	protected virtual void _slice()
	{
	}

	public virtual void idle()
	{
	}

	private void _splash(params object[] parameters)
	{
		ConstantsEvent.fireEvent(EVENT.POT_SPLASH);
	}
}
