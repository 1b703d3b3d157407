/*
 * Reveals the tomato answer for the alphabet question with a TomatoCharacter created hidden at (0,
 * 150) and scaled by _LETTER_SCALE. handleCorrectAnswer queues voice clips, starts the character's
 * sequence and completes the question after 7 seconds. hide stops voice and tweens the character's
 * scaleX and scaleY to 0 over 0.2 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TomatoAnswerAlphabet:Answer
{
	#region MEMBERS
	private TomatoCharacter _tomatoCharacter;
	#endregion


	public TomatoAnswerAlphabet (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "TomatoAnswerAlphabet", 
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
		_tomatoCharacter = addElement<TomatoCharacter> (new TomatoCharacter (_tweener, "TomatoCharacter", 0f, 150f, 0f, 0f, 0f, 0f, _LETTER_SCALE));
		_tomatoCharacter.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_tomatoCharacter = null;
	}

	public override void hide ()
	{
		stopVO ();
		
		// No leave method is used here: shrinking both scale axes to 0 is how the character is
		// hidden, and scaleZ is not tweened.
		_tweener.tween (_tomatoCharacter, 0.2f, new Dictionary<string, float> { { "scaleX", 0f }, { "scaleY", 0f } });
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		VOManager.instance.queueClip (SOUND.VO_028, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_103, VO_QUEUE_ID.DEFAULT);



		// Tomato Character
		_tomatoCharacter.startGameGuessTSequence ();

		float delay = 7f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
