/*
 * Reveals the pie answer for the shape question. One hidden PieFood is scaled up at (-75, 50) and
 * plays its shape animation while voice clips queue, and _completeQuestion follows after 10
 * seconds. hide clears the voice queue and scales the pie down.
 */
using UnityEngine;

public class PieAnswerShape:Answer
{
	#region CONST
	private const float _PIE_FOOD_SHAPE_X = -75f;
	private const float _PIE_FOOD_SHAPE_Y = 50f;
	#endregion


	#region MEMBERS
	private PieFood _pieFoodAnswer;
	#endregion


	public PieAnswerShape (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "PieAnswerShape", 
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
		_pieFoodAnswer = addElement<PieFood> (new PieFood (_tweener, "Pie"));
		_pieFoodAnswer.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_pieFoodAnswer = null;
	}

	public override void hide ()
	{
		stopVO ();
		
		_pieFoodAnswer.leaveScaleDown ();
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		// Queue order after the reset is a fixed opening clip, the reward clip only when
		// wasCorrect is true, then two fixed closing clips, so four clips play for a correct
		// answer and three otherwise.
		VOManager.instance.queueClip (SOUND.VO_032, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_132, VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_130, VO_QUEUE_ID.DEFAULT);



		// Pie Food
		_pieFoodAnswer.enterScaleUp (_PIE_FOOD_SHAPE_X, _PIE_FOOD_SHAPE_Y);
		_pieFoodAnswer.performShape ();

		// Fixed at 10 seconds, so the completion timer is always scheduled.
		float delay = 10f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
