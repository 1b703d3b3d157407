/*
 * Plays a pizza intro in stages: INIT dims the background, SHAPE runs the pizza's shape animation
 * with a voice line, and FINISH stops the voice and ends the script. `_update` advances the stages
 * on `_timer`. A separate `_voTimer` queues a second voice line halfway through SHAPE. Timeline:
 * INIT 0.5s, then SHAPE 10s with VO_129 queued at 5s, then FINISH.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroPizza2 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		SHAPE,
		FINISH
	}

	private ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE _state;

	private float _timer;

	private float _voTimer;

	/// <summary>
	/// The pizza comes from the hardware and is animated in SHAPE. `dispose` only clears the
	/// reference.
	/// </summary>
	private PizzaFood _pizzaFood;

	public ScriptFreePlayFunFactIntroPizza2(WorldMode pWorld) : base(pWorld)
	{
		if (base.isComplete)
		{
			return;
		}
		// Starting from NONE lets the INIT request below pass the same-state check.
		this._state = ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.NONE;
		this._voTimer = 0f;
		this.removeAllFoodsFling(this._hardware);
		this._pizzaFood = this._hardware.requestPizza();
		this._pizzaFood.enterBounceScale(-20f, -20f, -0.1f, 1f, true);
		this._setScriptQueueEvents();
		this._setScriptState(ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.INIT);
	}

	protected override SCRIPT _cbResolutionScript
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIZZA_BRANCH;
		}
	}

	protected override SCRIPT _stoveResolutionScript
	{
		get
		{
			return SCRIPT.NONE;
		}
	}

	public override void dispose()
	{
		base.dispose();
		this._pizzaFood = null;
	}

	protected override void _update(float dt)
	{
		if (this._timer > 0f)
		{
			this._timer -= dt;
			if (this._timer <= 0f)
			{
				switch (this._state)
				{
				case ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.SHAPE:
					this._setScriptState(ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.FINISH);
					break;
				case ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.INIT:
					this._setScriptState(ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.SHAPE);
					break;
				}
			}
		}
		// This runs every frame apart from the stage timer. It is armed only by SHAPE.
		if (this._voTimer > 0f)
		{
			this._voTimer -= dt;
			if (this._voTimer <= 0f)
			{
				VOManager.instance.queueClip(SOUND.VO_129, VO_QUEUE_ID.DEFAULT, 1f, null);
			}
		}
	}

	private void _setScriptState(ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE pState)
	{
		if (this._state == pState)
		{
			return;
		}
		this._state = pState;
		switch (this._state)
		{
		case ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.SHAPE:
			VOManager.instance.queueClip(SOUND.VO_131, VO_QUEUE_ID.DEFAULT, 1f, null);
			this._pizzaFood.performShape();
			// Stage and voice timers start together here: the voice line comes at 5s and FINISH at
			// 10s.
			this._timer = 10f;
			this._voTimer = 5f;
			break;
		case ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.FINISH:
			this._stopVO();
			this._onFinish();
			break;
		case ScriptFreePlayFunFactIntroPizza2.SCRIPT_STATE.INIT:
		{
			WMTweener tweener = this._world.getTweener();
			SpriteElement background = this._background;
			float duration = 0.4f;
			Dictionary<string, float> properties = new Dictionary<string, float>();
			properties.Add("alpha", 0.75f);
			tweener.tween(background, duration, properties, true, EASE.LINEAR, 0f, string.Empty);
			// This 0.5s INIT is shorter than the pie version's 1s.
			this._timer = 0.5f;
			break;
		}
		}
	}

	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
}
