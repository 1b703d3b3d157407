/*
 * Plays the broccoli stem answer with a broccoli character that starts hidden. On a correct-answer
 * call, the character enters at Character.DEFAULT_ON_POSITION and performs its stem finish while
 * the voice-over clips play in queued order. _completeQuestion is then scheduled from the
 * question's completion time. hide stops voice-over and shrinks the character to zero in 0.2
 * seconds.
 */
using System.Collections.Generic;

public class BroccoliAnswerStem : Answer
{
    private BroccoliCharacter _broccoliCharacter;

    public BroccoliAnswerStem(WorldGamesGuess world, WMTweener tweener, string id = "BroccoliAnswerStem", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _broccoliCharacter = addElement(new BroccoliCharacter(_tweener, "BroccoliCharacter", 0, 200, 0, 0, 0, 0, _LETTER_SCALE)) as BroccoliCharacter;
        _broccoliCharacter.visible = false;

        render();
    }

    override public void dispose()
    {
        // Halts tweens on the character before the base teardown.
        _tweener.stop(_broccoliCharacter);

        base.dispose();

        _broccoliCharacter = null;
    }

    override public void hide()
    {
        stopVO();

        // Flattens only scaleX and scaleY to zero over 0.2 seconds with EASE_QUAD.
        _tweener.tween(_broccoliCharacter, 0.2f, new Dictionary<string, float>{
            {"scaleX", 0},
            {"scaleY", 0}
        }, true, EASE.EASE_QUAD);
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_024, VO_QUEUE_ID.DEFAULT);

        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_116, VO_QUEUE_ID.DEFAULT);

        // enter runs before performStemFinish, so the finish animation starts on a character
        // already placed at the default on position.
        _broccoliCharacter.enter(Character.DEFAULT_ON_POSITION);
        _broccoliCharacter.performStemFinish();

        // question must be a QuestionLetterBroccoli, or the as-cast gives null and this read
        // throws. A negative time schedules no completion.
        float duration = (question as QuestionLetterBroccoli).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
