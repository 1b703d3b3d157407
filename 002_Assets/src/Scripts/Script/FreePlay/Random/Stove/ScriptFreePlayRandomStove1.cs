/*
 * Shows the carrot thinking about the stove's food in an oven thought bubble, then plays a voice
 * line and clears the stove. The constructor captures the food, builds a transparent backdrop and
 * a hidden bubble, and enters THOUGHT_BUBBLE, which dims the backdrop and shows the bubble for 2.5
 * seconds. VO queues a clip for pie or pizza, with onFinishVO as its callback. One second into VO,
 * _update fades the backdrop and closes the bubble. onFinishVO sends the carrot away, calls
 * removeAllFoodsFling on the stove and completes the script.
 */
using UnityEngine;

public class ScriptFreePlayRandomStove1 : Script
{
	private enum _SCRIPT_STATE
	{
		THOUGHT_BUBBLE 	= 0,
		VO 				= 1
	}
	private _SCRIPT_STATE 	_state;
	
	private STATE_FOOD 		_food;
	
	private ThoughtBubble 	_thoughtBubble;
	private SpriteElement 	_background;
	private float 			_timer;
	private float 			_bubbleOutTimer;

	public ScriptFreePlayRandomStove1(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) return;

		// Read once here; both the bubble's contents and the VO choice use this captured value.
		_food = _world.stove.currentState.stateFood;

		_background = _world.addElement<SpriteElement>( new SpriteElement(ASSET.NONE, SPRITE.white_square, "Element", 0,0, -2.09f, 0,0,0, 1, 498, 280, 0 ));
		_background.setColor (0, 0, 0, 0);

		_thoughtBubble = _world.addElement<ThoughtBubble>( new ThoughtBubble(_world.getTweener(), ThoughtBubble.THOUGHT_BUBBLE_CONTENT_TYPE.OVEN, _food, "ThoughtBubble", ConstantsApp.STAGE_WIDTH /2 - 300, 0, -10, 0,0,0, 0.2f, 0, 0, 0 ));

		// The bubble stays hidden until THOUGHT_BUBBLE makes it visible and calls doIn.
		_thoughtBubble.visible = false;

		_timer = 0.0f;
		_bubbleOutTimer = 0;
		_thoughtBubble.render ();
		_background.render ();

		_setScriptQueueEvents();
		_setScriptState (_SCRIPT_STATE.THOUGHT_BUBBLE);
	}

	public override void dispose()
	{
		_thoughtBubble.doDelete = true;
		_background.doDelete = true;
		
		base.dispose ();
		
		_thoughtBubble = null;
		_background = null;
	}

	override protected void _update( float dt )
	{
		base._update( dt );
		
		switch (_state)
		{
		case _SCRIPT_STATE.THOUGHT_BUBBLE:
			
			if (_timer > 0)
			{
				_timer -= dt;
				if (_timer <= 0)
				{
					_setScriptState(_SCRIPT_STATE.VO);
					_timer = 2.0f;
				}
			}
			
			break;
			
		case _SCRIPT_STATE.VO:
			
			if (_bubbleOutTimer > 0)
			{
				_bubbleOutTimer -= dt;
				if (_bubbleOutTimer <= 0)
				{
					_world.getTweener().tween( _background, 0.2f, new System.Collections.Generic.Dictionary<string, float> { {"alpha", 0 } }, true, EASE.LINEAR );
					_thoughtBubble.doOut();
				}
			}
			
			break;
		}
	}

	private void _setScriptState(_SCRIPT_STATE pState)
	{
		_state = pState;
		switch (_state)
		{
		case _SCRIPT_STATE.THOUGHT_BUBBLE:
			
			_world.getTweener().tween( _background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { {"alpha", 0.75f } }, true, EASE.LINEAR );
			
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_thinking, true );
			
			_thoughtBubble.visible = true;
			_thoughtBubble.doIn();
			_timer = 2.5f;
			
			break;
			
		case _SCRIPT_STATE.VO:
			
			switch (_food)
			{
			case STATE_FOOD.PIE:	VOManager.instance.queueClip( SOUND.VO_084, VO_QUEUE_ID.CHARACTER_CARROT, 1.0f, onFinishVO ); 		break;
			case STATE_FOOD.PIZZA:	VOManager.instance.queueClip( SOUND.VO_085, VO_QUEUE_ID.CHARACTER_CARROT, 1.0f, onFinishVO ); 		break;
			}

			// This countdown starts for every food, so the bubble closes one second into VO
			// whether or not a clip was queued.
			_bubbleOutTimer = 1.0f;
			break;
		}
	}

	private void onFinishVO(params object[] pParams)
	{
		ConstantsEvent.characterLeave( CHARACTER.CARROT );
		removeAllFoodsFling (_world.stove);
		_setScriptComplete();
	}
}
