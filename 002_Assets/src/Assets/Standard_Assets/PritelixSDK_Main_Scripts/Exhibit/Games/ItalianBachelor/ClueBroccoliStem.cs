/*
 * Shows the broccoli stem clue with a hidden BroccoliCharacter placed 200 units up at the shared
 * _LETTER_SCALE. giveClue queues VO_214 on the default voice queue and runs performStem. hide
 * stops that queue before removing the character. dispose stops the character's tweens before the
 * base teardown.
 */
using UnityEngine;
using System.Collections.Generic;

public class BroccoliClueStem : Clue 
{
	private BroccoliCharacter _broccoliCharacter;
	
	public BroccoliClueStem(WorldGamesGuess world, WMTweener tweener, string id = "BroccoliClueStem", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_broccoliCharacter = this.addElement<BroccoliCharacter>(new BroccoliCharacter(_tweener, "BroccoliCharacter", 0f, 200f, 0f, 0f, 0f, 0f, _LETTER_SCALE, 0f, 0f, 0f));
		_broccoliCharacter.visible = false;
		
		render();
	}
	
	public override void dispose()
	{
		_tweener.stop(_broccoliCharacter);
		
		base.dispose();
		_broccoliCharacter = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		// When the answer is being given, the character is hidden at once; otherwise its X and Y
		// scale tween to 0 over 0.2.
		if(isGivingAnswer == true)
		{
			_broccoliCharacter.visible = false;
		}
		else
		{
			_tweener.tween(_broccoliCharacter, 0.2f, new Dictionary<string, float>{{"scaleX", 0f }, {"scaleY", 0f }});
		}
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		_broccoliCharacter.performStem();
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_214, VO_QUEUE_ID.DEFAULT);
	}
}
