/*
 * Reveals the pizza answer for the alphabet question with two PizzaFood elements, a letter-shaped
 * one and a plain one, both hidden at construction. handleCorrectAnswer queues voice clips, places
 * the letter pizza at (-150, 100) and plays its letter animation, then scales the other pizza up
 * at (75, 50). The question completes after 6.5 seconds. hide stops voice and scales both pizzas
 * down.
 */
using UnityEngine;

public class PizzaAnswerAlphabet:Answer
{
	#region CONST
	private const float _PIZZA_FOOD_LETTER_X = -150f;
	private const float _PIZZA_FOOD_LETTER_Y = 100f;
	private const float _PIZZA_FOOD_X = 75f;
	private const float _PIZZA_FOOD_Y = 50f;
	#endregion


	#region MEMBERS
	private PizzaFood _pizzaLetter;
	private PizzaFood _pizzaFood;
	#endregion


	public PizzaAnswerAlphabet (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "PizzaAnswerAlphabet", 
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
		// The letter pizza already gets its reveal position and a z of -0.11 here;
		// handleCorrectAnswer writes the same x and y again before animating.
		_pizzaLetter = addElement<PizzaFood> (new PizzaFood (_tweener, "Pizza", _PIZZA_FOOD_LETTER_X, _PIZZA_FOOD_LETTER_Y, -0.11f));
		_pizzaFood = addElement<PizzaFood> (new PizzaFood (_tweener, "Pizza"));
		_pizzaLetter.visible = false;
		_pizzaFood.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_pizzaLetter = null;
		_pizzaFood = null;
	}

	public override void hide ()
	{
		stopVO ();

		_pizzaLetter.leaveScaleDown ();
		_pizzaFood.leaveScaleDown ();
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		VOManager.instance.queueClip (SOUND.VO_031, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_106, VO_QUEUE_ID.DEFAULT);



		// Pizza Answer
		_pizzaLetter.x = _PIZZA_FOOD_LETTER_X;
    	_pizzaLetter.y = _PIZZA_FOOD_LETTER_Y;
		_pizzaLetter.performPAnimation ();

		_pizzaFood.enterScaleUp (_PIZZA_FOOD_X, _PIZZA_FOOD_Y);

		// 6.5 seconds after the reveal starts, _completeQuestion runs through the tweener timer.
		float delay = 6.5f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
