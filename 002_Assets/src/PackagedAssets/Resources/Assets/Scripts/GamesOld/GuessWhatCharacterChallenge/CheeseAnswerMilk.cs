/// <summary>
/// Plays the cheese answer with a milk bucket that starts hidden. On a correct-answer call, the
/// bucket is moved to a fixed x, enters at a quarter scale and a fixed y, and performs its combined
/// animation while the voice-over clips play in order. _completeQuestion is then scheduled from the
/// question's timing. hide stops voice-over and slides the bucket down.
/// </summary>
public class CheeseAnswerMilk : Answer
{
    /// <summary>
    /// The bucket enters at a quarter scale, 250 units left of centre and 35 units up.
    /// </summary>
    private const float _MILK_BUCKET_SCALE = 0.25f;
    private const float _MILK_BUCKET_X = -250;
    private const float _MILK_BUCKET_Y = 35;
    private MilkBucket _milkBucket;

    public CheeseAnswerMilk(WorldGamesGuess world, WMTweener tweener, string id = "CheeseAnswerMilk", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _milkBucket = addElement(new MilkBucket(_tweener, "Milk Bucket")) as MilkBucket;
        _milkBucket.visible = false;

        render();
    }

    override public void dispose()
    {
        base.dispose();

        _milkBucket = null;
    }

    override public void hide()
    {
        stopVO();

        _milkBucket.leaveSlideDown();
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_029, VO_QUEUE_ID.DEFAULT);

        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_126, VO_QUEUE_ID.DEFAULT);

        // enter takes only a scale and a y, so x is written to pos directly and must be set before
        // enter runs.
        _milkBucket.pos.x = _MILK_BUCKET_X;
        _milkBucket.enter(_MILK_BUCKET_SCALE, _MILK_BUCKET_Y);
        _milkBucket.performAllInOne();

        // question must be a QuestionWordCheese, or the as-cast gives null and this read throws. A
        // negative time schedules no completion.
        float duration = (question as QuestionWordCheese).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
