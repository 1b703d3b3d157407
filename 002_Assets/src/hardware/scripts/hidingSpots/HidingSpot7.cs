/// <summary>
/// Defines the smallest hiding spot, which offers only an apple, a tomato or broccoli. It uses the
/// same HidingSpotBase flow as the other spots: hidden sprites are created at fixed scales and
/// collected in _foodSprites, then the circle is placed and the weight key, states and weighted
/// list are set up. The switch methods pop the selected sprite in or out and move the circle onto
/// it.
/// </summary>
public class HidingSpot7 : HidingSpotBase
{
	
	/// <summary>
	/// One hidden sprite for each of the three allowed states.
	/// </summary>
	private SpriteElement _appleSprite;
	private SpriteElement _tomatoSprite;
	private SpriteElement _broccoliSprite;
	
	public HidingSpot7(
		WMTweener tweener, string id = "HidingSpot7",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Key given to startWeight at the end of the constructor.
		_RANDOM_WEIGHT = "hs7_weight";
		
		// These scales are smaller than in the other spots (1.4 to 1.5 instead of mostly 2), and
		// they are read when the sprites are created.
		_appleScale = 1.4f;
		_tomatoScale = 1.5f;
		_broccoliScale = 1.4f;
		
		_circleScale = 1.4f;
		
		// Items sit near (-510, 60) at depth -0.11, none of them rotated, and all start invisible.
		_appleSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_apple, "apple", -515, 66, -0.11f, 0, 0, 0, _appleScale));
		_appleSprite.visible = false;
		_foodSprites.Add(_appleSprite);
		
		_tomatoSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_tomato, "tomato", -512, 66, -0.11f, 0, 0, 0, _tomatoScale));
		_tomatoSprite.visible = false;
		_foodSprites.Add(_tomatoSprite);
		
		_broccoliSprite = addElement(new SpriteElement(ASSET.NONE, SPRITE.hardware_broccoli, "broccoli", -508, 57, -0.11f, 0, 0, 0, _broccoliScale));
		_broccoliSprite.visible = false;
		_foodSprites.Add(_broccoliSprite);
		
		// The circle starts at (-510, 58) and depth -0.12; only x and y are changed later by
		// _setCirclePos.
		_circleSprite.x = -510;
		_circleSprite.y = 58;
		_circleSprite.z = -0.12f;
		_circleSprite.scale = 1.4f;
		
		// Runs last, in order: start the weight key, list the states, build the weighted list.
		SoltaRa.instance.random.startWeight(_RANDOM_WEIGHT);
		_buildPossibleStatesList();
		_buildBaseWeightedStateList();
	}
	
	/// <summary>
	/// The base cleanup runs before the fields are cleared; after this, any item-state call to the
	/// switch methods would throw.
	/// </summary>
	public override void dispose()
	{
		base.dispose();
		
		_appleSprite = null;
		_tomatoSprite = null;
		_broccoliSprite = null;
	}
	
	/// <summary>
	/// Three states, each matched by a case in enterItem, leaveItem and _setCirclePos.
	/// </summary>
	protected override void _buildPossibleStatesList()
	{
		_possibleStates.Add(STATE_HIDING_SPOT.APPLE);
		_possibleStates.Add(STATE_HIDING_SPOT.BROCCOLI);
		_possibleStates.Add(STATE_HIDING_SPOT.TOMATO);
	}
	
	// ENTER / LEAVE ITEM
	
	protected override void enterItem()
	{
		// An item state pops its sprite in to that item's scale and shows it; any other state is
		// ignored.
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
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopIn(_tomatoSprite, _tweener, 0.2f, _tomatoScale, 0.4f, 0);
				_tomatoSprite.visible = true;
				break;
		}
	}

	/// <summary>
	/// Tweens out the sprite of the passed state without changing visible.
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
			case STATE_HIDING_SPOT.TOMATO:
				WMTweenUtils.easePopOut(_tomatoSprite, _tweener, 0.2f);
				break;
		}
	}
	
	/// <summary>
	/// NONE or CIRCLE falls back to _cachedState, then CIRCLE_ITEM falls back to _circleItemState.
	/// For example, cached TOMATO moves the circle to (-512, 66).
	/// </summary>
	protected override void _setCirclePos()
	{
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
			case STATE_HIDING_SPOT.TOMATO:
				_circleSprite.x = _tomatoSprite.x;
				_circleSprite.y = _tomatoSprite.y;
				break;
			// With no resolvable item, the circle is left where it is and the unresolved states
			// are logged.
			default:
				UnityEngine.Debug.Log("[HidingSpot7] (_setCirclePos) Could not set position of circle to exisiting item.");
				UnityEngine.Debug.Log("[HidingSpot7] (_setCirclePos) State: " + _stateHidingSpot + " | Cached State: " + _cachedState);
				break;
		}
	}
	
}
