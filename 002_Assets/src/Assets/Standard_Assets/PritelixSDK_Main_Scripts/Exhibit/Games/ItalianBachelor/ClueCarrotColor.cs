/*
 * Shows the carrot colour clue, built the same way as the broccoli colour clue. A hidden Carrot
 * food element is scaled in by giveClue, which also queues VO_223 on the default voice queue and
 * starts the outline. hide stops that queue and scales the carrot down.
 */
using UnityEngine;

public class CarrotClueColor : Clue 
{
	private CarrotFood _carrotFood;
	
	public CarrotClueColor(WorldGamesGuess world, WMTweener tweener, string id = "CarrotClueColor", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_carrotFood = this.addElement<CarrotFood>(new CarrotFood(_tweener, "Carrot", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		_carrotFood.visible = false;
		
		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		_carrotFood = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_carrotFood.leaveScaleDown();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		// The second argument is 60 here, where the broccoli colour clue passes 100.
		_carrotFood.enterScaleUp(0.0f, 60f, 0f, 1f);
		_carrotFood.performOutlineStart();
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_223, VO_QUEUE_ID.DEFAULT);
	}
}
