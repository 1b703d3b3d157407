/*
 * Plays the popcorn answer as a chain of timed steps: handleCorrectAnswer queues voice lines,
 * switches the world to stove hardware and arms a short timer. Each time the timer runs out,
 * update runs the step stored in _timerResponse, which first drops the pan, then turns the stove
 * to low, heats the pan and pops the corn, and finally completes the question. hide turns the
 * stove off, lifts the pan away and returns hardware to NONE.
 */
using UnityEngine;

public class CornAnswerPopcorn:Answer
{
	#region CONST
	private const float _POPCORN_SCALE = 0.4f;
	private const float _POPCORN_FROM_Y = 0f;
	private const float _POPCORN_TO_Y = 75f;
	#endregion
	
	#region ENUM
	private enum TimerResponse
	{
		NONE,
		PAN,
		POPCORN,
		COMPLETE
	}
	#endregion
	
	#region MEMBERS
	/// <summary>
	/// Only one pending step exists at a time; arming a new one replaces the old, and NONE matches
	/// no case in update.
	/// </summary>
	private TimerResponse _timerResponse;
	private float _timer;
	private Popcorn _popcorn;
	#endregion


	public CornAnswerPopcorn (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "CornAnswerPopcorn", 
		float x = 0,
		float y = 0,
		float z = 0,
		float rotX = 0,
		float rotY = 0,
		float rotZ = 0,
		float scale = 1,
		float scaleX = 0,
		float scaleY = 0,
		float scaleZ = 0
	) : base (
		world,
		tweener,
		id,
		x,
		y,
    	z,
    	rotX,
    	rotY,
    	rotZ,
    	scale,
    	scaleX,
    	scaleY,
    	scaleZ
	){
		_popcorn = addElement<Popcorn> (new Popcorn (_tweener, "Popcorn", 0f, _POPCORN_TO_Y, -3.1f));
		_popcorn.visible = false;
		render ();
	}

	public override void update (float dt)
	{
		base.update (dt);

		if (_timer > 0)
		{
			_timer -= dt;

			// Clamping to zero makes each step fire once: from 0.25 with dt 0.1 the timer goes
			// 0.15, 0.05, then -0.05, and the step fires on the third frame.
			if (_timer <= 0)
			{
				_timer = 0;

				switch (_timerResponse)
				{
				case TimerResponse.PAN:
					_tellPanToEnter ();
					break;
				
				case TimerResponse.POPCORN:
					_continueCornPopcornCorrect ();
					break;
				
				case TimerResponse.COMPLETE:
					_completeQuestion ();
					break;
				}
			}
		}
	}

	public override void dispose ()
	{
		base.dispose ();
		_popcorn = null;
	}

	public override void hide ()
	{
		stopVO ();

		_popcorn.leave ();
		_world.stove.switchToOff ();
		_world.stove.requestPan ().leaveLift ();
		_world.setStateHardware (STATE_HARDWARE.NONE);
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();

		VOManager.instance.queueClip (SOUND.VO_025, VO_QUEUE_ID.DEFAULT);
		// The reward clip is queued only for a correct answer, between the two fixed clips.
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_122, VO_QUEUE_ID.DEFAULT);

		_setStateHardwareStove ();
		_setTimerResponse(TimerResponse.PAN, 0.25f);


	}

	/* Hardware */
	private void _setStateHardwareStove ()
	{
		_world.setStateHardware(STATE_HARDWARE.STOVE);

	}

	private void _tellPanToEnter ()
	{
		_world.stove.requestPan ().enterDrop (0f, -90f, -0.1f, 1f, true);
		_setTimerResponse (TimerResponse.POPCORN, _LETTER_SCALE);
	}

	/* Popcorn */

	private void _continueCornPopcornCorrect ()
	{
		_world.stove.switchToLow ();
		_world.stove.requestPan ().heatUp ();
		_popcorn.enterAsCornFalling (_POPCORN_FROM_Y, _POPCORN_TO_Y, _POPCORN_SCALE);
		// Last step in the chain: after 6 seconds update calls _completeQuestion.
		_setTimerResponse (TimerResponse.COMPLETE, 6f);
	}

	/* Timer */

	private void _setTimerResponse (TimerResponse timerResponse, float duration)
	{
		_timerResponse = timerResponse;
		_timer = duration;
	}
}
