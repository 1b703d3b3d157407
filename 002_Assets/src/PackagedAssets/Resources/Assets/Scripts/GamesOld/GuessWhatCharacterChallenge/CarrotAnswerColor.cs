/// <summary>
/// Plays the carrot colour answer with a CarrotFood that starts hidden. When the answer is handled,
/// the food scales up and idles while an intro clip, an optional reward clip and a closing clip
/// play in order. _completeQuestion then fires after the question's completion time. hide stops
/// voice-over and scales the food down.
/// </summary>
public class CarrotAnswerColor : Answer
{
    private CarrotFood _carrotFood;

    public CarrotAnswerColor(WorldGamesGuess world, WMTweener tweener, string id = "CarrotAnswerColor", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _carrotFood = addElement(new CarrotFood(_tweener)) as CarrotFood;
        _carrotFood.visible = false;

        render();
    }

    override public void dispose()
    {
        base.dispose();

        _carrotFood = null;
    }

    override public void hide()
    {
        stopVO();

        _carrotFood.leaveScaleDown();
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_023, VO_QUEUE_ID.DEFAULT);

        // The reward clip is queued only when wasCorrect is true.
        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_114, VO_QUEUE_ID.DEFAULT);

        // The carrot enters at (0, 60), lower than the (0, 100) used for the broccoli colour
        // answer.
        _carrotFood.enterScaleUp(0, 60, 0, 1);
        _carrotFood.idle();

        // question must be a QuestionWordCarrot, or the as-cast gives null and this read throws. A
        // negative time schedules no completion.
        float duration = (question as QuestionWordCarrot).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
