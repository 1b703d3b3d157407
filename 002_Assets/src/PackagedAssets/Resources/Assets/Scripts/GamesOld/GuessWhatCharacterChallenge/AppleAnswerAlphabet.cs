using System.Collections.Generic;

public class AppleAnswerAlphabet : Answer
{
	private AppleCharacter _appleCharacter;
	
	public AppleAnswerAlphabet(WorldGamesGuess world, WMTweener tweener, string id="AppleQuestion", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1, float scaleX=0, float scaleY=0, float scaleZ=0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_appleCharacter = addElement<AppleCharacter>(new AppleCharacter(_tweener, "AppleCharacter", 0, 150, 0, 0, 0, 0, _LETTER_SCALE));
		_appleCharacter.visible = false;

		render();
	}
	
	/// <summary>
	/// Stops any running scale tween on the character before it is released.
	/// </summary>
	public override void dispose()
	{
		// Dispose of the tween.
		_tweener.stop(_appleCharacter);
		
		// Dereference the fields.
		base.dispose();
		_appleCharacter = null;
	}
	
	public override void hide()
	{
		// Stop the voice-over.
		stopVO();
		
		// Hide the character.
		_tweener.tween(_appleCharacter, 0.2f, new Dictionary<string, float>{{ "scaleX", 0 }, { "scaleY", 0 }}, true, EASE.EASE_QUAD, 0, string.Empty);
	}
	
	public override void stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	/// <summary>
	/// Clips queue in order: the answer, a reward only when wasCorrect, then the follow-up. The
	/// queue is cleared first so no earlier clip plays ahead of them.
	/// </summary>
	public override void handleCorrectAnswer(bool wasCorrect)
	{
		// Stop the voice-over.
		stopVO();
		
		// Play the answer voice-over.
		VOManager.instance.queueClip(SOUND.VO_022, VO_QUEUE_ID.DEFAULT);
		
		// Check if reward is next.
		if (wasCorrect)
		{
			// Play reward voice-over.
			VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
		} // if
		
		// Play the follow-up voice-over.
		VOManager.instance.queueClip(SOUND.VO_097, VO_QUEUE_ID.DEFAULT);
		
		// Show the character saying the item name and spelling.
		_appleCharacter.startGameGuessASequence();
		
		// Create a timer to unhide after answering.
		const float TIME_ANSWER = 3 + 3;
		if (TIME_ANSWER >= 0)
		{
			// Completes the question 6 seconds (3 + 3) after answering, whether or not the answer
			// was correct.
			_tweener.timer(TIME_ANSWER).onComplete(_completeQuestion);
		} // if
	}
}
