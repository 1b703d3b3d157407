/*
 * Plays a short hamburger intro in timed stages, driven by one state field. The stages are: dim
 * the background, bounce a ketchup bottle in with a voice line, squirt ketchup, pop a splatter,
 * slide the splatter away, then bring a burger in and finish. Most moves happen when `_timer` runs
 * out in `_update`. The move into SPLATTER comes only from the KETCHUP_SPLATTER event, and the
 * move out of it comes from the splatter's tween-complete callback. Example timeline: INIT 1s,
 * KETCHUP_ENTER 2s, wait for the event, splatter tween 0.4s, SPLATTER_IDLE 0.5s, SPLATTER_LEAVE
 * 0.7s, then BURGER_ENTER finishes.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroHamburger2 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		KETCHUP_ENTER,
		KETCHUP_BURGER,
		SPLATTER,
		SPLATTER_IDLE,
		SPLATTER_LEAVE,
		BURGER_ENTER
	}

	/// <summary>
	/// Current stage. `_setScriptState` compares against it to skip repeat requests, and `_update`
	/// reads it to pick the next stage when the timer expires.
	/// </summary>
	private ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE _state;

	private WMTweener _tweener;

	/// <summary>
	/// Countdown in seconds that `_update` uses to advance stages. A value of zero or below means
	/// no timed move is pending.
	/// </summary>
	private float _timer;

	private Ketchup _ketchupBurger;

	private SpriteElement _splatter;

	public ScriptFreePlayFunFactIntroHamburger2(WorldMode pWorld) : base(pWorld)
	{
		if (base.isComplete)
		{
			return;
		}
		this._state = ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.NONE;
		this._tweener = this._world.getTweener();
		this.removeAllFoodsFling(this._hardware);
		// The ketchup bottle and the splatter are built hidden and rendered once here, and are
		// only shown later by the stages that use them.
		this._ketchupBurger = this._world.addElement<Ketchup>(new Ketchup(this._tweener, "Ketchup", 0f, 0f, -3.1f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f));
		this._ketchupBurger.visible = false;
		// The splatter starts at scale 0.1 so the SPLATTER stage can grow it to 2 for the pop.
		this._splatter = this._world.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.ketchup_splatter, "Element", 0f, 10f, -3.11f, 0f, 0f, 0f, 0.1f, 0f, 0f, 0f));
		this._splatter.visible = false;
		this._setScriptQueueEvents();
		// This 0.5 is replaced straight away by the INIT stage, which sets the timer to 1.
		this._timer = 0.5f;
		this._ketchupBurger.render();
		this._splatter.render();
		// `_state` was just set to NONE, so the same-state check in `_setScriptState` lets INIT
		// through.
		this._setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.INIT);
	}

	protected override SCRIPT _cbResolutionScript
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_HAMBURGER_BRANCH;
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
		// Voice is stopped and splatter tweens are halted before the base dispose runs and the
		// elements are flagged for deletion. This keeps a running tween or its completion callback
		// from acting on a released element.
		this._stopVO();
		this._tweener.stop(this._splatter);
		base.dispose();
		this._ketchupBurger.doDelete = true;
		this._ketchupBurger = null;
		this._splatter.doDelete = true;
		this._splatter = null;
		this._tweener = null;
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		// The event handler is the only route into the SPLATTER stage.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.KETCHUP_SPLATTER, new WMEventDispatcher.EventDelegate(this._onEventKetchupSplatter));
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.KETCHUP_SPLATTER, new WMEventDispatcher.EventDelegate(this._onEventKetchupSplatter));
	}

	private void _setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE pState)
	{
		// Ignoring a request for the current stage means a second KETCHUP_SPLATTER event during
		// SPLATTER does not restart the pop tween or replay the sound.
		if (this._state == pState)
		{
			return;
		}
		this._state = pState;
		switch (this._state)
		{
		case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.INIT:
		{
			WMTweener tweener = this._world.getTweener();
			SpriteElement background = this._background;
			float duration = 0.4f;
			Dictionary<string, float> properties = new Dictionary<string, float>();
			properties.Add("alpha", 0.75f);
			tweener.tween(background, duration, properties, true, EASE.LINEAR, 0f, string.Empty);
			// The background fades to 0.75 alpha over 0.4s, and the timer then holds INIT for 1s
			// before KETCHUP_ENTER.
			this._timer = 1f;
			break;
		}
		case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.KETCHUP_ENTER:
			this._ketchupBurger.enterBounce();
			// The default voice queue is cleared before VO_124 is queued, so no earlier line
			// overlaps it.
			this._stopVO();
			VOManager.instance.queueClip(SOUND.VO_124, VO_QUEUE_ID.DEFAULT, 1f, null);
			this._timer = 2f;
			break;
		case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.KETCHUP_BURGER:
			this._ketchupBurger.performKetchup();
			// `_update` has no case for KETCHUP_BURGER, so when this 3.5s runs out nothing
			// happens. The script stays here until the splatter event arrives.
			this._timer = 3.5f;
			break;
		case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER:
		{
			this._splatter.visible = true;
			WMTweener tweener = this._tweener;
			SpriteElement splatter = this._splatter;
			float duration = 0.4f;
			Dictionary<string, float> properties = new Dictionary<string, float>();
			properties.Add("scale", 2f);
			// No timer is set for SPLATTER. SPLATTER_IDLE is entered from `_onSplatterComplete`
			// when the 0.4s scale tween ends.
			tweener.tween(splatter, duration, properties, true, EASE.EASE_QUAD_OUT, 0f, string.Empty).onComplete(new WMTweenDef.TweenCompleteDelegate(this._onSplatterComplete));
			ConstantsLocalization.playSound(SOUND.A_splat, 1f, 1f, true, false);
			break;
		}
		case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER_IDLE:
			this._ketchupBurger.leave();
			this._timer = 0.5f;
			break;
		case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER_LEAVE:
		{
			// The pop tween is halted before the exit tweens start on the same element.
			this._tweener.stop(this._splatter);
			WMTweener moveTweener = this._tweener;
			SpriteElement moveTarget = this._splatter;
			float moveDuration = 0.5f;
			Dictionary<string, float> properties = new Dictionary<string, float>();
			properties.Add("y", 1000f);
			properties.Add("alpha", 0.25f);
			// The move and fade tweens both target alpha 0.25, one over 0.5s and one over 0.3s,
			// while y goes to 1000.
			moveTweener.tween(moveTarget, moveDuration, properties, true, EASE.EASE_QUAD_OUT, 0f, "y");
			WMTweener fadeTweener = this._tweener;
			SpriteElement fadeTarget = this._splatter;
			float fadeDuration = 0.3f;
			properties = new Dictionary<string, float>();
			properties.Add("alpha", 0.25f);
			fadeTweener.tween(fadeTarget, fadeDuration, properties, true, EASE.EASE_QUAD_OUT, 0f, "alpha");
			WMTweener squashTweener = this._tweener;
			SpriteElement squashTarget = this._splatter;
			float squashDuration = 0.1f;
			properties = new Dictionary<string, float>();
			properties.Add("scaleX", 0.95f);
			properties.Add("scaleY", 1.05f);
			// A 0.1s squash of 0.95 by 1.05 plays alongside the move.
			squashTweener.tween(squashTarget, squashDuration, properties, true, EASE.EASE_QUAD_OUT, 0f, "squash");
			// 0.7s covers the 0.5s move before BURGER_ENTER runs.
			this._timer = 0.7f;
			break;
		}
		case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.BURGER_ENTER:
			// On a Stove no burger is requested, and the script finishes right away.
			if (!(this._hardware is Stove))
			{
				this._hardware.requestBurger().enterBounceScale(0f, 0f, -0.1f, 1f, true);
			}
			this._onFinish();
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
				case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.INIT:
					this._setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.KETCHUP_ENTER);
					break;
				case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.KETCHUP_ENTER:
					this._setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.KETCHUP_BURGER);
					break;
				case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER_IDLE:
					this._setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER_LEAVE);
					break;
				case ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER_LEAVE:
					this._setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.BURGER_ENTER);
					break;
				}
			}
		}
	}

	private void _onEventKetchupSplatter(WMEvent pEvent)
	{
		this._setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER);
	}

	private void _onSplatterComplete(params object[] parameters)
	{
		this._setScriptState(ScriptFreePlayFunFactIntroHamburger2.SCRIPT_STATE.SPLATTER_IDLE);
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
}
