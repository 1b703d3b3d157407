/// <summary>
/// Plays the growing-apple answer. The constructor nests an apple tree inside a GrowSequence.
/// handleCorrectAnswer clears the voice-over queue, queues its clips, starts the sequence and the
/// tree's apple growth, and schedules _completeQuestion. hide stops voice-over and calls leave on
/// the sequence.
/// </summary>
public class AppleAnswerGrow : Answer
{
    private AppleTree _appleTree;
    private GrowSequence _growSequence;

    public AppleAnswerGrow(WorldGamesGuess world, WMTweener tweener, string id = "AppleAnswerGrow", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _growSequence = addElement(new GrowSequence(_tweener, 0, 30, 0.02f)) as GrowSequence;

        // The tree is a child of the sequence rather than of the answer, so hide calls leave on
        // the sequence alone.
        _appleTree = _growSequence.addElement(new AppleTree(_tweener, "AppleTree", 0, 170, -0.02f, 0, 0, 0, 0.4f, 0, 0, 0)) as AppleTree;

        render();
    }

    override public void dispose()
    {
        // Stops tweens aimed at the tree before the base teardown runs and before the field is set
        // to null.
        _tweener.stop(_appleTree);

        base.dispose();

        _appleTree = null;
        _growSequence = null;
    }

    override public void hide()
    {
        stopVO();

        _growSequence.leave();
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_022, VO_QUEUE_ID.DEFAULT);

        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_094, VO_QUEUE_ID.DEFAULT);

        _growSequence.enter();
        _growSequence.performGrow();
        _appleTree.growApple();

        // question must be a QuestionWordGrow; otherwise the as-cast gives null and this read
        // throws. A negative time schedules no completion.
        float duration = (question as QuestionWordGrow).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
