/*
 * Shows the chicken clue for the egg. A hidden Chicken is placed at (-10, 255) when the clue is
 * built. giveClue queues VO_227 on the default voice queue, scales the chicken in to 0.25 and
 * makes it sit. hide stops that queue and chooses the chicken's exit by whether the answer is
 * being given.
 */
using UnityEngine;

public class EggClueChicken : Clue 
{
	private const float _CHICKEN_SCALE = 0.25f;
	private const float _CHICKEN_X = -10f;
	private const float _CHICKEN_Y = 255f;
	
	private Chicken _chicken;
	
	public EggClueChicken(WorldGamesGuess world, WMTweener tweener, string id = "EggClueChicken", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_chicken = this.addElement<Chicken>(new Chicken(_tweener, "Chicken", _CHICKEN_X, _CHICKEN_Y, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_chicken.visible = false;

		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		_chicken = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		// Giving the answer uses leaveVanish; any other hide uses leaveScaleOut.
		if(isGivingAnswer == true)
		{
			_chicken.leaveVanish();
		}
		else
		{
			_chicken.leaveScaleOut();
		}
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		_chicken.enterScaleIn(_CHICKEN_SCALE);
		_chicken.performSit();
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_227, VO_QUEUE_ID.DEFAULT);
	}
}
