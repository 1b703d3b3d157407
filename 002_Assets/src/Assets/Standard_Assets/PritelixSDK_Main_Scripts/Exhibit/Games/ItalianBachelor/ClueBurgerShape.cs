/*
 * Shows a burger as a shape clue. The constructor adds one hidden BurgerFood. giveClue scales it
 * up at a fixed spot and starts its circle animation, and hide stops the voice queue and scales
 * the burger down. No voice clip is queued for this clue.
 */
using UnityEngine;

public class BurgerClueShape : Clue 
{
	private const float _BURGER_CLUE_X = 0f;
	/// <summary>
	/// The burger is placed 50 units up and centred horizontally.
	/// </summary>
	private const float _BURGER_CLUE_Y = 50f;
	
	private BurgerFood _burgerFoodClue;
	
	public BurgerClueShape(WorldGamesGuess world, WMTweener tweener, string id = "BurgerClueShape", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_burgerFoodClue = this.addElement<BurgerFood>(new BurgerFood(_tweener, "Burger", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		_burgerFoodClue.visible = false;
		
		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		_burgerFoodClue = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_burgerFoodClue.leaveScaleDown();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		// Scale-up runs first so the burger is in place before the circle animation starts.
		_burgerFoodClue.enterScaleUp(_BURGER_CLUE_X, _BURGER_CLUE_Y, 0f, 1f);
		_burgerFoodClue.performCircleNoBurger();
	}
	
	/// <summary>
	/// Left empty, so giveClue queues no voice clip, and stopVO only clears whatever else is on the
	/// default queue.
	/// </summary>
	public override void giveClueVO() 
	{
	}
}
