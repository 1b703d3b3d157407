/*
 * Plays a pizza intro: the background dims and a pepperoni pizza slides in, then a pizza letter
 * appears with a voice line, then it scales away and the script finishes. INIT, VO and VO_LEAVE
 * follow one another through `_update`. The VO and VO_LEAVE stages each count `_timer` down to
 * zero before moving on. Timeline: INIT lasts one frame, VO 4.5s, VO_LEAVE 0.75s, then
 * `_onFinish`.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroPizza1 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		VO,
		VO_LEAVE
	}

	protected const float _LETTER_SCALE = 0.75f;

	/// <summary>
	/// Both the letter's build position and its `enterAppear` target use this point.
	/// </summary>
	private const float _PIZZA_FOOD_LETTER_X = -200f;

	private const float _PIZZA_FOOD_LETTER_Y = 100f;

	private ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE _state;

	private float _timer;

	/// <summary>
	/// The letter is created by this script, and `dispose` flags it for deletion.
	/// </summary>
	private PizzaFood _pizzaLetter;

	/// <summary>
	/// The pizza belongs to the hardware. `dispose` only drops this reference to it.
	/// </summary>
	private PizzaFood _pizzaFood;

	public ScriptFreePlayFunFactIntroPizza1(WorldMode pWorld) : base(pWorld)
	{
		if (base.isComplete)
		{
			return;
		}
		// NONE lets the INIT request pass the same-state check.
		this._state = ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.NONE;
		this._pizzaLetter = this._world.addElement<PizzaFood>(new PizzaFood(this._world.getTweener(), "Pizza", _PIZZA_FOOD_LETTER_X, _PIZZA_FOOD_LETTER_Y, -4.1f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		this._pizzaLetter.visible = false;
		this._timer = 0f;
		this.removeAllFoodsFling(this._hardware);
		this._pizzaFood = this._hardware.requestPizza();
		// The pizza slides in before the stages start and stays through all of them.
		this._pizzaFood.enterSlideInPepperoni(-20f, -20f, -1.2f);
		this._setScriptQueueEvents();
		this._setScriptState(ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.INIT);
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
		this._pizzaLetter.doDelete = true;
		this._pizzaLetter = null;
		this._pizzaFood = null;
	}

	private void _setScriptState(ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE pState)
	{
		if (pState == this._state)
		{
			return;
		}
		this._state = pState;
		switch (this._state)
		{
		case ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.INIT:
		{
			WMTweener tweener = this._world.getTweener();
			SpriteElement background = this._background;
			float duration = 0.4f;
			Dictionary<string, float> properties = new Dictionary<string, float>();
			properties.Add("alpha", 0.75f);
			tweener.tween(background, duration, properties, true, EASE.LINEAR, 0f, string.Empty);
			// This 0.5s is not counted down. `_update` moves INIT to VO on the next frame, and
			// `_doAction` then sets the timer to 4.5s.
			this._timer = 0.5f;
			break;
		}
		case ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.VO:
			this._doAction();
			break;
		case ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.VO_LEAVE:
			this._hide();
			break;
		}
	}

	protected override void _update(float dt)
	{
		switch (this._state)
		{
		case ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.INIT:
			// INIT moves on at once, with no timer check.
			this._setScriptState(ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.VO);
			break;
		case ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.VO:
			if (this._timer > 0f)
			{
				this._timer -= dt;
				if (this._timer <= 0f)
				{
					this._setScriptState(ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.VO_LEAVE);
				}
			}
			break;
		case ScriptFreePlayFunFactIntroPizza1.SCRIPT_STATE.VO_LEAVE:
			if (this._timer > 0f)
			{
				this._timer -= dt;
				if (this._timer <= 0f)
				{
					// The timer stays at or below zero after this, so `_onFinish` is called only
					// once.
					this._onFinish();
				}
			}
			break;
		}
	}

	private void _hide()
	{
		this._stopVO();
		this._pizzaLetter.leaveScaleDown();
		// This 0.75s is what VO_LEAVE counts down before finishing.
		this._timer = 0.75f;
	}

	private void _startPizzaScaleOut()
	{
		this._pizzaFood.scaleOut();
		this._timer = 0.4f;
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	public void _doAction()
	{
		this._stopVO();
		VOManager.instance.queueClip(SOUND.VO_106, VO_QUEUE_ID.DEFAULT, 1f, null);
		this._pizzaLetter.enterAppear(_PIZZA_FOOD_LETTER_X, _PIZZA_FOOD_LETTER_Y);
		this._pizzaLetter.performPAnimation();
		// 4.5s is how long the VO stage lasts before VO_LEAVE.
		this._timer = 4.5f;
	}
}
