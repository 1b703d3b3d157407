/*
 * Shows the carrot thinking about a stir-fry or a stew made from the cutting board's food, then
 * plays the matching line and leaves. The constructor seeds a weighted random pick and builds a
 * see-through backdrop plus a pan or pot thought bubble, then enters THOUGHT_BUBBLE. _update
 * counts that state's 2.5-second timer down into VO, where a separate 1-second timer closes the
 * bubble. Either the stew sound's completion callback or the end of a VO_082 carrot animation
 * calls onFinishVO, which finishes the script.
 */
using UnityEngine;

public class ScriptFreePlayRandomCuttingBoard3 : Script
{
	/// <summary>
	/// Key for the weighted list. startWeight, addWeight and getWeight all use it, so the pick
	/// draws only from the entries added in _buildRandomList.
	/// </summary>
	protected const string 		_RANDOM_WEIGHT = "script_type_weight";

	private enum _SCRIPT_STATE
	{
		THOUGHT_BUBBLE 	= 0,
		VO 				= 1
	}
	private _SCRIPT_STATE 	_state;

	private enum _THOUGHT_TYPE
	{
		_STIR_FRY 		= 0,
		_STEW			= 1
	}
	private _THOUGHT_TYPE 	_thoughtType;
	
	private STATE_FOOD 		_food;
	
	private ThoughtBubble 	_thoughtBubble;
	private SpriteElement 	_background;
	private bool 			_isStirFry;
	private float 			_timer;
	private float 			_bubbleOutTimer;

	public ScriptFreePlayRandomCuttingBoard3(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) return;

		SoltaRa.instance.random.startWeight (_RANDOM_WEIGHT);

		// Captured before _buildRandomList, which reads it to decide which thought types may be
		// added.
		_food = _world.cuttingBoard.currentState.stateFood;
		_buildRandomList ();
		_setThoughtType ();

		_background = _world.addElement<SpriteElement>( new SpriteElement(ASSET.NONE, SPRITE.white_square, "Element", 0,0, -2.09f, 0,0,0, 1, 498, 280, 0 ));
		// The backdrop starts fully transparent; the tween below fades it to 0.75 alpha over 0.4
		// seconds.
		_background.setColor (0, 0, 0, 0);

		if (_isStirFry)
			_thoughtBubble = _world.addElement<ThoughtBubble>( new ThoughtBubble(_world.getTweener(), ThoughtBubble.THOUGHT_BUBBLE_CONTENT_TYPE.PAN, _food, "ThoughtBubble", ConstantsApp.STAGE_WIDTH /2 - 300, 0, -10, 0,0,0, 0.2f, 0, 0, 0 ));
		else
			_thoughtBubble = _world.addElement<ThoughtBubble>( new ThoughtBubble(_world.getTweener(), ThoughtBubble.THOUGHT_BUBBLE_CONTENT_TYPE.POT, _food, "ThoughtBubble", ConstantsApp.STAGE_WIDTH /2 - 300, 0, -10, 0,0,0, 0.2f, 0, 0, 0 ));

		_thoughtBubble.visible = false;

		_timer = 0;
		_bubbleOutTimer = 0;
		_thoughtBubble.render ();
		_background.render ();

		_setScriptQueueEvents();
		_world.getTweener().tween( _background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { {"alpha", 0.75f } }, true, EASE.LINEAR );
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

	virtual protected void _buildRandomList()
	{
		// Stew is always added with weight 50. Stir-fry gets an equal 50 only for broccoli, corn
		// or carrot, so any other food can only produce stew.
		SoltaRa.instance.random.addWeight(_THOUGHT_TYPE._STEW, 50, _RANDOM_WEIGHT, false );
		
		if (_food == STATE_FOOD.BROCCOLI || _food == STATE_FOOD.CORN || _food == STATE_FOOD.CARROT)
		{
			SoltaRa.instance.random.addWeight(_THOUGHT_TYPE._STIR_FRY, 50, _RANDOM_WEIGHT, false );
		}
	}

	virtual protected void _setThoughtType()
	{
		_thoughtType = SoltaRa.instance.random.getWeight<_THOUGHT_TYPE> (_RANDOM_WEIGHT);
		switch (_thoughtType)
		{
		case _THOUGHT_TYPE._STEW:		_isStirFry = false;		break;
		case _THOUGHT_TYPE._STIR_FRY:	_isStirFry = true;		break;
		}
	}

	override protected void _update( float dt )
	{
		base._update( dt );
		
		switch (_state)
		{
		case _SCRIPT_STATE.THOUGHT_BUBBLE:
			
			// A timer at zero is idle, so this branch counts only while a countdown runs. At 60
			// updates a second, the 2.5 seconds set on entry last about 150 frames.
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
					_thoughtBubble.doOut();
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
			
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_thinking, true );
			
			_thoughtBubble.visible = true;
			_thoughtBubble.doIn();
			_timer = 2.5f;
			
			break;
			
		case _SCRIPT_STATE.VO:
			
			// Stir-fry ends through the VO_082 check in _handleAnimationComplete. Stew ends
			// through the sound's completion callback and also fades the backdrop out over 0.2
			// seconds.
			if (_isStirFry)
			{
				ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_VO_082b, false );
				_bubbleOutTimer = 1.0f;
			}
			else
			{
				_bubbleOutTimer = 1.0f;
				ConstantsLocalization.playSound( SOUND.VO_081, 1, 1, true, false ).onComplete( onFinishVO );
				_world.getTweener().tween( _background, 0.2f, new System.Collections.Generic.Dictionary<string, float> { {"alpha", 0 } }, true, EASE.LINEAR );
			}
			
			break;
		}
	}

	private void onFinishVO(params object[] pParams)
	{
		ConstantsEvent.characterLeave( CHARACTER.CARROT );
		_setScriptComplete();
	}

	override protected void _handleAnimationComplete( CHARACTER pCharacter, string pAnimation )
	{
		switch( pCharacter )
		{
		case CHARACTER.CARROT:
			
			switch (_state)
			{
			case _SCRIPT_STATE.VO:
				
				if (pAnimation.Contains("VO_082"))
				{
					onFinishVO();
				}
				
				break;
				
			}
			
			break;
		}
	}
}
