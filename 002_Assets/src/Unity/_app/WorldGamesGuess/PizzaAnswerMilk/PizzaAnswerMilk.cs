/*
 * Reveals the milk answer for a pizza question. A hidden MilkBucket is brought in at x -250, y 35
 * and scale 0.25 and plays its full animation while voice clips queue. The question completes
 * after 10 seconds. hide stops voice and slides the bucket down.
 */
using UnityEngine;

public class PizzaAnswerMilk:Answer
{
	#region CONST
	private const float _MILK_BUCKET_SCALE = 0.25f;
	private const float _MILK_BUCKET_X = -250f;
	private const float _MILK_BUCKET_Y = 35f;
	#endregion


	#region MEMBERS
	private MilkBucket _milkBucket;
	#endregion


	public PizzaAnswerMilk (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "PizzaAnswerMilk", 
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
		_milkBucket = addElement<MilkBucket> (new MilkBucket (_tweener, "Milk Bucket"));
		_milkBucket.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_milkBucket = null;
	}

	public override void hide ()
	{
		stopVO ();

		_milkBucket.leaveSlideDown ();
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		// The reward clip sits between the two fixed clips and is queued only when wasCorrect is
		// true.
		VOManager.instance.queueClip (SOUND.VO_031, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_400, VO_QUEUE_ID.DEFAULT);



		// Milk Bucket
		_milkBucket.pos.x = _MILK_BUCKET_X;
		_milkBucket.enter (_MILK_BUCKET_SCALE, _MILK_BUCKET_Y);
		_milkBucket.performAllInOne ();

		float delay = 10f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
