/*
 * Shows a cow as the milk clue for cheese. The constructor adds a milk bucket and a cow, both
 * hidden. giveClue queues the voice clip, places the cow high on screen, enters it small and
 * starts its idle animation. hide stops the voice queue, makes the cow leave and scales the bucket
 * out.
 */
using UnityEngine;

public class CheeseClueMilk : Clue 
{
	/// <summary>
	/// The cow appears at a quarter of its size, 220 units up.
	/// </summary>
	private const float _COW_SCALE = 0.25f;
	private const float _COW_Y = 220f;
	private const float _MILK_BUCKET_SCALE = 0.25f;
	private const float _MILK_BUCKET_X = -250f;
	private const float _MILK_BUCKET_Y = 35f;
	
	private Cow _cow;
	private MilkBucket _milkBucket;
	
	public CheeseClueMilk(WorldGamesGuess world, WMTweener tweener, string id = "CheeseClueMilk", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_milkBucket = this.addElement<MilkBucket>(new MilkBucket(_tweener, "Milk Bucket", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_cow = this.addElement<Cow>(new Cow(_tweener, "Cow", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_milkBucket.visible = false;
		_cow.visible = false;
		
		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		_milkBucket = null;
		_cow = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_cow.leave();
		_milkBucket.leaveScaleOut();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		// y is written before enter, so the cow enters at height 220 rather than at the y of 0 it
		// was built with.
		_cow.pos.y = _COW_Y;
		_cow.enter(_COW_SCALE);
		// The idle animation starts right after enter, so the cow moves while it stays on screen.
		_cow.performIdle();
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_231, VO_QUEUE_ID.DEFAULT);
	}
}
