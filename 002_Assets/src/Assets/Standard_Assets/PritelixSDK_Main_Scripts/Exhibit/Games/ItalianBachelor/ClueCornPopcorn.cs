/*
 * Shows a popcorn bowl as a corn clue. The constructor adds one hidden Popcorn element. giveClue
 * queues the voice clip and enters the element as a bowl at a fixed spot and scale. hide stops the
 * voice queue and scales the bowl out.
 */
using UnityEngine;

public class CornCluePopcorn : Clue 
{
	private const float _POPCORN_BOWL_X = 0f;
	private const float _POPCORN_BOWL_Y = 175f;
	/// <summary>
	/// The bowl sits 175 units up, centred horizontally, at half size.
	/// </summary>
	private const float _POPCORN_BOWL_SCALE = 0.5f;
	
	private Popcorn _popcornBowl;
	
	public CornCluePopcorn(WorldGamesGuess world, WMTweener tweener, string id = "CornCluePopcorn", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_popcornBowl = this.addElement<Popcorn>(new Popcorn(_tweener, "Popcorn", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_popcornBowl.visible = false;

		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		
		_popcornBowl = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		// The bowl exits by scaling out, so it shrinks away rather than moving off.
		_popcornBowl.leaveScaleOut();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		// Position and scale are passed together in one call, so the bowl appears directly at half
		// size.
		_popcornBowl.enterAsBowl(_POPCORN_BOWL_X, _POPCORN_BOWL_Y, _POPCORN_BOWL_SCALE);
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_220, VO_QUEUE_ID.DEFAULT);
	}
}
