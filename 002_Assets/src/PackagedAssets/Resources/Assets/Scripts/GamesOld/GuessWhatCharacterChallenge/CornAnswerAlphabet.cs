/*
 * Plays the corn alphabet answer with a corn character and a letter element, both of which start
 * hidden. handleCorrectAnswer restarts the voice-over and starts the character's guess-C sequence.
 * It then picks which letter to show: French system language first, then the region string.
 * Finally it schedules _completeQuestion. hide stops voice-over, flattens the character with
 * EASE_QUAD_IN and sends the letter out.
 */
using System.Collections.Generic;
using UnityEngine;

public class CornAnswerAlphabet : Answer
{
    private CornCharacter _cornCharacter;
    private LetterC _letterC;

    public CornAnswerAlphabet(WorldGamesGuess world, WMTweener tweener, string id = "CornAnswerAlphabet", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _cornCharacter = addElement(new CornCharacter(_tweener, "CornCharacter", 0, 0, -0.1f, 0, 0, 0, _LETTER_SCALE)) as CornCharacter;
        // The letter sits up and to the right at (105, 175), on the opposite side from the carrot
        // answer's letter.
        _letterC = addElement(new LetterC(_tweener, "LetterC", 105, 175)) as LetterC;

        _cornCharacter.visible = false;
        _letterC.visible = false;

        render();
    }

    override public void dispose()
    {
        // Stops tweens on the character before the base teardown.
        _tweener.stop(_cornCharacter);

        base.dispose();

        _cornCharacter = null;
        _letterC = null;
    }

    override public void hide()
    {
        stopVO();

        // This answer eases in with EASE_QUAD_IN, where the other character answers use EASE_QUAD.
        _tweener.tween(_cornCharacter, 0.2f, new Dictionary<string, float>{
            {"scaleX", 0},
            {"scaleY", 0}
        }, true, EASE.EASE_QUAD_IN);

        _letterC.leave();
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_025, VO_QUEUE_ID.DEFAULT);

        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_100, VO_QUEUE_ID.DEFAULT);

        _cornCharacter.startGameGuessCSequence();

        // A French system language always gives enterM, whatever the region. Otherwise, a region
        // string of exactly "en_US" or "en" gives enterC, and every other string gives enterS. For
        // example, an English device reporting "en_GB" matches neither case and shows enterS.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.French:
                _letterC.enterM(_LETTER_SCALE);
                break;
            default:
                switch (WMRegionInfo.CurrentRegionInfo())
                {
                    case "en_US":
                    case "en":
                        _letterC.enterC(_LETTER_SCALE);
                        break;
                    default:
                        _letterC.enterS(_LETTER_SCALE);
                        break;
                }
                break;
        }

        // question must be a QuestionLetterCorn, or the as-cast gives null and this read throws. A
        // negative time schedules no completion.
        float duration = (question as QuestionLetterCorn).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
