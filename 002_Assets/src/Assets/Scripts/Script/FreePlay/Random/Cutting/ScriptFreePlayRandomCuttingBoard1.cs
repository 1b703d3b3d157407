/*
 * Plays a three-step carrot dialogue about the food on the cutting board, where each step starts
 * when the previous carrot animation ends. The constructor enters the first step, whose voice
 * animation is chosen from the board's current food. Each completed carrot animation moves the
 * script on one step. Finishing the last step sends the carrot away and completes the script.
 */
using UnityEngine;

public class ScriptFreePlayRandomCuttingBoard1 : Script
{
	private enum _SCRIPT_STATE
	{
		DISCUSS_SANDWITCH_A = 0,
		DISCUSS_SANDWITCH_B = 1,
		BURP_END 			= 2
	}
	/// <summary>
	/// Current dialogue step; _handleAnimationComplete reads it to pick the step that follows.
	/// </summary>
	private _SCRIPT_STATE 	_state;
	
	private bool _sliceComplete;
	private bool _firstDialogComplete;
	
	public ScriptFreePlayRandomCuttingBoard1(WorldMode pWorld) : base(pWorld)
	{
		// If the base constructor has already marked the script complete, no step is entered and
		// no animation is requested.
		if (isComplete) return;

		_setScriptState (_SCRIPT_STATE.DISCUSS_SANDWITCH_A);
		_setScriptQueueEvents ();
	}
	
	private void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		switch (_state) 
		{
		case _SCRIPT_STATE.DISCUSS_SANDWITCH_A:
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, _voSandwichAnim, true );
			break;

		case _SCRIPT_STATE.DISCUSS_SANDWITCH_B:
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_Dialog_4b, false );
			break;

		case _SCRIPT_STATE.BURP_END:
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_Dialog5_alt, false );
			break;
		}
	}

	private SPINE_ANIM _voSandwichAnim
	{
		get {
			// Read when the first step starts, so the line matches the food the board holds at
			// that moment. A food not listed here yields SPINE_ANIM.NONE.
			switch( _world.cuttingBoard.currentState.stateFood )
			{
				case STATE_FOOD.APPLE:		return SPINE_ANIM.CarrotGameplayCharacter_VO_070;
				case STATE_FOOD.BROCCOLI:	return SPINE_ANIM.CarrotGameplayCharacter_VO_068;
				case STATE_FOOD.CARROT:		return SPINE_ANIM.CarrotGameplayCharacter_VO_071;
				case STATE_FOOD.CHEESE:		return SPINE_ANIM.CarrotGameplayCharacter_VO_075;
				case STATE_FOOD.CORN:		return SPINE_ANIM.CarrotGameplayCharacter_VO_072;
				case STATE_FOOD.EGG:		return SPINE_ANIM.CarrotGameplayCharacter_VO_076;
				case STATE_FOOD.BURGER:		return SPINE_ANIM.CarrotGameplayCharacter_VO_074;
				case STATE_FOOD.PIE:		return SPINE_ANIM.CarrotGameplayCharacter_VO_078;
				case STATE_FOOD.PIZZA:		return SPINE_ANIM.CarrotGameplayCharacter_VO_077;
				case STATE_FOOD.TOMATO:		return SPINE_ANIM.CarrotGameplayCharacter_VO_069;
			}

			return SPINE_ANIM.NONE;
		}
	}

	override protected void _handleAnimationComplete( CHARACTER pCharacter, string pAnimation )
	{
		switch( pCharacter )
		{
		case CHARACTER.CARROT:
			// The animation name is not checked, so any completed carrot animation advances one
			// step: A goes to B, B goes to BURP_END, and BURP_END ends the script.
			switch( _state )
			{
				case _SCRIPT_STATE.DISCUSS_SANDWITCH_A:
					_setScriptState(_SCRIPT_STATE.DISCUSS_SANDWITCH_B);
					break;

				case _SCRIPT_STATE.DISCUSS_SANDWITCH_B:
					_setScriptState(_SCRIPT_STATE.BURP_END);
					break;

				case _SCRIPT_STATE.BURP_END:
					ConstantsEvent.characterLeave( CHARACTER.CARROT );
					_setScriptComplete ();
					break;
			}

			break;
		}
	}
}
