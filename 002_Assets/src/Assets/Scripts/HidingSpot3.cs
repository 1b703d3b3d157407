/*
 * Sets up one hiding spot that can show one of eight food sprites. Each sprite is created hidden
 * at its own position, scale and tilt, and is registered in the inherited _foodSprites list; a
 * shared circle sprite is placed over the item area. The constructor fills the inherited scale
 * fields, builds the sprites, calls startWeight with the key in _RANDOM_WEIGHT, and then fills the
 * state lists. enterItem pops in the sprite for the current _stateHidingSpot, and leaveItem pops
 * out the sprite for a state it is given. _setCirclePos moves the circle onto whichever item the
 * current, cached or circle-item state resolves to.
 */
using UnityEngine;

public class HidingSpot3 : HidingSpotBase
{
	/// <summary>
	/// Each of these eight fields maps to one STATE_HIDING_SPOT value in the switches below. The
	/// same objects are also held in _foodSprites.
	/// </summary>
	private SpriteElement _appleSprite;
	private SpriteElement _tomatoSprite;
	private SpriteElement _broccoliSprite;
	private SpriteElement _carrotSprite;
	private SpriteElement _cheeseSprite;
	private SpriteElement _cornSprite;
	private SpriteElement _eggSprite;
	private SpriteElement _burgerSprite;

	/// <summary>
	/// The scale fields are assigned before the sprites are built because each sprite takes its
	/// field's value as its starting scale. enterItem later pops the sprite back up to that same
	/// value, so changing a scale here changes both.
	/// </summary>
	public HidingSpot3 (WMTweener tweener, string id = "HidingSpot3", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// This key is handed to startWeight further down. HidingSpot4 uses a different key.
		this._RANDOM_WEIGHT = "hs3_weight";

		this._appleScale = 1.75f;
		this._tomatoScale = 1.75f;
		this._broccoliScale = 2f;
		this._carrotScale = 2f;
		this._cheeseScale = 1.5f;
		this._cornScale = 2f;
		this._eggScale = 1.5f;
		this._burgerScale = 1.7f;
		this._circleScale = 1.2f;

		// Every item starts invisible at z -0.1 and is added to _foodSprites. Within this class,
		// enterItem is what makes one visible.
		this._appleSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_apple, "apple", -180, 64, -0.1f, 0, 0, 0, this._appleScale, 0, 0, 0));
		this._appleSprite.visible = false;
		this._foodSprites.Add(this._appleSprite);

		this._tomatoSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_tomato, "tomato", -180, 61.5f, -0.1f, 0, 0, 0, this._tomatoScale, 0, 0, 0));
		this._tomatoSprite.visible = false;
		this._foodSprites.Add(this._tomatoSprite);

		this._broccoliSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_broccoli, "broccoli", -181, 47, -0.1f, 0, 0, 0, this._broccoliScale, 0, 0, 0));
		this._broccoliSprite.visible = false;
		this._foodSprites.Add(this._broccoliSprite);

		// The carrot gets a rotZ of 21, and the corn gets 15 further down. The other items in this
		// spot have no rotation.
		this._carrotSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_carrot, "carrot", -193, 33, -0.1f, 0, 0, 21, this._carrotScale, 0, 0, 0));
		this._carrotSprite.visible = false;
		this._foodSprites.Add(this._carrotSprite);

		this._cheeseSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_cheese, "cheese", -181, 69, -0.1f, 0, 0, 0, this._cheeseScale, 0, 0, 0));
		this._cheeseSprite.visible = false;
		this._foodSprites.Add(this._cheeseSprite);

		this._cornSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_corn, "corn", -187, 45, -0.1f, 0, 0, 15, this._cornScale, 0, 0, 0));
		this._cornSprite.visible = false;
		this._foodSprites.Add(this._cornSprite);

		this._eggSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_egg, "egg", -170, 81f, -0.1f, 0, 0, 0, this._eggScale, 0, 0, 0));
		this._eggSprite.visible = false;
		this._foodSprites.Add(this._eggSprite);

		this._burgerSprite = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_hamburger, "burger", -183, 84, -0.1f, 0, 0, 0, this._burgerScale, 0, 0, 0));
		this._burgerSprite.visible = false;
		this._foodSprites.Add(this._burgerSprite);

		// This is the starting circle placement. _setCirclePos later overwrites x and y, but never
		// z or scale, so the -0.12 and 1.2 set here persist.
		this._circleSprite.x = -180;
		this._circleSprite.y = 70;
		this._circleSprite.z = -0.12f;
		this._circleSprite.scale = 1.2f;

		// The weight is started for this spot's key before the state lists are built. The
		// constructor keeps the order: weight, possible states, then the base weighted list.
		SoltaRa.instance.random.startWeight(this._RANDOM_WEIGHT);

		this._buildPossibleStatesList();
		this._buildBaseWeightedStateList();
	}
	
	/// <summary>
	/// Lets the base tear down first, then drops this class's eight sprite references. _foodSprites
	/// itself is not touched here.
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
	}

	/// <summary>
	/// Adds the eight item states this spot can take, matching the eight sprites and the cases in
	/// the switches below. NONE, CIRCLE and CIRCLE_ITEM are never added.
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
		this._possibleStates.Add(STATE_HIDING_SPOT.TOMATO);
	}

	/// <summary>
	/// Reads _stateHidingSpot, starts a pop-in of that sprite toward its own scale, and only then
	/// sets it visible. A state with no sprite here, such as NONE, falls to the default case and
	/// nothing changes.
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
			default:
				break;
		}
	}

	/// <summary>
	/// Works from the passed state rather than _stateHidingSpot, so it can target an item other
	/// than the current one. Only the pop-out tween is started; visible is not reset here.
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
			default:
				break;
		}
	}


	/// <summary>
	/// Resolves the target in two steps: NONE or CIRCLE falls back to _cachedState, then
	/// CIRCLE_ITEM, whether current or cached, becomes _circleItemState. For example, state CIRCLE,
	/// cached CIRCLE_ITEM and circle item EGG put the circle at the egg's (-170, 81).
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

		// Copies only x and y from the chosen sprite.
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
			case STATE_HIDING_SPOT.HAMBURGER:
				this._circleSprite.x = this._burgerSprite.x;
				this._circleSprite.y = this._burgerSprite.y;
				break;
			case STATE_HIDING_SPOT.TOMATO:
				this._circleSprite.x = this._tomatoSprite.x;
				this._circleSprite.y = this._tomatoSprite.y;
				break;
			// Reached when the resolved state still has no sprite here, for example NONE when both
			// the current and cached states are NONE. The circle keeps its previous position, and
			// the logs show the raw current and cached states, not the resolved one.
			default:
				Debug.Log("[HidingSpot3] (_setCirclePos) Could not set position of circle to exisiting item.");
				Debug.Log("[HidingSpot3] (_setCirclePos) State: "+this._stateHidingSpot + " | Cached State: " + this._cachedState);
				break;
		}
	}

}
