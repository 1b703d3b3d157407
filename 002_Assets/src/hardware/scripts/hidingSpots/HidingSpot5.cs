/// <summary>
/// Defines one hiding spot that can show any of twelve item sprites (eleven foods plus a pot and a
/// pan), using the state machinery of HidingSpotBase. The constructor sets each item's target
/// scale, creates every sprite hidden, adds it to the shared _foodSprites list, places the shared
/// circle sprite, and then registers the spot's states and weights. When the base class's current
/// state names an item, enterItem pops that sprite in at its own scale, and leaveItem pops out the
/// sprite of the state it is given. _setCirclePos moves the circle onto whichever item the current,
/// cached or circle-item state resolves to. The state list and all three switches must cover the
/// same twelve states.
/// </summary>
public class HidingSpot5 : HidingSpotBase
{
	
	/// <summary>
	/// One sprite per possible state. Each is created hidden in the constructor and also added to
	/// _foodSprites, so the pot and pan sit in that list with the foods.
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
	
	public HidingSpot5(
		WMTweener tweener, string id = "HidingSpot5",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Key passed to the shared random's startWeight at the end of the constructor; HidingSpot6
		// and HidingSpot7 use their own keys.
		_RANDOM_WEIGHT = "hs5_weight";
		
		// These scales are read twice: as the initial scale of each SpriteElement created below,
		// and as the target scale passed to easePopIn in enterItem. They must therefore be set
		// before the sprites are built.
		_appleScale = 2;
		_tomatoScale = 2;
		_broccoliScale = 2;
		_carrotScale = 2;
		_cheeseScale = 1.6f;
		_cornScale = 2;
		_eggScale = 1.5f;
		_burgerScale = 1.8f;
		_pizzaScale = 1.3f;
		_pieScale = 1.3f;
		_potScale = 1.5f;
		_panScale = 1.3f;
		
		// The same 1.3 is also written straight onto the circle sprite further down; change both
		// together.
		_circleScale = 1.3f;
		
		// Item positions cluster near x 0, y -353 with small per-item offsets so each picture sits
		// centred on the spot. Every item is at depth -0.1, and each stays invisible until
		// enterItem selects it.
		_appleSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_apple, "apple", 0, -353, -0.1f, 0, 0, 0, _appleScale));
		_appleSprite.visible = false;
		_foodSprites.Add(_appleSprite);
		
		_tomatoSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_tomato, "tomato", 1, -358, -0.1f, 0, 0, 0, _tomatoScale));
		_tomatoSprite.visible = false;
		_foodSprites.Add(_tomatoSprite);
		
		// Broccoli, carrot and corn are the only items given a nonzero value in the slot before
		// the scale (82, 85 and 90); every other item passes 0 there.
		_broccoliSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_broccoli, "broccoli", 0, -353, -0.1f, 0, 0, 82, _broccoliScale));
		_broccoliSprite.visible = false;
		_foodSprites.Add(_broccoliSprite);
		
		_carrotSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_carrot, "carrot", 22, -343, -0.1f, 0, 0, 85, _carrotScale));
		_carrotSprite.visible = false;
		_foodSprites.Add(_carrotSprite);
		
		_cheeseSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_cheese, "cheese", 0, -353, -0.1f, 0, 0, 0, _cheeseScale));
		_cheeseSprite.visible = false;
		_foodSprites.Add(_cheeseSprite);
		
		_cornSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_corn, "corn", 0, -349, -0.1f, 0, 0, 90, _cornScale));
		_cornSprite.visible = false;
		_foodSprites.Add(_cornSprite);
		
		_eggSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_egg, "egg", 0, -334, -0.1f, 0, 0, 0, _eggScale));
		_eggSprite.visible = false;
		_foodSprites.Add(_eggSprite);
		
		_burgerSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_hamburger, "burger", 0, -336, -0.1f, 0, 0, 0, _burgerScale));
		_burgerSprite.visible = false;
		_foodSprites.Add(_burgerSprite);
		
		_pizzaSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_pizza, "pizza", 2, -336, -0.1f, 0, 0, 0, _pizzaScale));
		_pizzaSprite.visible = false;
		_foodSprites.Add(_pizzaSprite);
		
		_pieSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_pie, "pie", -7, -338, -0.1f, 0, 0, 0, _pieScale));
		_pieSprite.visible = false;
		_foodSprites.Add(_pieSprite);
		
		_potSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_pot, "pot", 8, -367, -0.1f, 0, 0, 0, _potScale));
		_potSprite.visible = false;
		_foodSprites.Add(_potSprite);
		
		_panSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_pan, "pan", 25, -348, -0.1f, 0, 0, 0, _panScale));
		_panSprite.visible = false;
		_foodSprites.Add(_panSprite);
		
		// Initial circle placement at (2, -370) and depth -0.12, a different depth from the items'
		// -0.1. _setCirclePos later overwrites only x and y, so this z and scale persist.
		_circleSprite.x = 2;
		_circleSprite.y = -370;
		_circleSprite.z = -0.12f;
		_circleSprite.scale = 1.3f;
		
		// These run last, after every sprite exists, in this order: the weight key is started,
		// then the possible states are filled, then the base weighted state list is built.
		SoltaRa.instance.random.startWeight(_RANDOM_WEIGHT);
		_buildPossibleStatesList();
		_buildBaseWeightedStateList();
	}
	
	/// <summary>
	/// Base cleanup runs first while the sprite references are still set. After the fields are
	/// cleared, calling enterItem, leaveItem or _setCirclePos with an item state would throw a
	/// NullReferenceException.
	/// </summary>
	public override void dispose()
	{
		base.dispose();
		
		_appleSprite = null;
		_tomatoSprite = null;
		_broccoliSprite = null;
		_carrotSprite = null;
		_cheeseSprite = null;
		_cornSprite = null;
		_eggSprite = null;
		_burgerSprite = null;
		_pizzaSprite = null;
		_pieSprite = null;
		_potSprite = null;
		_panSprite = null;
	}
	
	/// <summary>
	/// Twelve states, one per sprite field. A state added here without matching cases below would
	/// show nothing on enter and make _setCirclePos fall to its logging default.
	/// </summary>
	protected override void _buildPossibleStatesList()
	{
		_possibleStates.Add(STATE_HIDING_SPOT.APPLE);
		_possibleStates.Add(STATE_HIDING_SPOT.BROCCOLI);
		_possibleStates.Add(STATE_HIDING_SPOT.CARROT);
		_possibleStates.Add(STATE_HIDING_SPOT.CHEESE);
		_possibleStates.Add(STATE_HIDING_SPOT.CORN);
		_possibleStates.Add(STATE_HIDING_SPOT.EGG);
		_possibleStates.Add(STATE_HIDING_SPOT.HAMBURGER);
		_possibleStates.Add(STATE_HIDING_SPOT.PAN);
		_possibleStates.Add(STATE_HIDING_SPOT.PIE);
		_possibleStates.Add(STATE_HIDING_SPOT.PIZZA);
		_possibleStates.Add(STATE_HIDING_SPOT.POT);
		_possibleStates.Add(STATE_HIDING_SPOT.TOMATO);
	}
	
	// ENTER / LEAVE ITEM
	
	protected override void enterItem()
	{
		// Switches on the base class's current state. An item state starts the pop-in tween toward
		// that item's own scale and then makes the sprite visible. A non-item state, such as NONE
		// or CIRCLE, falls through with no effect.
		switch(_stateHidingSpot)
		{
			case STATE_HIDING_SPOT.APPLE:
				WMTweenUtils.easePopIn(_appleSprite, _tweener, 0.2f, _appleScale, 0.4f, 0);
				_appleSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.BROCCOLI:
				WMTweenUtils.easePopIn(_broccoliSprite, _tweener, 0.2f, _broccoliScale, 0.4f, 0);
				_broccoliSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.CARROT:
				WMTweenUtils.easePopIn(_carrotSprite, _tweener, 0.2f, _carrotScale, 0.4f, 0);
				_carrotSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.CHEESE:
				WMTweenUtils.easePopIn(_cheeseSprite, _tweener, 0.2f, _cheeseScale, 0.4f, 0);
				_cheeseSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.CORN:
				WMTweenUtils.easePopIn(_cornSprite, _tweener, 0.2f, _cornScale, 0.4f, 0);
				_cornSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.EGG:
				WMTweenUtils.easePopIn(_eggSprite, _tweener, 0.2f, _eggScale, 0.4f, 0);
				_eggSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.HAMBURGER:
				WMTweenUtils.easePopIn(_burgerSprite, _tweener, 0.2f, _burgerScale, 0.4f, 0);
				_burgerSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopIn(_tomatoSprite, _tweener, 0.2f, _tomatoScale, 0.4f, 0);
				_tomatoSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.PIZZA:
				WMTweenUtils.easePopIn(_pizzaSprite, _tweener, 0.2f, _pizzaScale, 0.4f, 0);
				_pizzaSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.PIE:
				WMTweenUtils.easePopIn(_pieSprite, _tweener, 0.2f, _pieScale, 0.4f, 0);
				_pieSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.POT:
				WMTweenUtils.easePopIn(_potSprite, _tweener, 0.2f, _potScale, 0.4f, 0);
				_potSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.PAN:
				WMTweenUtils.easePopIn(_panSprite, _tweener, 0.2f, _panScale, 0.4f, 0);
				_panSprite.visible = true;
				break;
		}
	}

	/// <summary>
	/// Uses the passed state rather than _stateHidingSpot, so the caller can name the item being
	/// left even after the current state has changed. Only the pop-out tween is started; visible is
	/// not changed here.
	/// </summary>
	protected override void leaveItem(STATE_HIDING_SPOT pState)
	{
		switch(pState)
		{
			case STATE_HIDING_SPOT.APPLE:
				WMTweenUtils.easePopOut(_appleSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.BROCCOLI:
				WMTweenUtils.easePopOut(_broccoliSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.CARROT:
				WMTweenUtils.easePopOut(_carrotSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.CHEESE:
				WMTweenUtils.easePopOut(_cheeseSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.CORN:
				WMTweenUtils.easePopOut(_cornSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.EGG:
				WMTweenUtils.easePopOut(_eggSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.HAMBURGER:
				WMTweenUtils.easePopOut(_burgerSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopOut(_tomatoSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.PIZZA:
				WMTweenUtils.easePopOut(_pizzaSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.PIE:
				WMTweenUtils.easePopOut(_pieSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.POT:
				WMTweenUtils.easePopOut(_potSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.PAN:
				WMTweenUtils.easePopOut(_panSprite, _tweener, 0.2f);
				break;
		}
	}
	
	/// <summary>
	/// Copies the x and y of the resolved item sprite onto the circle.
	/// </summary>
	protected override void _setCirclePos()
	{
		// Resolution is done in two steps. NONE or CIRCLE falls back to _cachedState, then
		// CIRCLE_ITEM in either place falls back to _circleItemState. For example, with state
		// CIRCLE, cached CIRCLE_ITEM and circle item PIE, the circle moves to (-7, -338).
		STATE_HIDING_SPOT state = _stateHidingSpot;
		if(state == STATE_HIDING_SPOT.NONE || state == STATE_HIDING_SPOT.CIRCLE)
			state = _cachedState;
		if(state == STATE_HIDING_SPOT.CIRCLE_ITEM)
			state = _circleItemState;
		
		switch(state)
		{
			case STATE_HIDING_SPOT.APPLE:
				_circleSprite.x = _appleSprite.x;
				_circleSprite.y = _appleSprite.y;
				break;
			case STATE_HIDING_SPOT.BROCCOLI:
				_circleSprite.x = _broccoliSprite.x;
				_circleSprite.y = _broccoliSprite.y;
				break;
			case STATE_HIDING_SPOT.CARROT:
				_circleSprite.x = _carrotSprite.x;
				_circleSprite.y = _carrotSprite.y;
				break;
			case STATE_HIDING_SPOT.CHEESE:
				_circleSprite.x = _cheeseSprite.x;
				_circleSprite.y = _cheeseSprite.y;
				break;
			case STATE_HIDING_SPOT.CORN:
				_circleSprite.x = _cornSprite.x;
				_circleSprite.y = _cornSprite.y;
				break;
			case STATE_HIDING_SPOT.EGG:
				_circleSprite.x = _eggSprite.x;
				_circleSprite.y = _eggSprite.y;
				break;
			case STATE_HIDING_SPOT.PIZZA:
				_circleSprite.x = _pizzaSprite.x;
				_circleSprite.y = _pizzaSprite.y;
				break;
			case STATE_HIDING_SPOT.PIE:
				_circleSprite.x = _pieSprite.x;
				_circleSprite.y = _pieSprite.y;
				break;
			case STATE_HIDING_SPOT.TOMATO:
				_circleSprite.x = _tomatoSprite.x;
				_circleSprite.y = _tomatoSprite.y;
				break;
			case STATE_HIDING_SPOT.HAMBURGER:
				_circleSprite.x = _burgerSprite.x;
				_circleSprite.y = _burgerSprite.y;
				break;
			case STATE_HIDING_SPOT.POT:
				_circleSprite.x = _potSprite.x;
				_circleSprite.y = _potSprite.y;
				break;
			case STATE_HIDING_SPOT.PAN:
				_circleSprite.x = _panSprite.x;
				_circleSprite.y = _panSprite.y;
				break;
			// Reached when no item resolves; nothing moves. The log prints the unresolved current
			// and cached states, not the resolved value.
			default:
				UnityEngine.Debug.Log("[HidingSpot5] (_setCirclePos) Could not set position of circle to exisiting item.");
				UnityEngine.Debug.Log("[HidingSpot5] (_setCirclePos) State: " + _stateHidingSpot + " | Cached State: " + _cachedState);
				break;
		}
	}
	
}
