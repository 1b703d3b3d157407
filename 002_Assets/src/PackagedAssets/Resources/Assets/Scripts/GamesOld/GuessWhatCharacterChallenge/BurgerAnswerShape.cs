/// <summary>
/// Plays the burger shape answer with a single burger that starts hidden. On a correct-answer call,
/// the burger scales up at a fixed spot and performs its circle animation while the voice-over
/// clips play in queued order. _completeQuestion is then scheduled from the question's completion
/// time. hide stops voice-over and scales the burger down.
/// </summary>
public class BurgerAnswerShape : Answer
{
    /// <summary>
    /// The burger enters centred horizontally and 50 units up.
    /// </summary>
    private const float _BURGER_ROUND_ANSWER_X = 0;
    private const float _BURGER_ROUND_ANSWER_Y = 50;
    private BurgerFood _burgerFoodAnswer;

    public BurgerAnswerShape(WorldGamesGuess world, WMTweener tweener, string id = "BurgerAnswerShape", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _burgerFoodAnswer = addElement(new BurgerFood(_tweener)) as BurgerFood;
        _burgerFoodAnswer.visible = false;

        render();
    }

    override public void dispose()
    {
        base.dispose();

        _burgerFoodAnswer = null;
    }

    override public void hide()
    {
        stopVO();

        _burgerFoodAnswer.leaveScaleDown();
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_027, VO_QUEUE_ID.DEFAULT);

        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_125, VO_QUEUE_ID.DEFAULT);

        _burgerFoodAnswer.enterScaleUp(_BURGER_ROUND_ANSWER_X, _BURGER_ROUND_ANSWER_Y);
        // performCircleBurger is called right after enterScaleUp starts, at the same position.
        _burgerFoodAnswer.performCircleBurger();

        // question must be a QuestionWordBurger, or the as-cast gives null and this read throws. A
        // negative time schedules no completion.
        float duration = (question as QuestionWordBurger).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
