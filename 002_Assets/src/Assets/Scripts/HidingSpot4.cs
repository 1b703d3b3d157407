/*
 * Sets up a hiding spot with twelve possible items: the eight foods used by HidingSpot3, plus
 * pizza, pie, pot and pan. Each item is a hidden sprite registered in the inherited _foodSprites
 * list. The constructor assigns the inherited per-item scales, creates the sprites with their own
 * offsets and tilts, places the shared circle, calls startWeight with the key in _RANDOM_WEIGHT,
 * and fills the state lists in that order. enterItem pops in the sprite for the current
 * _stateHidingSpot, and leaveItem pops out the sprite for a passed state. _setCirclePos resolves
 * the current, cached or circle-item state to one item and moves the circle onto it.
 */
using UnityEngine;

public class HidingSpot4 : HidingSpotBase
{
	/// <summary>
	/// Each of these twelve fields is tied to one STATE_HIDING_SPOT value. Adding an item means
	/// adding a field, a sprite in the constructor, a possible state, and a case in each of the
	/// three switches.
	/// </summary>
	private SpriteElement _appleSprite;
	private SpriteElement _tomatoSprite;
	private SpriteElement _broccoliSprite;
	private SpriteElement _carrotSprite;
	private SpriteElement _cheeseSprite;
	private SpriteElement _cornSprite;
	private SpriteElement _eggSprite;
	private SpriteElement _burgerSprite;
	private SpriteElement _pizzaSprite;
	private SpriteElement _pieSprite;
	private SpriteElement _panSprite;
	private SpriteElement _potSprite;

	/// <summary>
	/// The scale fields, including _pizzaScale, _pieScale, _potScale and _panScale, come from the
	/// base and must be set before the sprites are created. Each sprite is built at its field's
	/// value, and enterItem pops back to that value.
	/// </summary>
	public HidingSpot4 (WMTweener tweener, string id = "HidingSpot4", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// The key differs from HidingSpot3's "hs3_weight" and is what startWeight receives below.
		this._RANDOM_WEIGHT = "hs4_weight";

		this._appleScale = 1.95f;
		this._tomatoScale = 2f;
		this._broccoliScale = 2f;
		this._carrotScale = 2f;
		this._cheeseScale = 1.96f;
		this._cornScale = 2f;
		this._eggScale = 1.7f;
		this._burgerScale = 2f;
		this._pizzaScale = 1.5f;
		this._pieScale = 1.5f;
		this._potScale = 1.5f;
		this._panScale = 1.3f;
		// _circleScale is set to 1.5 here, and the circle's own scale is separately set to 1.5
		// after the sprites are built.
		this._circleScale = 1.5f;

		// All items sit around x -430 to -470 and y -295 to -325 at z -0.1, and all start hidden.
		// The circle later uses z -0.12.
		this._appleSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_apple, "apple", -450, -319, -0.1f, 0, 0, 0, this._appleScale, 0, 0, 0));
		this._appleSprite.visible = false;
		this._foodSprites.Add(this._appleSprite);

		this._tomatoSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_tomato, "tomato", -468, -317, -0.1f, 0, 0, 0, this._tomatoScale, 0, 0, 0));
		this._tomatoSprite.visible = false;
		this._foodSprites.Add(this._tomatoSprite);

		// Broccoli and corn get a rotZ of 90 and the carrot 83.5. The rest of this spot's items
		// have none.
		this._broccoliSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_broccoli, "broccoli", -429, -309, -0.1f, 0, 0, 90, this._broccoliScale, 0, 0, 0));
		this._broccoliSprite.visible = false;
		this._foodSprites.Add(this._broccoliSprite);

		this._carrotSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_carrot, "carrot", -438, -308, -0.1f, 0, 0, 83.5f, this._carrotScale, 0, 0, 0));
		this._carrotSprite.visible = false;
		this._foodSprites.Add(this._carrotSprite);

		this._cheeseSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_cheese, "cheese", -432, -310, -0.1f, 0, 0, 0, this._cheeseScale, 0, 0, 0));
		this._cheeseSprite.visible = false;
		this._foodSprites.Add(this._cheeseSprite);

		this._cornSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_corn, "corn", -454, -310, -0.1f, 0, 0, 90, this._cornScale, 0, 0, 0));
		this._cornSprite.visible = false;
		this._foodSprites.Add(this._cornSprite);

		this._eggSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_egg, "egg", -449, -297, -0.1f, 0, 0, 0, this._eggScale, 0, 0, 0));
		this._eggSprite.visible = false;
		this._foodSprites.Add(this._eggSprite);

		this._burgerSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_hamburger, "burger", -447, -295, -0.1f, 0, 0, 0, this._burgerScale, 0, 0, 0));
		this._burgerSprite.visible = false;
		this._foodSprites.Add(this._burgerSprite);

		// The pizza, pie, pot and pan sprites are created after the original eight. They are
		// appended to _foodSprites in the order pizza, pie, pot, pan, even though the fields
		// declare pan before pot.
		this._pizzaSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_pizza, "pizza", -455, -297, -0.1f, 0, 0, 0, this._pizzaScale, 0, 0, 0));
		this._pizzaSprite.visible = false;
		this._foodSprites.Add(this._pizzaSprite);

		this._pieSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_pie, "pie", -449, -308, -0.1f, 0, 0, 0, this._pieScale, 0, 0, 0));
		this._pieSprite.visible = false;
		this._foodSprites.Add(this._pieSprite);

		this._potSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_pot, "pot", -438, -325, -0.1f, 0, 0, 0, this._potScale, 0, 0, 0));
		this._potSprite.visible = false;
		this._foodSprites.Add(this._potSprite);

		this._panSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_pan, "pan", -435, -302, -0.1f, 0, 0, 0, this._panScale, 0, 0, 0));
		this._panSprite.visible = false;
		this._foodSprites.Add(this._panSprite);
		

		// This default circle position almost matches the pan sprite at (-435, -302).
		// _setCirclePos overwrites only x and y, so this z and scale persist.
		this._circleSprite.x = -435;
		this._circleSprite.y = -301;
		this._circleSprite.z = -0.12f;
		this._circleSprite.scale = 1.5f;

		// Runs before _buildPossibleStatesList and _buildBaseWeightedStateList, keeping the same
		// constructor order used by HidingSpot3.
		SoltaRa.instance.random.startWeight(this._RANDOM_WEIGHT);

		this._buildPossibleStatesList();
		this._buildBaseWeightedStateList();
	}
    
	/// <summary>
	/// Base cleanup runs first, then all twelve sprite references are cleared. _foodSprites is not
	/// changed here.
	/// </summary>
	public override void dispose()
	{
		base.dispose();
		this._appleSprite = null;
		this._tomatoSprite = null;
		this._broccoliSprite = null;
		this._carrotSprite = null;
		this._cheeseSprite = null;
		this._cornSprite = null;
		this._eggSprite = null;
		this._burgerSprite = null;
		this._pizzaSprite = null;
		this._pieSprite = null;
		this._potSprite = null;
		this._panSprite = null;
	}

	/// <summary>
	/// Registers twelve states, one per sprite, in an order different from _foodSprites. Code that
	/// pairs the two lists by index would mismatch items. NONE, CIRCLE and CIRCLE_ITEM are not
	/// added.
	/// </summary>
	protected override void _buildPossibleStatesList()
	{
		this._possibleStates.Add(STATE_HIDING_SPOT.APPLE);
		this._possibleStates.Add(STATE_HIDING_SPOT.BROCCOLI);
		this._possibleStates.Add(STATE_HIDING_SPOT.CARROT);
		this._possibleStates.Add(STATE_HIDING_SPOT.CHEESE);
		this._possibleStates.Add(STATE_HIDING_SPOT.CORN);
		this._possibleStates.Add(STATE_HIDING_SPOT.EGG);
		this._possibleStates.Add(STATE_HIDING_SPOT.HAMBURGER);
		this._possibleStates.Add(STATE_HIDING_SPOT.PAN);
		this._possibleStates.Add(STATE_HIDING_SPOT.PIE);
		this._possibleStates.Add(STATE_HIDING_SPOT.PIZZA);
		this._possibleStates.Add(STATE_HIDING_SPOT.POT);
		this._possibleStates.Add(STATE_HIDING_SPOT.TOMATO);
	}

	/// <summary>
	/// Starts the pop-in tween for the sprite matching _stateHidingSpot toward its stored scale,
	/// then sets it visible. For example, POT pops the pot sprite toward 1.5. Any state without a
	/// case does nothing.
	/// </summary>
	protected override void enterItem()
	{
		switch (this._stateHidingSpot)
		{
			case STATE_HIDING_SPOT.APPLE:
				WMTweenUtils.easePopIn(_appleSprite, _tweener, 0.2f, this._appleScale, 0.4f, 0f);
				this._appleSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.BROCCOLI:
				WMTweenUtils.easePopIn(_broccoliSprite, _tweener, 0.2f, this._broccoliScale, 0.4f, 0f);
				this._broccoliSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.CARROT:
				WMTweenUtils.easePopIn(_carrotSprite, _tweener, 0.2f, this._carrotScale, 0.4f, 0f);
				this._carrotSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.CHEESE:
				WMTweenUtils.easePopIn(_cheeseSprite, _tweener, 0.2f, this._cheeseScale, 0.4f, 0f);
				this._cheeseSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.CORN:
				WMTweenUtils.easePopIn(_cornSprite, _tweener, 0.2f, this._cornScale, 0.4f, 0f);
				this._cornSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.EGG:
				WMTweenUtils.easePopIn(_eggSprite, _tweener, 0.2f, this._eggScale, 0.4f, 0f);
				this._eggSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.HAMBURGER:
				WMTweenUtils.easePopIn(_burgerSprite, _tweener, 0.2f, this._burgerScale, 0.4f, 0f);
				this._burgerSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopIn(_tomatoSprite, _tweener, 0.2f, this._tomatoScale, 0.4f, 0f);
				this._tomatoSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.PIZZA:
				WMTweenUtils.easePopIn(_pizzaSprite, _tweener, 0.2f, this._pizzaScale, 0.4f, 0f);
				this._pizzaSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.PIE:
				WMTweenUtils.easePopIn(_pieSprite, _tweener, 0.2f, this._pieScale, 0.4f, 0f);
				this._pieSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.POT:
				WMTweenUtils.easePopIn(_potSprite, _tweener, 0.2f, this._potScale, 0.4f, 0f);
				this._potSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.PAN:
				WMTweenUtils.easePopIn(_panSprite, _tweener, 0.2f, this._panScale, 0.4f, 0f);
				this._panSprite.visible = true;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Uses the pState argument instead of _stateHidingSpot, so the item being hidden need not be
	/// the current one. Only the pop-out tween starts, and visibility is left unchanged.
	/// </summary>
	protected override void leaveItem(STATE_HIDING_SPOT pState)
	{
		switch (pState)
		{
			case STATE_HIDING_SPOT.APPLE:
				WMTweenUtils.easePopOut(_appleSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.BROCCOLI:
				WMTweenUtils.easePopOut(_broccoliSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.CARROT:
				WMTweenUtils.easePopOut(_carrotSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.CHEESE:
				WMTweenUtils.easePopOut(_cheeseSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.CORN:
				WMTweenUtils.easePopOut(_cornSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.EGG:
				WMTweenUtils.easePopOut(_eggSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.HAMBURGER:
				WMTweenUtils.easePopOut(_burgerSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopOut(_tomatoSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.PIZZA:
				WMTweenUtils.easePopOut(_pizzaSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.PIE:
				WMTweenUtils.easePopOut(_pieSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.POT:
				WMTweenUtils.easePopOut(_potSprite, _tweener, 0.2f, 0f);
				break;
			case STATE_HIDING_SPOT.PAN:
				WMTweenUtils.easePopOut(_panSprite, _tweener, 0.2f, 0f);
				break;
			default:
				break;
		}
	}


	/// <summary>
	/// Chooses the item for the circle. NONE or CIRCLE is replaced by _cachedState, and then
	/// CIRCLE_ITEM is replaced by _circleItemState. Because the second check follows the first, a
	/// cached CIRCLE_ITEM also resolves.
	/// </summary>
	protected override void _setCirclePos()
	{
		STATE_HIDING_SPOT stateToCache = this._stateHidingSpot;
		if (stateToCache == STATE_HIDING_SPOT.NONE || stateToCache == STATE_HIDING_SPOT.CIRCLE)
		{
			//use the cached state
			stateToCache = this._cachedState;
		}
		if (stateToCache == STATE_HIDING_SPOT.CIRCLE_ITEM)
		{
			//use the circle item state
			stateToCache = this._circleItemState;
		}

		// For example, a resolved PAN puts the circle at (-435, -302), and a resolved PIZZA puts
		// it at (-455, -297). z and scale stay as the constructor set them.
		switch (stateToCache)
		{
			case STATE_HIDING_SPOT.APPLE:
				this._circleSprite.x = this._appleSprite.x;
				this._circleSprite.y = this._appleSprite.y;
				break;
			case STATE_HIDING_SPOT.BROCCOLI:
				this._circleSprite.x = this._broccoliSprite.x;
				this._circleSprite.y = this._broccoliSprite.y;
				break;
			case STATE_HIDING_SPOT.CARROT:
				this._circleSprite.x = this._carrotSprite.x;
				this._circleSprite.y = this._carrotSprite.y;
				break;
			case STATE_HIDING_SPOT.CHEESE:
				this._circleSprite.x = this._cheeseSprite.x;
				this._circleSprite.y = this._cheeseSprite.y;
				break;
			case STATE_HIDING_SPOT.CORN:
				this._circleSprite.x = this._cornSprite.x;
				this._circleSprite.y = this._cornSprite.y;
				break;
			case STATE_HIDING_SPOT.EGG:
				this._circleSprite.x = this._eggSprite.x;
				this._circleSprite.y = this._eggSprite.y;
				break;
			case STATE_HIDING_SPOT.PIZZA:
				this._circleSprite.x = this._pizzaSprite.x;
				this._circleSprite.y = this._pizzaSprite.y;
				break;
			case STATE_HIDING_SPOT.PIE:
				this._circleSprite.x = this._pieSprite.x;
				this._circleSprite.y = this._pieSprite.y;
				break;
			case STATE_HIDING_SPOT.TOMATO:
				this._circleSprite.x = this._tomatoSprite.x;
				this._circleSprite.y = this._tomatoSprite.y;
				break;
			case STATE_HIDING_SPOT.HAMBURGER:
				this._circleSprite.x = this._burgerSprite.x;
				this._circleSprite.y = this._burgerSprite.y;
				break;
			case STATE_HIDING_SPOT.POT:
				this._circleSprite.x = this._potSprite.x;
				this._circleSprite.y = this._potSprite.y;
				break;
			case STATE_HIDING_SPOT.PAN:
				this._circleSprite.x = this._panSprite.x;
				this._circleSprite.y = this._panSprite.y;
				break;
			// Hit when no item case matches after resolution, for example when both the current
			// and cached states are NONE. The circle stays where it was, and the logged values are
			// the unresolved current and cached states.
			default:
				Debug.Log("[HidingSpot4] (_setCirclePos) Could not set position of circle to exisiting item.");
				Debug.Log("[HidingSpot4] (_setCirclePos) State: "+this._stateHidingSpot + " | Cached State: " + this._cachedState);
				break;
		}
	}

}
