/*
 * Base class for stage characters: it adds an optional fading shadow, hop-style entry and exit
 * tweens, and a StageManager that enter and leave go through. enter and leave forward to the
 * StageManager created for this instance. completeEnter and completeLeave, attached by
 * performEnter and performLeave as tween completion callbacks, report back to that manager.
 * Subclasses handle REQUEST_QUEUE by overriding _onEventRequestQueue, which does nothing here.
 */
using System.Collections.Generic;
using UnityEngine;


public class Character : VOSpineAnimatedElement, IStageElement
{
	/// <summary>
	/// The on-stage target sits 200 units left of stage centre and the off-stage target 275 units
	/// right of it, both at y 260.
	/// </summary>
	public static readonly Vector3 DEFAULT_ON_POSITION = new Vector3(ConstantsApp.STAGE_CENTER_X - 200, 260, 0);
	public static readonly Vector3 DEFAULT_OFF_POSITION = new Vector3(ConstantsApp.STAGE_CENTER_X + 275, 260, 0);


	protected enum STATE_CHARACTER
	{
		NONE = 0,

		IDLE,
		DIALOG
	}
	protected STATE_CHARACTER _stateCharacter;
	protected SpriteElement _shadow;
	private StageManager _stageManager;


	protected virtual float _shadowOffsetX	{ get { return 0; } }
	protected virtual float _shadowOffsetY	{ get { return 0; } }


	public Character(WMTweener tweener, ASSET asset, string id = "Character", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, bool flagShadow = false) :
		base(tweener, asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_layerMask = 0;

		_stageManager = new StageManager(this);

		// Only characters built with flagShadow get a shadow, so _shadow may stay null;
		// _hideShadow and _showShadow check for that.
		if (flagShadow)
		{
			_addShadow();
		}
	}


	#region SHADOW
	private void _addShadow()
	{
		// The offsets come from the virtual properties. The shadow starts at alpha 0 until
		// _showShadow fades it to 0.25 over 0.2s.
		_shadow = addElement(new SpriteElement(ASSET.NONE, SPRITE.lt_k_shadow_temp, "Shadow", _shadowOffsetX, _shadowOffsetY, 0.01f));
		_shadow.alpha = 0;
	}


	public override void dispose()
	{
		_tweener.stop(this);
		_tweener.stop(_shadow);

		base.dispose();

		_shadow = null;
	}


	protected override void _addEventListeners()
	{
		base._addEventListeners();

		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_QUEUE, _onEventRequestQueue);
	}


	protected override void _removeEventListeners()
	{
		base._removeEventListeners();

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_QUEUE, _onEventRequestQueue);
	}


	public override void update(float dt)
	{
		base.update(dt);
	}
	#endregion


	protected void _setStateCharacter(STATE_CHARACTER state)
	{
		_stateCharacter = state;

		switch (_stateCharacter)
		{
			case STATE_CHARACTER.NONE:
				break;
			case STATE_CHARACTER.IDLE:
				break;
			case STATE_CHARACTER.DIALOG:
				break;
		}
	}


	#region EVENT
	protected virtual void _onEventRequestQueue(WMEvent wmEvent)
	{
	}
	#endregion


	#region CALLBACK
	/// <summary>
	/// The params object[] signature matches completeEnter and completeLeave, the form passed to
	/// tween onComplete.
	/// </summary>
	protected void _playJumpSound(params object[] parameters)
	{
		ConstantsLocalization.playSound(SOUND.A_boing, 0.25f);
	}


	protected void _playSlideSound(params object[] parameters)
	{
	}
	#endregion


	#region COMMON
	protected void _hideShadow()
	{
		if (_shadow != null)
			_tweener.tween(_shadow, 0.2f, new Dictionary<string, float> { { "alpha", 0 } }, true, EASE.LINEAR, 0);
	}


	protected void _showShadow()
	{
		if (_shadow != null)
			_tweener.tween(_shadow, 0.2f, new Dictionary<string, float> { { "alpha", 0.25f } }, true, EASE.LINEAR, 0);
	}


	public void performEnter(Vector3 to)
	{
		// The character is made visible before any movement so that it shows for the whole entry.
		visible = true;

		float yBase = y;

		// completeEnter runs when this 0.4s linear horizontal move finishes.
		_tweener.tween(this, 0.4f, new Dictionary<string, float> { { "x", to.x } }, true, EASE.EASE_LINEAR, 0, "character_x").onComplete(completeEnter);

		// The vertical motion is split into a 0.2s change of 100 units from the starting y, then a
		// 0.2s move to to.y, totalling the 0.4s of the x tween. The second call passes false where
		// the first passes true.
		_tweener.tween(this, 0.2f, new Dictionary<string, float> { { "y", yBase - 100 } }, true, EASE.EASE_QUAD_OUT, 0, "character_y");
		_tweener.tween(this, 0.2f, new Dictionary<string, float> { { "y", to.y } }, false, EASE.EASE_QUAD_IN, 0, "character_y");

		ConstantsLocalization.playSound(SOUND.A_pop, 0.75f);
	}


	public void performLeave(Vector3 to)
	{
		// Unlike performEnter, visibility is left as it is; completeLeave is attached to the x
		// tween below.
		float yBase = y;

		_tweener.tween(this, 0.4f, new Dictionary<string, float> { { "x", to.x } }, true, EASE.EASE_LINEAR, 0, "character_x").onComplete(completeLeave);

		_tweener.tween(this, 0.2f, new Dictionary<string, float> { { "y", yBase - 100 } }, true, EASE.EASE_QUAD_OUT, 0, "character_y");
		_tweener.tween(this, 0.2f, new Dictionary<string, float> { { "y", to.y } }, false, EASE.EASE_QUAD_IN, 0, "character_y");

		ConstantsLocalization.playSound(SOUND.A_pop, 0.75f);
	}
	#endregion


	#region STAGE
	public void enter(Vector3 to)
	{
		_stageManager.enter(to);
	}


	public void leave(Vector3 to)
	{
		_stageManager.leave(to);
	}


	public virtual void completeEnter(params object[] parameters)
	{
		_stageManager.completeEnter();
	}


	public void completeLeave(params object[] parameters)
	{
		_stageManager.completeLeave();
	}
	#endregion


	#region UTILITY
	public virtual void enterAndHaveParty(Vector3 from, Vector3 to)
	{
		// Places pos at from directly, with no tween, so the entry starts from that point toward
		// to.
		pos.x = from.x;
		pos.y = from.y;
		pos.z = from.z;

		enter(to);
	}
	#endregion
}
