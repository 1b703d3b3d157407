/*
 * Shows the carrot grow clue and mirrors the apple grow clue. A CarrotPlant is nested inside a
 * GrowSequence at construction. giveClue queues VO_222, plays the grow animation and runs
 * growCarrot, and hide stops the default voice queue and makes the sequence leave.
 */
using UnityEngine;

public class CarrotClueGrow : Clue 
{
	private CarrotPlant _carrotPlant;
	private GrowSequence _growSequence;
	
	public CarrotClueGrow(WorldGamesGuess world, WMTweener tweener, string id = "CarrotClueGrow", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_growSequence = this.addElement<GrowSequence>(new GrowSequence(_tweener, 0f, 30f, 0.02f));
		_carrotPlant = _growSequence.addElement<CarrotPlant>(new CarrotPlant(_tweener, "CarrotPlant", 0f, 170f, -0.02f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f));
		
		render();
	}
	
	public override void dispose()
	{
		// The plant's tweens are stopped before base.dispose, and both references are cleared only
		// after it.
		_tweener.stop(_carrotPlant);
		
		base.dispose();
		
		_carrotPlant = null;
		_growSequence = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_growSequence.leave();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		_growSequence.enter();
		_growSequence.performGrow();
		
		_carrotPlant.scaleX = _carrotPlant.scaleY = 0.4f;
		_carrotPlant.growCarrot();
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_222, VO_QUEUE_ID.DEFAULT);
	}
}
