/*
 * Plays a full-screen transition that covers the view and later uncovers it, using one of three
 * randomly chosen looks: a grid of falling ingredient sprites or one of two Spine animations.
 * _buildScreen picks the look and creates its elements, _openScreen plays the cover-in, and
 * onSlideInComplete marks the screen open and dispatches TRANSITION_OPEN. _closeScreen only
 * requests the close. update starts _runCloseScreen once the screen is open and the hold time has
 * run out, and onSlideOutComplete dispatches TRANSITION_CLOSED.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenTransition : ScreenBase
{
	// constants ..................................
	// constants : vegetables
	private const float _HOLD_OPEN_TIME = 0.5f;
	/// <summary>
	/// Grid layout: 33 items at 8 per row make four full rows plus a fifth row holding only item
	/// 32.
	/// </summary>
	private const int _NUM_VEGETABLES = 33;
	private const int _NUM_W = 8;
	private const float _PAD_W = 140f;
	private const float _PAD_H = 155f;
	private const string _SEED_SESSION = "vegrandom";
	private const float _TWEEN_FALL_TIME = 0.5f;
	private const float _TWEEN_DELAY_TIME = 0.004f;

	// privates ...................................
	// private : vegetables
	enum _TRANSITION_TYPE
	{
		VEGGIE,
		PLACE_SETTING,
		SANDWICH,
	}
	/// <summary>
	/// Chosen in _buildScreen; every later switch branches on it, so it must not change between
	/// build and close.
	/// </summary>
	private _TRANSITION_TYPE _type;
	private SpineAnimatedElement _transitionSpine;
	private Element[] _vegetables;
	private float[] _onScreenPos;
	private float[] _fallOffPos;
	/// <summary>
	/// Set by _closeScreen and consumed once in update, so the close runs a single time.
	/// </summary>
	private bool _doClose;
	private bool _screenOpen;
	private float _openTimer;
	
	// constructor ................................
	public ScreenTransition(SCREEN id, Transform parent)
		: base(id, parent)
	{
		_openTimer = _HOLD_OPEN_TIME;
		_screenOpen = false;
		_doClose = false;
	}

	public override void dispose()
	{
		base.dispose();

		_vegetables = null;
		_onScreenPos = null;
		_fallOffPos = null;
		_transitionSpine = null;
	}

	
	// private methods.............................
	protected override void _buildScreen()
	{
		// Select Random type
		int r = SoltaRa.instance.random.getRandomInt(0, 2);
		// Results 1 and 2 pick the Spine looks; 0 or any other value falls to VEGGIE.
		switch(r)
		{
			case 1:	_type = _TRANSITION_TYPE.SANDWICH;			break;
			case 2:	_type = _TRANSITION_TYPE.PLACE_SETTING;		break;
			default:
			case 0:	_type = _TRANSITION_TYPE.VEGGIE;			break;
		}

		// build
		switch(_type)
		{
			case _TRANSITION_TYPE.VEGGIE:
			{
				_vegetables = new Element[_NUM_VEGETABLES];
				_onScreenPos = new float[_NUM_VEGETABLES];
				_fallOffPos = new float[_NUM_VEGETABLES];
				SPRITE[] ingredientSprites = new SPRITE[] 
				{
					SPRITE.lt_k_broccoli,
					SPRITE.lt_k_carrot,
					SPRITE.lt_k_cheese,
					SPRITE.lt_k_corn,
					SPRITE.lt_k_tomato,
					SPRITE.lt_k_apple,
					SPRITE.lt_k_eggplant,
				};

				// Restarts the named seed session before the loop, ahead of the sprite, rotation
				// and scale draws that use it.
				SoltaRa.instance.random.setSeed(_SEED_SESSION);
				for(int i = 0; i < _vegetables.Length; ++i)
				{
					SPRITE randomSprite = ingredientSprites[SoltaRa.instance.random.getRandomInt(0, ingredientSprites.Length - 1, _SEED_SESSION)];
					// Column is i mod 8 and row is i / 8. For i = 10 that is column 2, row 1: x =
					// -475 + 280 = -195 and y = 250 - 155 - 840 = -745.
					float yf = 250f - Mathf.FloorToInt(i / _NUM_W) * _PAD_H - 840f;
					Element item = _elementManager.addElement<SpriteElement>(
												new SpriteElement(ASSET.NONE,
												                  randomSprite,
															      "Element",
																  -475f + (i % _NUM_W) * _PAD_W,
																  yf,
																  i,
																  0f,
																  0f,
																  SoltaRa.instance.random.getRandomFloat(0f, 180f, _SEED_SESSION),
															      SoltaRa.instance.random.getRandomFloat(1.152f, 1.2f, _SEED_SESSION)));

					// store the item
					_vegetables[i] = item;

					// positions
					_onScreenPos[i] = item.pos.y + 840f;
					// Targets are offsets from the start y: for i = 10 the on-screen y is -745 +
					// 840 = 95 and the fall-off y is -745 + 1960 = 1215.
					_fallOffPos[i] = item.pos.y + 1960f;
				}
				break;
			}

			case _TRANSITION_TYPE.PLACE_SETTING:
			{
				// Spine animated element
				_transitionSpine = _elementManager.addElement<TransitionPlaceSetting>(new TransitionPlaceSetting(this, 0, 0));
				// Kept hidden until _openScreen starts its "in" animation.
				_transitionSpine.visible = false;
				break;
			}

			case _TRANSITION_TYPE.SANDWICH:
			{
				// Spine animated element
				_transitionSpine = _elementManager.addElement<TransitionSandwich>(new TransitionSandwich(this, 0, 0));
				_transitionSpine.visible = false;
				break;
			}
		}

		_elementManager.update(0.0f);
	}//..buildScreen

	protected override void _openScreen()
	{
		switch (_type)
		{
			case _TRANSITION_TYPE.VEGGIE:
			{
				WMTweenDef lastTween = null;
				WMTweenDef longestTweenDef = null;
				float highestTime = 0f;
				// Each item falls to its target, moves 20 below it, then returns, and each fall
				// waits 0.004 s more than the one before.
				for (int i = 0; i < _vegetables.Length; ++i)
				{
					float tweenTime = _TWEEN_FALL_TIME;
					float delayTime = _TWEEN_DELAY_TIME * i;

					_tween.tween(_vegetables[i],
								 tweenTime, new Dictionary<string, float>() { { "y", _onScreenPos[i] } },
								 true, EASE.EASE_IN, delayTime);
					_tween.tween(_vegetables[i],
								 0.15f, new Dictionary<string, float>() { { "y", _onScreenPos[i] - 20f } },
								 false, EASE.EASE_OUT, 0f);
					lastTween = _tween.tween(_vegetables[i],
											 0.15f, new Dictionary<string, float>() { { "y", _onScreenPos[i] } },
											 false, EASE.EASE_IN, 0f);

					// capture the longest tween
					if (tweenTime + delayTime > highestTime)
					{
						highestTime = tweenTime + delayTime;
						longestTweenDef = lastTween;
					}
				}


				longestTweenDef.onComplete(onSlideInComplete);
				longestTweenDef = null;
				lastTween = null;

				break;
			}

			case _TRANSITION_TYPE.PLACE_SETTING:
			{
				_transitionSpine.setAnimation(0, SPINE_ANIM.TransitionPlaceSetting_in, 1f, false);
				_transitionSpine.visible = true;

				break;
			}

			case _TRANSITION_TYPE.SANDWICH:
			{
				_transitionSpine.setAnimation(0, SPINE_ANIM.TransitionSandwich_in, 1f, false);
				_transitionSpine.visible = true;

				break;
			}
		}

	}//..openScreen

	public void onSlideInComplete()
	{
		SoltaRa.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.TRANSITION_OPEN));
		// This lets update start counting down the hold time.
		_screenOpen = true;

		_onOpenComplete();
	}

	protected override void _closeScreen()
	{
		_doClose = true;
	}
	
	private void _runCloseScreen()
	{
		switch (_type)
		{
			case _TRANSITION_TYPE.VEGGIE:
			{
				WMTweenDef lastTween = null;
				WMTweenDef longestTweenDef = null;
				float highestTime = 0f;
				for (int i = 0; i < _vegetables.Length; ++i)
				{
					// Fall times are scaled randomly to between 0.4 and 0.625 s. The longest total
					// may belong to any item: an early item at 0.625 s beats item 32 at 0.4 +
					// 0.128 = 0.528 s.
					float tweenTime = 0.5f * SoltaRa.instance.random.getRandomFloat(0.8f, 1.25f, _SEED_SESSION);
					float delayTime = _TWEEN_DELAY_TIME * i;

					lastTween = _tween.tween(_vegetables[i],
											 tweenTime, new Dictionary<string, float>() { { "y", _fallOffPos[i] } },
											 true, EASE.EASE, delayTime);

					// capture the longest tween
					if (tweenTime + delayTime > highestTime)
					{
						highestTime = tweenTime + delayTime;
						longestTweenDef = lastTween;
					}
				}


				// Only the item with the longest fall-plus-delay total reports completion, so it
				// fires after that item's fall ends.
				longestTweenDef.onComplete(onSlideOutComplete);
				longestTweenDef = null;
				lastTween = null;

				break;
			}

			case _TRANSITION_TYPE.PLACE_SETTING:
			{
				_transitionSpine.setAnimation(0, SPINE_ANIM.TransitionPlaceSetting_out, 1f, false);

				break;
			}

			case _TRANSITION_TYPE.SANDWICH:
			{
				_transitionSpine.setAnimation(0, SPINE_ANIM.TransitionSandwich_out, 1f, false);

				break;
			}
		}
	}//..runCloseScreen

	public void onSlideOutComplete()
	{
		SoltaRa.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.TRANSITION_CLOSED));
		_onCloseComplete();
	}//..onSlideOutComplete

	public override void update(float dt)
	{
		base.update(dt);

		if (_screenOpen)
		{
			_openTimer -= dt;

			// A close requested early waits until the open has completed and 0.5 s has passed. The
			// timer is never refilled, so after that a request closes on the next frame.
			if (_openTimer < 0f && _doClose)
			{
				_doClose = false;
				_runCloseScreen();
			}
		}
	}
}//..ScreenTransition
