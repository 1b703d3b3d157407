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

	protected float _rotationalVelocity;

	protected float _rotationalAcceleration;

	private float _timerSlice;

	protected Element _food;

	protected Shadow _shadow;

	protected float _shadowScaleX;

	protected float _shadowScaleY;

	protected float _shadowOffsetX;

	protected float _shadowOffsetY;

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

	public void addShadow(float scaleX = 1f, float scaleY = 1f)
	{
		if (this._shadow == null)
		{
			this._shadow = base.addElement<Shadow>(new Shadow(this._tweener, this._shadowOffsetX, this._shadowOffsetY, 0.01f, scaleX, scaleY));
		}
	}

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

	protected override void _handleEnterComplete(params object[] parameters)
	{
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
		this._tweener.stop(this);
		this._tweener.stop(this._food);
		this._tweener.stop(this._shadow);
		this.idle();
	}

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
