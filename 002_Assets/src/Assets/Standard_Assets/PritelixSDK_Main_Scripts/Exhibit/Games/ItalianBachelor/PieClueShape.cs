/*
 * Shows a pie as a shape clue. The constructor adds one hidden PieFood. giveClue scales it up left
 * of centre and starts the triangle outline animation, and hide stops the voice queue and scales
 * the pie down. No voice clip is queued for this clue.
 */
using UnityEngine;

public class PieClueShape : Clue 
{
	private const string _LETTER_SKIN = "letter_P";
	private const float _PIE_FOOD_SHAPE_X = -75f;
	/// <summary>
	/// The pie is offset 75 units left and 50 up.
	/// </summary>
	private const float _PIE_FOOD_SHAPE_Y = 50f;
	
	private PieFood _pieFoodClue;
	
	public PieClueShape(WorldGamesGuess world, WMTweener tweener, string id = "PieClueShape", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_pieFoodClue = this.addElement<PieFood>(new PieFood(_tweener, "Pie", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		_pieFoodClue.visible = false;
		
		render();
	}
	
	public override void dispose() 
	{
		base.dispose();
		
		_pieFoodClue = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_pieFoodClue.leaveScaleDown();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		// Scale-up runs first so the pie is in place before the triangle outline is drawn over it.
		_pieFoodClue.enterScaleUp(_PIE_FOOD_SHAPE_X, _PIE_FOOD_SHAPE_Y, 0f, 1f);
		_pieFoodClue.performOutlineTriangle();
	}
	
	/// <summary>
	/// Left empty, so this clue plays no voice, and stopVO only clears whatever else is on the
	/// default queue.
	/// </summary>
	public override void giveClueVO() 
	{
	}
}
