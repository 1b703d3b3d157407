/*
 * Shows a pizza shape as a clue with no voice-over. The constructor adds a hidden PizzaFood child.
 * giveClue scales it up at a fixed offset and starts its triangle outline. hide stops the default
 * VO queue and scales the pizza back down.
 */
using UnityEngine;

public class PizzaClueShape : Clue
{
    /** Constants **/
    private const float _PIZZA_FOOD_SHAPE_X                 = -75f;
    private const float _PIZZA_FOOD_SHAPE_Y                 = 50f;

    /** Variables **/
    private PizzaFood           _pizzaFoodClue;
    
    public PizzaClueShape(WorldGamesGuess world, WMTweener tweener, string id = "PizzaAndPieQuestion", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
        base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {   
        _pizzaFoodClue = addElement<PizzaFood>(new PizzaFood(_tweener, "Pizza"));
        _pizzaFoodClue.visible = false;
        
        render();
    }

    public override void dispose()
    {
        base.dispose();
		
        /** Assets **/
        _pizzaFoodClue = null;
    }

    public override void hide(bool isGivingAnswer)
    {
        stopVO();

        _pizzaFoodClue.leaveScaleDown();
    }
    public override void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }
    
    public override void giveClue()
    {
        giveClueVO();
        // The pizza is placed at (-75, 50), to the left of and above the clue's origin, before the
        // outline starts.
        _pizzaFoodClue.enterScaleUp(_PIZZA_FOOD_SHAPE_X, _PIZZA_FOOD_SHAPE_Y, 0f, 1f);
        _pizzaFoodClue.performOutlineTriangle();
    }
    /// <summary>
    /// No clip is queued here, so the stopVO call in hide only clears whatever else is on the
    /// default queue.
    /// </summary>
    public override void giveClueVO()
    {
    }
}
