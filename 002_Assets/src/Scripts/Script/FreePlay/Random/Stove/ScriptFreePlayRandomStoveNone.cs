/*
 * Plays a voice line for the food on the stove, then clears the stove and completes. If no line
 * applies, it logs a warning and finishes at once.
 */
using UnityEngine;

public class ScriptFreePlayRandomStoveNone : Script
{
	public ScriptFreePlayRandomStoveNone(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) return;

		// A clip exists only when the hardware state is STOVE and the stove's food has an entry in
		// _getVoiceFromFoodState. Otherwise the script finishes inside the constructor without
		// calling _setScriptQueueEvents.
		if (_voClip != SOUND.NONE)
		{
			_setScriptQueueEvents();
			ConstantsLocalization.playSound(_voClip, 1, 1, true, false).onComplete(_onVOComplete);
		}
		else
		{
			Debug.LogWarning("[ScriptFreePlayRandomStoveNone](new) VO line is SOUND.NONE.");
			_onFinish();
		}
	}

	private void _onVOComplete( params object[] pParams )
	{
		_onFinish ();
	}

	private SOUND _voClip 
	{
		get {
			switch (WorldMode.currentHardwareState)
			{
			case STATE_HARDWARE.STOVE:		return _getVoiceFromFoodState();
			}
			return SOUND.NONE;
		}
	}

	private SOUND _getVoiceFromFoodState()
	{
		switch (_world.stove.currentState.stateFood)
		{
		case STATE_FOOD.APPLE:			return SOUND.VO_022;
		case STATE_FOOD.BROCCOLI:		return SOUND.VO_024;
		case STATE_FOOD.CARROT:			return SOUND.VO_023;
		case STATE_FOOD.CHEESE:			return SOUND.VO_029;
		case STATE_FOOD.CORN:			return SOUND.VO_025;
		case STATE_FOOD.EGG:			return SOUND.VO_030;
		case STATE_FOOD.BURGER:			return SOUND.VO_027;
		case STATE_FOOD.PIE:			return SOUND.VO_032;
		case STATE_FOOD.PIZZA:			return SOUND.VO_031;
		case STATE_FOOD.TOMATO:			return SOUND.VO_028;
		}

		return SOUND.NONE;
	}

	/// <summary>
	/// Both the clip's completion and the no-clip path end here, and a derived script can override
	/// this step.
	/// </summary>
	virtual protected void _onFinish()
	{
		removeAllFoodsFling (_world.stove);
		_setScriptComplete ();
	}
}
