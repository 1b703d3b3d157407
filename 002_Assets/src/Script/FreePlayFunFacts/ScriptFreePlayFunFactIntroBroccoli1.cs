/*
 * Shows one broccoli fun fact without a state machine. The constructor adds a hidden broccoli
 * character, bounces a broccoli onto the hardware, fades the background in and calls doAction.
 * doAction queues a voice clip, starts the character's sequence and sets a 4.5 second timer. When
 * the timer runs out, hide stops the voice queue and shrinks the character, and the script
 * finishes only when that 0.2 second tween completes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroBroccoli1 : ScriptFreePlayFunFactIntroFoodBase 
{
	private BroccoliCharacter _broccoliCharacter;
	
	private WMTweener _tweener;
	
	private float _timer;

	public ScriptFreePlayFunFactIntroBroccoli1(WorldMode pWorld):base(pWorld) 
	{
		if(isComplete)
		{
			return;
		}

		_broccoliCharacter = _world.addElement<BroccoliCharacter>(new BroccoliCharacter(_world.getTweener(), "BroccoliCharacter", 0 , 150, -4.1f, 0, 0, 0, 0.65f, 0, 0, 0));
		 
		_tweener = _world.getTweener();

		_broccoliCharacter.visible = false;
		
		_timer = 0;	
		
		
		removeAllFoodsFling(_hardware);
		
		_hardware.requestBroccoli().enterBounceScale(0, 0, -0.1f, 1f);

		_broccoliCharacter.render();
		
		_setScriptQueueEvents ();

		_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>() {{"alpha", 0.75f}}, true, EASE.LINEAR);

		doAction();
	}

	protected override SCRIPT _cbResolutionScript{get{return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_BRANCH;}}
	protected override SCRIPT _stoveResolutionScript{get{return SCRIPT.NONE;}}

	public override void dispose ()
	{
		// Stops tweens on the character before it is released, including the scale tween whose
		// completion calls _onFinish.
		_tweener.stop(_broccoliCharacter);

		base.dispose ();
		_broccoliCharacter.doDelete = true;
		_broccoliCharacter = null;
		_tweener = null;
	}

	//-- Update --//
	protected override void _update(float dt)
	{
		if(_timer > 0)
		{
			_timer -= dt;
			if(_timer <= 0)
			{
				// hide runs once, because _timer is not reset here and stays at or below zero
				// afterwards.
				hide();
			}
		}
	}
	
	private void hide()
	{
		_stopVO();
		_tweener.tween(_broccoliCharacter, 0.2f, new Dictionary<string, float>() {{"scaleX", 0}, {"scaleY", 0}}, true, EASE.EASE_QUAD).onComplete(_onFinish);
	}
	
	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	public void doAction()
	{
		VOManager.instance.queueClip(SOUND.VO_098, VO_QUEUE_ID.DEFAULT);
		
		_broccoliCharacter.startGameGuessBSequence();

		_timer = 4.5f;
	}


}
