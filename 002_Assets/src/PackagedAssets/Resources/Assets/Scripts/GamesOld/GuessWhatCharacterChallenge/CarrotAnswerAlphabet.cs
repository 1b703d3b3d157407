/*
 * Plays the carrot alphabet answer with a carrot character and a letter C, both of which start
 * hidden. handleCorrectAnswer restarts the voice-over, runs the character's letter-C animation and
 * brings the letter in at the same _LETTER_SCALE the character was built with. It then schedules
 * _completeQuestion. hide stops voice-over, flattens the character over 0.2 seconds and sends the
 * letter out.
 */
using System.Collections.Generic;

public class CarrotAnswerAlphabet : Answer
{
    private CarrotCharacterGameplay _carrotCharacter;
    private LetterC _letterC;

    public CarrotAnswerAlphabet(WorldGamesGuess world, WMTweener tweener, string id = "CarrotAnswerAlphabet", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _carrotCharacter = addElement(new CarrotCharacterGameplay(_tweener, "CarrotCharacterGameplay", 0, 0, 0, 0, 0, 0, _LETTER_SCALE)) as CarrotCharacterGameplay;
        // The letter sits up and to the left at (-147, 215), while the character stays at the
        // origin.
        _letterC = addElement(new LetterC(_tweener, "LetterC", -147, 215)) as LetterC;

        _carrotCharacter.visible = false;
        _letterC.visible = false;

        render();
    }

    override public void dispose()
    {
        // Stops tweens on the character before the base teardown. The letter's tweens are not
        // stopped here.
        _tweener.stop(_carrotCharacter);

        base.dispose();

        _carrotCharacter = null;
        _letterC = null;
    }

    override public void hide()
    {
        stopVO();

        // Only scaleX and scaleY go to 0, with EASE_QUAD. The letter leaves through its own method
        // right after.
        _tweener.tween(_carrotCharacter, 0.2f, new Dictionary<string, float>{
            {"scaleX", 0},
            {"scaleY", 0}
        }, true, EASE.EASE_QUAD);

        _letterC.leave();
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_023, VO_QUEUE_ID.DEFAULT);

        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_099, VO_QUEUE_ID.DEFAULT);

        // The value 225 is passed to performLetterC as it stands.
        _carrotCharacter.performLetterC(225);
        _letterC.enterC(_LETTER_SCALE);

        // question must be a QuestionLetterCarrot, or the as-cast gives null and this read throws.
        // A negative time schedules no completion.
        float duration = (question as QuestionLetterCarrot).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
