/*
 * Plays a timed carrot reaction over a darkened screen, driven by one countdown timer that _update
 * decrements and _setScriptState reloads on each state change. The background fades to 0.75 alpha
 * while the carrot idles for 1 s, then a voice animation chosen from the cutting board's food
 * plays for 1 s. Four hearts then appear 0.5 s apart, after which a 1.5 s pause precedes the
 * background fade, the carrot leaving and completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptFreePlayCuttingBoardLove : Script
{
	enum _SCRIPT_STATE
	{
		CARROT_ENTER,
		CARROT_VO,
		HEARTS
	}

	private _SCRIPT_STATE		_state;
	
	private List<Heart>			_hearts;
	private SpriteElement		_background;

	private float				_timer;
	private int					_heartIndex;
	private bool				_flagReadyToLeave;

	public ScriptFreePlayCuttingBoardLove(WorldMode pWorld) : base(pWorld)
	{
		// Skips all setup when the base constructor has already marked the script complete.
		if (isComplete)
		{
			return;
		}

		_timer = 0.0f;
		_flagReadyToLeave = false;

		_background = _world.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.white_square, "Element", 0.0f, 0.0f, -2.09f, 0.0f, 0.0f, 0.0f, 1.0f, 498.0f, 280.0f, 0.0f));
		// Starts fully transparent so the CARROT_ENTER tween can fade it in to 0.75 alpha.
		_background.setColor(0.0f, 0.0f, 0.0f, 0.0f);

		_hearts = new List<Heart>();
		_hearts.Add(_world.addElement(new Heart(_world.getTweener(), "Heart", 133.0f, 176.0f, -4.01f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f)));
		_hearts.Add(_world.addElement(new Heart(_world.getTweener(), "Heart", -125.0f, -92.0f, -4.01f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f)));
		_hearts.Add(_world.addElement(new Heart(_world.getTweener(), "Heart", -196.0f, 142.0f, -4.01f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f)));
		_hearts.Add(_world.addElement(new Heart(_world.getTweener(), "Heart", 161.0f, 0.0f, -4.01f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f)));
		// The index counts down from the list size, so the hearts appear in reverse list order,
		// last heart first.
		_heartIndex = _hearts.Count;

		_background.render();
		
		// State is entered last, after the background and hearts exist, because CARROT_ENTER
		// tweens the background.
		_setScriptQueueEvents();
		_setScriptState(_SCRIPT_STATE.CARROT_ENTER);
	}

	public override void dispose()
	{
		_hearts.Clear();
		_background.doDelete = true;
		
		base.dispose();
		
		_hearts = null;
		_background = null;
	}
	
	protected override void _update(float dt)
	{
		base._update(dt);

		switch (_state)
		{
			case _SCRIPT_STATE.CARROT_ENTER:
				// Each state ticks only while the timer is positive and moves on once it reaches
				// zero or below; the next state sets a new duration.
				if (_timer > 0.0f)
				{
					_timer -= dt;
					if (_timer <= 0.0f)
					{
						_setScriptState(_SCRIPT_STATE.CARROT_VO);
					}
				}
				break;

			case _SCRIPT_STATE.CARROT_VO:
				if (_timer > 0.0f)
				{
					_timer -= dt;
					if (_timer <= 0.0f)
					{
						_setScriptState(_SCRIPT_STATE.HEARTS);
					}
				}
				break;

			case _SCRIPT_STATE.HEARTS:
				if (_timer > 0.0f)
				{
					_timer -= dt;
					if (_timer <= 0.0f)
					{
						if (_heartIndex > 0)
						{
							// With four hearts the sound plays when the index is 2, which shows
							// hearts[1], the third heart to appear.
							if (_heartIndex == _hearts.Count-2)
							{
								ConstantsLocalization.playSound(SOUND.A_gliss_up);
							}

							_hearts[_heartIndex - 1].doIn();
							_heartIndex--;
							_timer = 0.5f;
						}
						else if (_flagReadyToLeave)
						{
							// Reached only after the extra 1.5 s wait that the final else branch
							// below arms once all hearts are shown.
							_world.getTweener().tween(_background, 0.2f, new Dictionary<string, float>() { { "alpha", 0.0f } }, true, EASE.LINEAR);
							ConstantsEvent.characterLeave(CHARACTER.CARROT);
							_setScriptComplete();
						}
						else
						{
							_timer = 1.5f;
							_flagReadyToLeave = true;
						}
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
			case _SCRIPT_STATE.CARROT_ENTER:
				_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>() { { "alpha", 0.75f } }, true, EASE.LINEAR);
				ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_idle, true);
				_timer = 1.0f;
				break;

			case _SCRIPT_STATE.CARROT_VO:
				ConstantsEvent.requestAnimation(CHARACTER.CARROT, _voAnim, false);
				_timer = 1.0f;
				break;

			case _SCRIPT_STATE.HEARTS:
				// A short 0.1 s delay before the first heart appears.
				_timer = 0.1f;
				break;
		}
	}

	private SPINE_ANIM _voAnim
	{
		get
		{
			// PIE and PIZZA get their own voice animations; every other food falls through to
			// SPINE_ANIM.NONE.
			switch (_world.cuttingBoard.currentState.stateFood)
			{
				case STATE_FOOD.PIE:		return SPINE_ANIM.CarrotGameplayCharacter_VO_184;
				case STATE_FOOD.PIZZA:	return SPINE_ANIM.CarrotGameplayCharacter_VO_185;
			}

			return SPINE_ANIM.NONE;
		}
	}
}
