/*
 * Reveals the pizza answer for the shape question. A hidden PizzaFood scales up at (-75, 50) and
 * runs its shape animation while up to four voice clips queue, and _completeQuestion runs 10
 * seconds later. hide clears the voice queue and scales the pizza down. dispose nulls the field,
 * so hide must come before dispose.
 */
using UnityEngine;

public class PizzaAnswerShape:Answer
{
	#region CONST
	private const float _PIZZA_FOOD_SHAPE_X = -75f;
	private const float _PIZZA_FOOD_SHAPE_Y = 50f;
	#endregion


	#region MEMBERS
	private PizzaFood _pizzaFoodAnswer;
	#endregion


	public PizzaAnswerShape (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "PizzaAnswerShape", 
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
		_pizzaFoodAnswer = addElement<PizzaFood> (new PizzaFood (_tweener, "Pizza"));
		_pizzaFoodAnswer.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_pizzaFoodAnswer = null;
	}

	public override void hide ()
	{
		stopVO ();
		
		_pizzaFoodAnswer.leaveScaleDown ();
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		// After stopVO empties the queue, the clips run as one fixed opening clip, the reward clip
		// only when wasCorrect is true, then two fixed clips in the order written.
		VOManager.instance.queueClip (SOUND.VO_031, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_131, VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_129, VO_QUEUE_ID.DEFAULT);



		// Pizza Food
		_pizzaFoodAnswer.enterScaleUp (_PIZZA_FOOD_SHAPE_X, _PIZZA_FOOD_SHAPE_Y);
		_pizzaFoodAnswer.performShape ();

		float delay = 10f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
