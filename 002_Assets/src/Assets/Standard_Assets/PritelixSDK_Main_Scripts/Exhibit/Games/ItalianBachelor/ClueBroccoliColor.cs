/*
 * Shows the broccoli colour clue. A Broccoli food element is added hidden when the clue is built.
 * giveClue queues VO_215 on the default voice queue, scales the broccoli in and starts its outline
 * effect. hide stops that queue and scales the broccoli back down.
 */
using UnityEngine;

public class BroccoliClueColor : Clue 
{
	private BroccoliFood _broccoliFood;
	
	public BroccoliClueColor(WorldGamesGuess world, WMTweener tweener, string id = "BroccoliClueColor", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_broccoliFood = this.addElement<BroccoliFood>(new BroccoliFood(_tweener, "Broccoli", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		// The broccoli stays hidden after construction, and nothing in this class shows it before
		// giveClue.
		_broccoliFood.visible = false;
		
		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		_broccoliFood = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_broccoliFood.leaveScaleDown();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		_broccoliFood.enterScaleUp(0.0f, 100f, 0f, 1f);
		_broccoliFood.performOutline();
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_215, VO_QUEUE_ID.DEFAULT);
	}
}
