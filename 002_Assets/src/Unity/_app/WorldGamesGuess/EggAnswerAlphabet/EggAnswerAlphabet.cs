/*
 * Plays the answer reveal for an egg question. A letter E and an egg food are built hidden at
 * construction. handleCorrectAnswer then queues voice clips, brings both in and schedules
 * _completeQuestion 6.5 seconds later. hide clears the voice queue and sends both elements out.
 * dispose nulls both fields after the base dispose, so hide must not run after dispose.
 */
using UnityEngine;

public class EggAnswerAlphabet:Answer
{
	#region CONST
	private const float _LETTER_E_X = -235f;
	private const float _LETTER_E_Y = 35f;

	private const float _EGG_X = 100f;
	private const float _EGG_Y = 50f;
	#endregion


	#region MEMBERS
	private LetterE _letterE;
	private EggFood _eggFoodAnswer;
	#endregion


	public EggAnswerAlphabet (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "EggAnswerAlphabet", 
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
		_letterE = addElement<LetterE> (new LetterE (_tweener, "LetterE", _LETTER_E_X, _LETTER_E_Y, -0.11f));
		_eggFoodAnswer = addElement<EggFood> (new EggFood (_tweener, "Egg"));
		_letterE .visible = false;
		_eggFoodAnswer.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_eggFoodAnswer = null;
		_letterE = null;
	}

	public override void hide ()
	{
		stopVO ();

		_letterE.leave ();
		_eggFoodAnswer.leaveScaleDown ();
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		// Because stopVO has just cleared the queue, the clips play in this order: a fixed opening
		// clip, a reward clip only when wasCorrect is true, then a fixed closing clip.
		VOManager.instance.queueClip (SOUND.VO_030, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_105, VO_QUEUE_ID.DEFAULT);




		// Letter E
		_letterE.enter (_LETTER_SCALE);

		_eggFoodAnswer.enterScaleUp (_EGG_X, _EGG_Y);
		_eggFoodAnswer.idle ();

		float delay = 6.5f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
