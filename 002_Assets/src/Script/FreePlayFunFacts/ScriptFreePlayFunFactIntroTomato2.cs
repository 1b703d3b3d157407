/*
 * Plays a tomato intro that swaps the scene. The hardware leaves, a grow backdrop with a tomato
 * plant comes in, the plant grows with a voice line, then the backdrop leaves and the hardware
 * returns. Each stage sets `_timer`, and `_update` moves to the next stage in enum order when the
 * timer runs out. Timeline: INIT 1s, HARDWARE_LEAVE 0.5s, BACKGROUND_ENTER 0.5s, PLANT_GROW 5s,
 * BACKGROUND_LEAVE 0.5s, HARDWARE_ENTER 0.5s, then `_onFinish`, about 8s in all.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroTomato2 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		INIT,
		HARDWARE_LEAVE,
		BACKGROUND_ENTER,
		PLANT_GROW,
		BACKGROUND_LEAVE,
		HARDWARE_ENTER
	}

	private TomatoPlant _tomatoPlant;

	/// <summary>
	/// Owns the tomato plant as a child element. Flagging the sequence in `dispose` is the only
	/// deletion step, and the plant reference is simply dropped.
	/// </summary>
	private GrowSequence _growSequence;

	private WMTweener _tweener;

	private float _timer;

	private ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE _state;

	public ScriptFreePlayFunFactIntroTomato2(WorldMode pWorld) : base(pWorld)
	{
		if (base.isComplete)
		{
			return;
		}
		this._tweener = this._world.getTweener();
		this._growSequence = this._world.addElement<GrowSequence>(new GrowSequence(this._tweener, 0f, 30f, -2.3f));
		// The plant's position (0, 170) and depth -0.02 are given inside the grow sequence, which
		// itself sits at (0, 30, -2.3).
		this._tomatoPlant = this._growSequence.addElement<TomatoPlant>(new TomatoPlant(this._tweener, "TomatoPlant", 0f, 170f, -0.02f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f));
		this._tomatoPlant.visible = false;
		this._timer = 0f;
		this.removeAllFoodsFling(this._hardware);
		this._hardware.requestTomato().enterBounceScale(0f, -25f, -0.1f, 1f, true);
		this._setScriptQueueEvents();
		this._setScriptState(ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.INIT);
		// Rendering the sequence also covers the plant added inside it.
		this._growSequence.render();
	}

	protected override SCRIPT _cbResolutionScript
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_BRANCH;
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
		this._growSequence.doDelete = true;
		this._tomatoPlant = null;
		this._growSequence = null;
		this._tweener = null;
	}

	private void _setScriptState(ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE pState)
	{
		// There is no same-state check here. INIT is the enum's first value and so the field's
		// default, and such a check would turn the constructor's INIT request into a no-op.
		this._state = pState;
		switch (this._state)
		{
		case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.INIT:
		{
			WMTweener tweener = this._world.getTweener();
			SpriteElement background = this._background;
			float duration = 0.4f;
			Dictionary<string, float> properties = new Dictionary<string, float>();
			properties.Add("alpha", 0.75f);
			tweener.tween(background, duration, properties, true, EASE.LINEAR, 0f, string.Empty);
			this._timer = 1f;
			break;
		}
		case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.HARDWARE_LEAVE:
			// Only a CuttingBoard or a Stove is sent off. For any other hardware nothing leaves,
			// but the 0.5s timer still runs.
			if (this._hardware is CuttingBoard)
			{
				this._world.cuttingBoard.leave();
			}
			else if (this._hardware is Stove)
			{
				this._world.stove.leave();
			}
			this._timer = 0.5f;
			break;
		case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.BACKGROUND_ENTER:
			this._growSequence.enter();
			this._growSequence.performIdle();
			this._timer = 0.5f;
			break;
		case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.PLANT_GROW:
			// `doAction` sets the 5s timer for this stage.
			this.doAction();
			break;
		case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.BACKGROUND_LEAVE:
			this.hide();
			// This 0.5s is set after `hide` starts the backdrop leaving.
			this._timer = 0.5f;
			break;
		case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.HARDWARE_ENTER:
			// Whichever piece of hardware was sent off in HARDWARE_LEAVE is brought back here,
			// matched by the same type checks.
			if (this._hardware is CuttingBoard)
			{
				this._world.cuttingBoard.enter();
			}
			else if (this._hardware is Stove)
			{
				this._world.stove.enter();
			}
			this._timer = 0.5f;
			break;
		}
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
				case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.INIT:
					this._setScriptState(ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.HARDWARE_LEAVE);
					break;
				case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.HARDWARE_LEAVE:
					this._setScriptState(ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.BACKGROUND_ENTER);
					break;
				case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.BACKGROUND_ENTER:
					this._setScriptState(ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.PLANT_GROW);
					break;
				case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.PLANT_GROW:
					this._setScriptState(ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.BACKGROUND_LEAVE);
					break;
				case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.BACKGROUND_LEAVE:
					this._setScriptState(ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.HARDWARE_ENTER);
					break;
				case ScriptFreePlayFunFactIntroTomato2.SCRIPT_STATE.HARDWARE_ENTER:
					// Finishing waits 0.5s after the hardware starts entering.
					this._onFinish();
					break;
				}
			}
		}
	}

	public void hide()
	{
		this._stopVO();
		this._growSequence.leave();
	}

	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	public void doAction()
	{
		this._stopVO();
		VOManager.instance.queueClip(SOUND.VO_095, VO_QUEUE_ID.DEFAULT, 1f, null);
		this._tomatoPlant.growTomato();
		this._growSequence.performGrow();
		// 5s is how long PLANT_GROW lasts before BACKGROUND_LEAVE.
		this._timer = 5f;
	}
}
