/*
 * Shows a letter sprite as a clue with a voice-over clip. The constructor adds a hidden Letter
 * child. giveClue queues the clip on the default VO queue and makes the letter enter with the
 * "letter_P" skin. hide stops that queue and makes the letter leave, so giveClue must have run for
 * anything to be on screen.
 */
using UnityEngine;

public class PizzaClueAlphabet : Clue
{
    /** Constants **/
    private const string _LETTER_SKIN                       = "letter_P";
    private const float _PIZZA_FOOD_SHAPE_X                 = -75f;
    private const float _PIZZA_FOOD_SHAPE_Y                 = 50f;
    private const float _PIZZA_FOOD_LETTER_X                = 0f;
    private const float _PIZZA_FOOD_LETTER_Y                = 50f;
    private const float _PIE_FOOD_SHAPE_X                   = -75f;
    private const float _PIE_FOOD_SHAPE_Y                   = 50f;
    private const float _PIE_FOOD_LETTER_X                  = 0f;
    private const float _PIE_FOOD_LETTER_Y                  = 50f;

    /** Variables **/
    private Letter              _letter;
    private PizzaFood           _pizzaFoodAnswer;
    private PizzaFood           _pizzaFoodClue;
    private PieFood             _pieFoodAnswer;
    private PieFood             _pieFoodClue;

    public PizzaClueAlphabet(WorldGamesGuess world, WMTweener tweener, string id = "PizzaClueAlphabet", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
        base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _letter = addElement<Letter>(new Letter(_tweener, "Letter"));
        // The letter is hidden right after it is added, so render runs with it invisible and
        // nothing shows until giveClue calls enter.
        _letter.visible = false;

        render();
    }
    public override void dispose()
    {
        base.dispose();

        /** Assets **/
        _letter = null;
    }

    public override void hide(bool isGivingAnswer)
    {
        stopVO();
        // isGivingAnswer is ignored, so the letter leaves the same way whether or not an answer is
        // being given.
        _letter.leave();
    }
    public override void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    public override void giveClue()
    {
        giveClueVO();
        _letter.enter(_LETTER_SKIN, 0f, _LETTER_Y, _LETTER_SCALE);
    }
    public override void giveClueVO()
    {
        VOManager.instance.queueClip(SOUND.VO_225, VO_QUEUE_ID.DEFAULT);
    }
}
