/// <summary>
/// Defines a smaller hiding spot that can show one of five foods (apple, tomato, broccoli, carrot,
/// corn). It follows the same flow as the other spots on HidingSpotBase: the constructor builds
/// hidden sprites at fixed scales, registers them in _foodSprites, places the circle, and then sets
/// up the weight key, possible states and weighted list. enterItem and leaveItem pop the matching
/// sprite in or out, and _setCirclePos snaps the circle onto the resolved item.
/// </summary>
public class HidingSpot6 : HidingSpotBase
{
	
	/// <summary>
	/// One hidden sprite for each of the five states this spot allows, also added to _foodSprites.
	/// </summary>
	private SpriteElement _appleSprite;
	private SpriteElement _tomatoSprite;
	private SpriteElement _broccoliSprite;
	private SpriteElement _carrotSprite;
	private SpriteElement _cornSprite;
	
	public HidingSpot6(
		WMTweener tweener, string id = "HidingSpot6",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Weight key for this spot, handed to startWeight at the end of the constructor.
		_RANDOM_WEIGHT = "hs6_weight";
		
		// Initial sprite scales and the pop-in targets used by enterItem; they must be assigned
		// before the sprites below are created.
		_appleScale = 2;
		_tomatoScale = 2;
		_broccoliScale = 2;
		_carrotScale = 2;
		_cornScale = 2;
		
		_circleScale = 1.25f;
		
		// Items cluster near (-80, -300) at depth -0.11, each starting invisible.
		_appleSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_apple, "apple", -74, -309, -0.11f, 0, 0, 0, _appleScale));
		_appleSprite.visible = false;
		_foodSprites.Add(_appleSprite);
		
		_tomatoSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_tomato, "tomato", -71, -311, -0.11f, 0, 0, 0, _tomatoScale));
		_tomatoSprite.visible = false;
		_foodSprites.Add(_tomatoSprite);
		
		// Broccoli, carrot and corn use 70, 75 and 98 in the slot before the scale, while the
		// apple and tomato use 0.
		_broccoliSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_broccoli, "broccoli", -87, -302, -0.11f, 0, 0, 70, _broccoliScale));
		_broccoliSprite.visible = false;
		_foodSprites.Add(_broccoliSprite);
		
		_carrotSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_carrot, "carrot", -84, -297, -0.11f, 0, 0, 75, _carrotScale));
		_carrotSprite.visible = false;
		_foodSprites.Add(_carrotSprite);
		
		_cornSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_corn, "corn", -71, -297, -0.11f, 0, 0, 98, _cornScale));
		_cornSprite.visible = false;
		_foodSprites.Add(_cornSprite);
		
		// The circle starts at (-81, -300) and depth -0.12 with the same 1.25 as _circleScale;
		// _setCirclePos later changes only x and y.
		_circleSprite.x = -81;
		_circleSprite.y = -300;
		_circleSprite.z = -0.12f;
		_circleSprite.scale = 1.25f;
		
		// Runs last, after every sprite exists: the weight key is started, then the states are
		// listed, then the base weighted list is built.
		SoltaRa.instance.random.startWeight(_RANDOM_WEIGHT);
		_buildPossibleStatesList();
		_buildBaseWeightedStateList();
	}
	
	/// <summary>
	/// The base cleanup runs first; the cleared fields make any later item-state call to the switch
	/// methods throw a NullReferenceException.
	/// </summary>
	public override void dispose()
	{
		base.dispose();
		
		_appleSprite = null;
		_tomatoSprite = null;
		_broccoliSprite = null;
		_carrotSprite = null;
		_cornSprite = null;
	}
	
	/// <summary>
	/// Five states, each matched by a case in enterItem, leaveItem and _setCirclePos.
	/// </summary>
	protected override void _buildPossibleStatesList()
	{
		_possibleStates.Add(STATE_HIDING_SPOT.APPLE);
		_possibleStates.Add(STATE_HIDING_SPOT.BROCCOLI);
		_possibleStates.Add(STATE_HIDING_SPOT.CARROT);
		_possibleStates.Add(STATE_HIDING_SPOT.CORN);
		_possibleStates.Add(STATE_HIDING_SPOT.TOMATO);
	}
	
	// ENTER / LEAVE ITEM
	
	protected override void enterItem()
	{
		// An item state pops its sprite in toward that item's scale and shows it; any other state
		// does nothing.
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
			case STATE_HIDING_SPOT.CORN:
				WMTweenUtils.easePopIn(_cornSprite, _tweener, 0.2f, _cornScale, 0.4f, 0);
				_cornSprite.visible = true;
				break;
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopIn(_tomatoSprite, _tweener, 0.2f, _tomatoScale, 0.4f, 0);
				_tomatoSprite.visible = true;
				break;
		}
	}

	/// <summary>
	/// Acts on the state passed in, not the current state, and only starts the pop-out tween.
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
			case STATE_HIDING_SPOT.CORN:
				WMTweenUtils.easePopOut(_cornSprite, _tweener, 0.2f);
				break;
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopOut(_tomatoSprite, _tweener, 0.2f);
				break;
		}
	}
	
	protected override void _setCirclePos()
	{
		// NONE or CIRCLE falls back to _cachedState, then CIRCLE_ITEM falls back to
		// _circleItemState. For example, CIRCLE_ITEM with circle item CORN moves the circle to
		// (-71, -297).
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
			case STATE_HIDING_SPOT.CORN:
				_circleSprite.x = _cornSprite.x;
				_circleSprite.y = _cornSprite.y;
				break;
			case STATE_HIDING_SPOT.TOMATO:
				_circleSprite.x = _tomatoSprite.x;
				_circleSprite.y = _tomatoSprite.y;
				break;
			// Nothing resolved to an item, so the circle stays put; the raw current and cached
			// states are logged.
			default:
				UnityEngine.Debug.Log("[HidingSpot6] (_setCirclePos) Could not set position of circle to exisiting item.");
				UnityEngine.Debug.Log("[HidingSpot6] (_setCirclePos) State: " + _stateHidingSpot + " | Cached State: " + _cachedState);
				break;
		}
	}
	
}
