/// <summary>
/// Plays the broccoli colour answer with a BroccoliFood that starts hidden. When the answer is
/// handled, the food scales up and runs its colour animation as an intro clip, an optional reward
/// clip and a closing clip play. _completeQuestion follows after the question's completion time,
/// and hide stops voice-over and scales the food down.
/// </summary>
public class BroccoliAnswerColor : Answer
{
    private BroccoliFood _broccoliFood;

    public BroccoliAnswerColor(WorldGamesGuess world, WMTweener tweener, string id = "BroccoliAnswerColor", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        // Built with BroccoliFood's own defaults, unlike the character answers, which pass an id,
        // a position and a scale.
        _broccoliFood = addElement(new BroccoliFood(_tweener)) as BroccoliFood;
        _broccoliFood.visible = false;

        render();
    }

    override public void dispose()
    {
        base.dispose();

        _broccoliFood = null;
    }

    override public void hide()
    {
        stopVO();

        _broccoliFood.leaveScaleDown();
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_024, VO_QUEUE_ID.DEFAULT);

        // The reward clip is queued only when wasCorrect is true, between the intro clip and the
        // closing clip.
        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_115, VO_QUEUE_ID.DEFAULT);

        _broccoliFood.enterScaleUp(0, 100, 0, 1);
        _broccoliFood.performColor();

        // question must be a QuestionWordBroccoli, or this read throws on a null cast. A negative
        // time schedules no completion.
        float duration = (question as QuestionWordBroccoli).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
