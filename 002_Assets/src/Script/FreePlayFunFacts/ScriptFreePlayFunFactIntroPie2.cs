/*
 * Plays a pie intro in stages: INIT dims the background, SHAPE runs the pie's shape animation with
 * a voice line, and FINISH stops the voice and ends the script. `_update` advances the stages when
 * `_timer` runs out. A second countdown, `_voTimer`, runs on its own and queues one more voice
 * line partway through SHAPE. Timeline: INIT 1s, then SHAPE 10s with the second line queued at 5s,
 * then FINISH.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroPie2 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		SHAPE,
		FINISH
	}

	private ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE _state;

	private float _timer;

	/// <summary>
	/// A second countdown, checked every frame whatever the stage. It is armed only in SHAPE and
	/// queues VO_130 once when it expires.
	/// </summary>
	private float _voTimer;

	public ScriptFreePlayFunFactIntroPie2(WorldMode pWorld) : base(pWorld)
	{
		if (base.isComplete)
		{
			return;
		}
		// Starting from NONE lets the INIT request below pass the same-state check.
		this._state = ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.NONE;
		this._voTimer = 0f;
		this.removeAllFoodsFling(this._hardware);
		// The pie is bounced in before stages begin, so SHAPE can ask the hardware for the same
		// pie.
		this._hardware.requestPie().enterBounceScale(-20f, -55f, -0.1f, 1f, true);
		this._setScriptQueueEvents();
		this._setScriptState(ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.INIT);
	}

	protected override SCRIPT _cbResolutionScript
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIE_BRANCH;
		}
	}

	protected override SCRIPT _stoveResolutionScript
	{
		get
		{
			return SCRIPT.NONE;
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
				case ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.SHAPE:
					// FINISH has no timer, so after it `_update` triggers no further moves.
					this._setScriptState(ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.FINISH);
					break;
				case ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.INIT:
					this._setScriptState(ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.SHAPE);
					break;
				}
			}
		}
		if (this._voTimer > 0f)
		{
			this._voTimer -= dt;
			if (this._voTimer <= 0f)
			{
				// This line is queued after VO_132 with no queue stop in between, so it joins the
				// queue instead of cutting the first line off.
				VOManager.instance.queueClip(SOUND.VO_130, VO_QUEUE_ID.DEFAULT, 1f, null);
			}
		}
	}

	private void _setScriptState(ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE pState)
	{
		if (this._state == pState)
		{
			return;
		}
		this._state = pState;
		switch (this._state)
		{
		case ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.SHAPE:
		{
			VOManager.instance.queueClip(SOUND.VO_132, VO_QUEUE_ID.DEFAULT, 1f, null);
			PieFood pieFood = this._hardware.requestPie();
			pieFood.performShape();
			// VO_130 is due at 5s and FINISH comes at 10s. FINISH clears the voice queue when it
			// runs.
			this._timer = 10f;
			this._voTimer = 5f;
			break;
		}
		case ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.FINISH:
			this._stopVO();
			this._onFinish();
			break;
		case ScriptFreePlayFunFactIntroPie2.SCRIPT_STATE.INIT:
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
		}
	}

	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
}
