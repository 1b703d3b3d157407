/*
 * Plays a timed tomato cutaway. A pot scales in, a tomato bounces in with a voice line, and a
 * knife slices it front then back. Then the pot splashes while the tomato shrinks, the pot lifts
 * away and the script finishes. _setScriptState starts each step and arms _timer, and _update
 * moves on to the next step when _timer runs out. The pot and tomato are spawned here, and dispose
 * marks them for deletion.
 */
using UnityEngine;

public class ScriptFreePlayFunFactIntroTomato3 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		POT_ENTER,
		TOMATO_ENTER,
		KNIFE_ENTER,
		TOMATO_SLICE_FRONT,
		TOMATO_SLICE_BACK,
		SPLASH,
		POT_LEAVE,
		TOMATO_FOOD_ENTER
	}

	private WMTweener _tweener;

	/// <summary>
	/// Seconds left in the current step, counted down only while positive; the steps add up to
	/// about 4.7 s before TOMATO_FOOD_ENTER (0.5+0.5+0.5+0.5+0.2+0.4+1.5+0.6).
	/// </summary>
	private float _timer;

	private SCRIPT_STATE _state;

	private PotCookware _pot;

	private TomatoFood _tomato;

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

	public ScriptFreePlayFunFactIntroTomato3(WorldMode pWorld)
		: base(pWorld)
	{
		// If the base reports the script already complete, nothing is spawned and no state is
		// entered, so _timer stays at zero and _update does nothing.
		if (isComplete)
		{
			return;
		}
		_state = SCRIPT_STATE.NONE;
		_tweener = _world.getTweener();
		// Both elements start invisible, so nothing shows until the POT_ENTER and TOMATO_ENTER
		// steps start their enter animations.
		_pot = _world.addElement(new PotCookware(null, _tweener, "Pot", 0f, 100f, -3.1f));
		_pot.visible = false;
		_tomato = _world.addElement(new TomatoFood(_tweener, "Tomato", 0f, 0f, 0f, 0f, 0f, 0f, 0.5f, 1f, 1f, 1f));
		_tomato.visible = false;
		removeAllFoodsFling(_hardware);
		_hardware.requestKnife().leave();

		_setScriptQueueEvents();
		_setScriptState(SCRIPT_STATE.INIT);
	}

	public override void dispose()
	{
		base.dispose();
		_pot.doDelete = true;
		_pot = null;
		_tomato.doDelete = true;
		_tomato = null;
		_tweener = null;
	}

	private void _setScriptState(SCRIPT_STATE pState)
	{
		// Asking for the current state again does nothing, so a repeat call never restarts a
		// step's action or timer.
		if (_state != pState)
		{
			_state = pState;
			switch (_state)
			{
				case SCRIPT_STATE.INIT:
					_world.getTweener().tween(_background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { { "alpha", 0.75f } }, true, EASE.LINEAR);
					_timer = 0.5f;
					break;
				case SCRIPT_STATE.POT_ENTER:
					_pot.enterScaleIn(0.65f);
					_pot.y = 50f;
					_timer = 0.5f;
					break;
				case SCRIPT_STATE.TOMATO_ENTER:
					_tomato.enterBounceScale(10f, -110f, -3.1f, 0.5f);
					VOManager.instance.clearQueueAndPlay(SOUND.VO_110, VO_QUEUE_ID.DEFAULT, 1f, null);
					_timer = 0.5f;
					break;
				case SCRIPT_STATE.KNIFE_ENTER:
					_hardware.requestKnife().enter(0f, -250f, -1.3f, 45f);
					_timer = 0.5f;
					break;
				case SCRIPT_STATE.TOMATO_SLICE_FRONT:
					_hardware.requestKnife().slice(10f, -210f, -1.12f);
					_tomato.performLongSliceFront();
					_timer = 0.2f;
					break;
				case SCRIPT_STATE.TOMATO_SLICE_BACK:
					_tomato.performLongSliceBack();
					_timer = 0.4f;
					break;
				case SCRIPT_STATE.SPLASH:
					_pot.splash();
					_hardware.requestKnife().leave();
					_tweener.tween(_tomato, 0.5f, new System.Collections.Generic.Dictionary<string, float> { { "scale", 0.35f } }, true, EASE.EASE_LINEAR);
					_timer = 1.5f;
					break;
				case SCRIPT_STATE.POT_LEAVE:
					_tomato.visible = false;
					_pot.leaveLift();
					_timer = 0.6f;
					break;
				// This step arms no timer, so after _onFinish runs _update has nothing left to
				// count down. The hardware's own tomato enters only when the hardware is not a
				// Stove.
				case SCRIPT_STATE.TOMATO_FOOD_ENTER:
					if (!(_hardware is Stove))
					{
						_hardware.requestTomato().enterBounceScale(0f, -25f, -0.1f, 1f);
					}
					_onFinish();
					break;
			}
		}
	}

	protected override void _update(float dt)
	{
		if (_timer > 0f)
		{
			_timer -= dt;
			// Overshoot below zero is dropped, because the next step arms a fresh timer instead of
			// carrying over the excess.
			if (_timer <= 0f)
			{
				switch (_state)
				{
					case SCRIPT_STATE.INIT:
						_setScriptState(SCRIPT_STATE.POT_ENTER);
						break;
					case SCRIPT_STATE.POT_ENTER:
						_setScriptState(SCRIPT_STATE.TOMATO_ENTER);
						break;
					case SCRIPT_STATE.TOMATO_ENTER:
						_setScriptState(SCRIPT_STATE.KNIFE_ENTER);
						break;
					case SCRIPT_STATE.KNIFE_ENTER:
						_setScriptState(SCRIPT_STATE.TOMATO_SLICE_FRONT);
						break;
					case SCRIPT_STATE.TOMATO_SLICE_FRONT:
						_setScriptState(SCRIPT_STATE.TOMATO_SLICE_BACK);
						break;
					case SCRIPT_STATE.TOMATO_SLICE_BACK:
						_setScriptState(SCRIPT_STATE.SPLASH);
						break;
					case SCRIPT_STATE.SPLASH:
						_setScriptState(SCRIPT_STATE.POT_LEAVE);
						break;
					case SCRIPT_STATE.POT_LEAVE:
						_setScriptState(SCRIPT_STATE.TOMATO_FOOD_ENTER);
						break;
					case SCRIPT_STATE.TOMATO_FOOD_ENTER:
						break;
				}
			}
		}
	}

	protected override void _onFinish()
	{
		// The knife was sent away during setup and SPLASH, so it is brought back to (-80, -80, 40)
		// before finishing when the hardware's utensil state is KNIFE.
		if (_hardware.currentState.stateUtensil == STATE_UTENSIL.KNIFE)
		{
			_hardware.requestKnife().enter(-80f, -80f, 40f);
		}
		base._onFinish();
	}
}
