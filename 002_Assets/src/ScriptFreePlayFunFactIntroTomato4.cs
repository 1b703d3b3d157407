/*
 * Plays a timed tomato fun-fact scene on the hardware's own tomato. The background dims, two voice
 * clips are queued, and the knife enters and slices. The tomato then shows its seeds for five
 * seconds before the knife leaves, the tomato scales back to idle and the script finishes.
 * _setState starts each step and arms _timer, and _update advances when the timer expires, about 8
 * s in total (0.5+1+0.5+0.5+5+0.5).
 */
using UnityEngine;

public class ScriptFreePlayFunFactIntroTomato4 : ScriptFreePlayFunFactIntroFoodBase
{
	private enum SCRIPT_STATE
	{
		NONE,
		INIT,
		VO,
		KNIFE_IN,
		KNIFE_SLICE,
		TOMATO_SEEDS,
		TOMATO_SCALE_SWAP
	}

	private SCRIPT_STATE _state;

	private float _timer;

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

	public ScriptFreePlayFunFactIntroTomato4(WorldMode pWorld)
		: base(pWorld)
	{
		if (isComplete)
		{
			return;
		}
		_timer = 0f;
		_state = SCRIPT_STATE.NONE;
		removeAllFoodsFling(_hardware);
		_hardware.requestKnife().leave();
		// Foods are cleared and the knife sent away before the tomato enters, so later steps slice
		// this tomato.
		_hardware.requestTomato().enterBounceScale(0f, -25f, -0.1f, 1f);
		_setScriptQueueEvents();
		_setState(SCRIPT_STATE.INIT);
	}

	private void _setState(SCRIPT_STATE pState)
	{
		if (_state != pState)
		{
			_state = pState;
			switch (_state)
			{
				case SCRIPT_STATE.INIT:
					_world.getTweener().tween(_background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { { "alpha", 0.75f } }, true, EASE.LINEAR);
					_timer = 0.5f;
					break;
				case SCRIPT_STATE.VO:
					// The default queue is stopped first so the two fact clips are not played
					// behind earlier lines.
					_stopVO();
					VOManager.instance.queueClip(SOUND.VO_091, VO_QUEUE_ID.DEFAULT, 1f, null);
					VOManager.instance.queueClip(SOUND.VO_093, VO_QUEUE_ID.DEFAULT, 1f, null);
					_timer = 1f;
					break;
				case SCRIPT_STATE.KNIFE_IN:
					_hardware.requestKnife().enter(-80f, -80f, 40f);
					_timer = 0.5f;
					break;
				case SCRIPT_STATE.KNIFE_SLICE:
					_hardware.requestKnife().slice(-80f, 0f, -0.121f);
					_hardware.requestTomato().slice(0f);
					_timer = 0.5f;
					break;
				case SCRIPT_STATE.TOMATO_SEEDS:
					_hardware.requestTomato().performSeeds();
					_timer = 5f;
					break;
				// _hide arms the final 0.5 s timer itself; when it expires, _update calls
				// _onFinish from this state.
				case SCRIPT_STATE.TOMATO_SCALE_SWAP:
					_hide();
					break;
			}
		}
	}

	protected override void _update(float dt)
	{
		if (_timer > 0f)
		{
			_timer -= dt;
			if (_timer <= 0f)
			{
				switch (_state)
				{
					case SCRIPT_STATE.INIT:
						_setState(SCRIPT_STATE.VO);
						break;
					case SCRIPT_STATE.VO:
						_setState(SCRIPT_STATE.KNIFE_IN);
						break;
					case SCRIPT_STATE.KNIFE_IN:
						_setState(SCRIPT_STATE.KNIFE_SLICE);
						break;
					case SCRIPT_STATE.KNIFE_SLICE:
						_setState(SCRIPT_STATE.TOMATO_SEEDS);
						break;
					case SCRIPT_STATE.TOMATO_SEEDS:
						_setState(SCRIPT_STATE.TOMATO_SCALE_SWAP);
						break;
					case SCRIPT_STATE.TOMATO_SCALE_SWAP:
						_onFinish();
						break;
				}
			}
		}
	}

	private void _hide()
	{
		_stopVO();
		_hardware.requestKnife().leave();
		// On a Stove the tomato is left as it is and only the knife leaves.
		if (!(_hardware is Stove))
		{
			_hardware.requestTomato().scaleDownThenUpToIdle();
		}
		_timer = 0.5f;
	}

	protected void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	protected override void _onFinish()
	{
		if (_hardware.currentState.stateUtensil == STATE_UTENSIL.KNIFE)
		{
			_hardware.requestKnife().enter(-80f, -80f, 40f);
		}
		base._onFinish();
	}
}
