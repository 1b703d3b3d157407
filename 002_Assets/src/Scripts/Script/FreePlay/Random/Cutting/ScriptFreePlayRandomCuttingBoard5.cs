/*
 * Stages a short party: the backdrop dims, the carrot dances, and four food characters enter, then
 * everyone leaves and the script ends. The constructor builds the backdrop, places the characters
 * at their OFF points with looping idle animations, and enters PARTY. Only _timer in _update moves
 * the script forward: PARTY lasts 2.5 seconds and END another 1.0 second, after which the script
 * completes.
 */
using UnityEngine;

public class ScriptFreePlayRandomCuttingBoard5 : Script
{
	private enum _SCRIPT_STATE
	{
		PARTY 				= 0,
		END					= 1
	}
	private _SCRIPT_STATE 	_state;
	
	private AppleCharacter 	_appleCharacter;
	private BroccoliCharacter 	_broccoliCharacter;
	private TomatoCharacter 	_tomatoCharacter;
	private CornCharacter 		_cornCharacter;

	private SpriteElement 	_background;
	/// <summary>
	/// One countdown shared by both states. Entering a state resets it, and a value of zero means
	/// no countdown is running.
	/// </summary>
	private float 			_timer;

	/// <summary>
	/// All positions are offsets from -STAGE_CENTER_X. The ON points lie 50 to 425 units to the
	/// right of it, and each OFF point sits 200 units to the left of it. Each OFF point keeps its
	/// ON point's y and z, so every pair differs only in x.
	/// </summary>
	public static readonly Vector3 _APPLE_ON 		= new Vector3 (-ConstantsApp.STAGE_CENTER_X + 425, 275, -5);
	public static readonly Vector3 _APPLE_OFF 		= new Vector3 (-ConstantsApp.STAGE_CENTER_X - 200, 275, -5);
	
	public static readonly Vector3 _TOMATO_ON 		= new Vector3 (-ConstantsApp.STAGE_CENTER_X + 180, 275, -5);
	public static readonly Vector3 _TOMATO_OFF 		= new Vector3 (-ConstantsApp.STAGE_CENTER_X - 200, 275, -5);
	
	public static readonly Vector3 _CORN_ON 		= new Vector3 (-ConstantsApp.STAGE_CENTER_X + 315, 245, -4);
	public static readonly Vector3 _CORN_OFF 		= new Vector3 (-ConstantsApp.STAGE_CENTER_X - 200, 245, -4);
	
	public static readonly Vector3 _BROCCOLI_ON 	= new Vector3 (-ConstantsApp.STAGE_CENTER_X + 50, 260, -4);
	public static readonly Vector3 _BROCCOLI_OFF 	= new Vector3 (-ConstantsApp.STAGE_CENTER_X - 200, 260, -4);

	public ScriptFreePlayRandomCuttingBoard5(WorldMode pWorld) : base(pWorld)
	{
		if (isComplete) return;

		_timer = 0;

		_background = _world.addElement<SpriteElement>( new SpriteElement(ASSET.NONE, SPRITE.white_square, "Element", 0,0, -2.09f, 0,0,0, 1, 498, 280, 0 ));
		_background.setColor (0, 0, 0, 0);

		// Each character is created at its OFF point, the same point later passed as the start to
		// enterAndHaveParty.
		_cornCharacter = _world.addElement<CornCharacter>( new CornCharacter(_world.getTweener(), "CornCharacter", _CORN_OFF.x, _CORN_OFF.y, _CORN_OFF.z, 0,0,0, 0.5f, 0,0,0) );
		_appleCharacter = _world.addElement<AppleCharacter>( new AppleCharacter(_world.getTweener(), "AppleCharacter", _APPLE_OFF.x, _APPLE_OFF.y, _APPLE_OFF.z, 0,0,0, 0.5f, 0,0,0) );
		_broccoliCharacter = _world.addElement<BroccoliCharacter>( new BroccoliCharacter(_world.getTweener(), "BroccoliCharacter", _BROCCOLI_OFF.x, _BROCCOLI_OFF.y, _BROCCOLI_OFF.z, 0,0,0, 0.5f, 0,0,0) );
		_tomatoCharacter = _world.addElement<TomatoCharacter>( new TomatoCharacter(_world.getTweener(), "TomatoCharacter", _TOMATO_OFF.x, _TOMATO_OFF.y, _TOMATO_OFF.z, 0,0,0, 0.5f, 0,0,0) );

		_cornCharacter.setAnimation (0, SPINE_ANIM.CornCharacter_idle, 1.0f, true, true);
		_appleCharacter.setAnimation (0, SPINE_ANIM.AppleCharacter_idle, 1.0f, true, true);
		_broccoliCharacter.setAnimation (0, SPINE_ANIM.BroccoliCharacter_idle, 1.0f, true, true);
		_tomatoCharacter.setAnimation (0, SPINE_ANIM.TomatoCharacter_idle, 1.0f, true, true);

		_background.render ();
		_setScriptQueueEvents();
		_setScriptState (_SCRIPT_STATE.PARTY);
	}

	public override void dispose()
	{
		// Every element is flagged for deletion before base.dispose runs. The references are
		// cleared only after that call.
		_appleCharacter.doDelete = true;
		_broccoliCharacter.doDelete = true;
		_tomatoCharacter.doDelete = true;
		_cornCharacter.doDelete = true;
		_background.doDelete = true;
		
		base.dispose ();
		
		_background = null;
		_appleCharacter = null;
		_broccoliCharacter = null;
		_tomatoCharacter = null;
		_cornCharacter = null;
	}

	override protected void _update( float dt )
	{
		base._update( dt );
		
		switch (_state)
		{
		case _SCRIPT_STATE.PARTY:
			
			if (_timer > 0)
			{
				_timer -= dt;
				// For example, entering PARTY sets the timer to 2.5. With a dt of 0.5, the fifth
				// update brings it to 0 and switches to END, which restarts the count at 1.0.
				if (_timer <= 0)
				{
					_setScriptState(_SCRIPT_STATE.END);
				}
			}
			
			break;
			
		case _SCRIPT_STATE.END:
			
			if (_timer > 0)
			{
				_timer -= dt;
				if (_timer <= 0)
				{
					// END does not wait for the leave calls or the fade to finish; completion
					// comes only from the 1-second timer.
					_setScriptComplete();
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
		case _SCRIPT_STATE.PARTY:
			
			_world.getTweener().tween( _background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { {"alpha", 0.75f } }, true, EASE.LINEAR );
			
			ConstantsEvent.requestAnimation( CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_dance, true );
			
			_appleCharacter.enterAndHaveParty( _APPLE_OFF, _APPLE_ON );
			_tomatoCharacter.enterAndHaveParty( _TOMATO_OFF, _TOMATO_ON );
			_cornCharacter.enterAndHaveParty( _CORN_OFF, _CORN_ON );
			_broccoliCharacter.enterAndHaveParty( _BROCCOLI_OFF, _BROCCOLI_ON );
			
			ConstantsLocalization.playSound(SOUND.A_partyhorn, 1, 1, true, false);
			_timer = 2.5f;
			
			break;
			
		case _SCRIPT_STATE.END:
			
			ConstantsEvent.characterLeave( CHARACTER.CARROT );
			_appleCharacter.leave( _APPLE_OFF );
			_broccoliCharacter.leave( _BROCCOLI_OFF );
			_tomatoCharacter.leave( _TOMATO_OFF );
			_cornCharacter.leave( _CORN_OFF );
			// Fades the backdrop from 0.75 back to 0 over 0.2 seconds, well inside END's 1-second
			// timer.
			_world.getTweener().tween( _background, 0.2f, new System.Collections.Generic.Dictionary<string, float> { {"alpha", 0 } }, true, EASE.LINEAR );
			
			_timer = 1.0f;
			
			break;
		}
	}

	/// <summary>
	/// Left empty, so animation completions have no effect and only the timers move this script
	/// forward.
	/// </summary>
	override protected void _handleAnimationComplete( CHARACTER pCharacter, string pAnimation )
	{
		
	}
}
