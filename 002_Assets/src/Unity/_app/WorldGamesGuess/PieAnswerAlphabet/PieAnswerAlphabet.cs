/*
 * Reveals the pie answer for the alphabet question with two PieFood elements, one posed as a
 * letter and one as the food. Both start hidden. handleCorrectAnswer queues voice clips, moves the
 * letter pie to (-200, 125), plays its letter animation and shows it, then scales the second pie
 * up at (110, 110). The question completes after 6 seconds. hide stops voice and scales both pies
 * down.
 */
using UnityEngine;

public class PieAnswerAlphabet:Answer
{
	#region CONST
	private const float _PIE_FOOD_LETTER_X = -200f;
	private const float _PIE_FOOD_LETTER_Y = 125f;
	private const float _PIE_FOOD_X = 110f;
	private const float _PIE_FOOD_Y = 110f;
	#endregion


	#region MEMBERS
	private PieFood _pieLetter;
	private PieFood _pieFood;
	#endregion


	public PieAnswerAlphabet (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "PieAnswerAlphabet", 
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
		// The letter pie is built at the origin with a z of -0.11; its on-screen x and y are only
		// applied when the answer is revealed.
		_pieLetter = addElement<PieFood> (new PieFood (_tweener, "Pie", 0f, 0f, -0.11f));
		_pieFood = addElement<PieFood> (new PieFood (_tweener, "Pie"));
		_pieLetter.visible = false;
		_pieFood.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_pieLetter = null;
		_pieFood = null;
	}

	public override void hide ()
	{
		stopVO ();

		_pieLetter.leaveScaleDown ();
		_pieFood.leaveScaleDown ();
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		VOManager.instance.queueClip (SOUND.VO_032, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_107, VO_QUEUE_ID.DEFAULT);



		// Pie Answer
		_pieLetter.x = _PIE_FOOD_LETTER_X;
    	_pieLetter.y = _PIE_FOOD_LETTER_Y;
		_pieLetter.performPAnimation ();
		_pieLetter.visible = true;

		_pieFood.enterScaleUp (_PIE_FOOD_X, _PIE_FOOD_Y);

		float delay = 6f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
