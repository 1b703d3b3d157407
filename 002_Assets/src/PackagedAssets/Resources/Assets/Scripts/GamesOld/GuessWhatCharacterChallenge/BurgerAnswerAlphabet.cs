/// <summary>
/// Plays the burger alphabet answer by showing a letter H and a burger side by side, both of which
/// start hidden. handleCorrectAnswer restarts the voice-over, brings in the letter at
/// _LETTER_SCALE, scales the burger up and sets it idle. It then schedules _completeQuestion from
/// the question's timing. hide stops voice-over and sends both elements out.
/// </summary>
public class BurgerAnswerAlphabet : Answer
{
    /// <summary>
    /// Places the letter on the left at (-200, 165) and the burger to its right at (100, 75).
    /// </summary>
    private const float _LETTER_H_X = -200;
    private const float _LETTER_H_Y = 165;
    private const float _BURGER_X = 100;
    private const float _BURGER_Y = 75;
    private LetterH _letterH;
    private BurgerFood _burgerFoodAnswer;

    public BurgerAnswerAlphabet(WorldGamesGuess world, WMTweener tweener, string id = "BurgerAnswerAlphabet", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        // Only the letter gets an explicit z of -0.11, while the burger is built with BurgerFood's
        // own defaults.
        _letterH = addElement(new LetterH(_tweener, "LetterH", _LETTER_H_X, _LETTER_H_Y, -0.11f)) as LetterH;
        _burgerFoodAnswer = addElement(new BurgerFood(_tweener)) as BurgerFood;

        _letterH.visible = false;
        _burgerFoodAnswer.visible = false;

        render();
    }

    override public void dispose()
    {
        base.dispose();

        _letterH = null;
        _burgerFoodAnswer = null;
    }

    override public void hide()
    {
        stopVO();

        _letterH.leave();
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

        VOManager.instance.queueClip(SOUND.VO_102, VO_QUEUE_ID.DEFAULT);

        _letterH.enter(_LETTER_SCALE);

        // The burger is scaled up at its fixed spot before idle is called on it.
        _burgerFoodAnswer.enterScaleUp(_BURGER_X, _BURGER_Y);
        _burgerFoodAnswer.idle();

        // question must be a QuestionLetterBurger, or the as-cast gives null and this read throws.
        // A negative time schedules no completion.
        float duration = (question as QuestionLetterBurger).performQuestionCompleteTime;

        if (duration >= 0)
        {
            _tweener.timer(duration).onComplete(_completeQuestion);
        }
    }
}
