/// <summary>
/// Holds eight food sprites clustered around one point, and shows whichever one the base-class
/// state names. The base state machine calls enterItem, leaveItem and _setCirclePos, and this class
/// maps each food state to its sprite in each of them. The constructor sets per-food scales before
/// creating the sprites, because each scale is both the sprite's starting size and its pop-in
/// target. It then opens a weighted random table under its own key, lists the eight states and
/// gives each a weight of 100 through the base class. Picks are therefore even until
/// setRandomHidingSpotState zeroes the states already used.
/// </summary>
public class HidingSpot8 : HidingSpotBase
{
    private SpriteElement _appleSprite;
    private SpriteElement _tomatoSprite;
    private SpriteElement _broccoliSprite;
    private SpriteElement _carrotSprite;
    private SpriteElement _cornSprite;
    private SpriteElement _eggSprite;
    private SpriteElement _pieSprite;
    private SpriteElement _pizzaSprite;

    public HidingSpot8(WMTweener tweener, 
        string id = "HidingSpot8",
        float x=0, float y=0, float z=0,
        float rotX=0, float rotY=0, float rotZ=0,
        float scale=1, float scaleX=0, float scaleY=0, float scaleZ=0)
        : base(tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        // Key of the weighted random table. It must be set before startWeight and the
        // weight-building calls at the end of the constructor.
        _RANDOM_WEIGHT = "hs8_weight";

        // Set before any sprite is created, since each sprite is built with its scale and
        // enterItem pops it back to that same value.
        _appleScale = 2f;
        _tomatoScale = 1.5f;
        _broccoliScale = 2f;
        _carrotScale = 2f;
        _cornScale = 2f;
        _eggScale = 1.5f;
        _pizzaScale = 1.8f;
        _pieScale = 1.5f;
        _circleScale = 2f;

        // The base constructor's setStateHidingSpot(NONE) returns early, so no override runs
        // before these sprites exist. Each sprite goes into _foodSprites so the base setEmpty can
        // hide it on NONE or NO_ITEMS.
        _appleSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_apple, "apple", -230, -750, -0.1f, 0, 0, 0, _appleScale));
        _appleSprite.visible = false;
        _foodSprites.Add(_appleSprite);

        _tomatoSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_tomato, "tomato", -239, -744, -0.1f, 0, 0, 0, _tomatoScale));
        _tomatoSprite.visible = false;
        _foodSprites.Add(_tomatoSprite);

        // Broccoli, carrot and corn are built with rotZ values of 71, 86 and 90. The other foods
        // use 0.
        _broccoliSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_broccoli, "broccoli", -208, -748, -0.1f, 0, 0, 71.0f, _broccoliScale));
        _broccoliSprite.visible = false;
        _foodSprites.Add(_broccoliSprite);

        _carrotSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_carrot, "carrot", -222, -741, -0.1f, 0, 0, 86f, _carrotScale));
        _carrotSprite.visible = false;
        _foodSprites.Add(_carrotSprite);

        _cornSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_corn, "corn", -232, -741, -0.1f, 0, 0, 90, _cornScale));
        _cornSprite.visible = false;
        _foodSprites.Add(_cornSprite);

        _eggSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_egg, "egg", -220, -728, -0.1f, 0, 0, 0, _eggScale));
        _eggSprite.visible = false;
        _foodSprites.Add(_eggSprite);

        _pizzaSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_pizza, "pizza", -217, -752, -0.1f, 0, 0, 0, _pizzaScale));
        _pizzaSprite.visible = false;
        _foodSprites.Add(_pizzaSprite);

        _pieSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_pie, "pie", -215, -757, -0.1f, 0, 0, 0, _pieScale));
        _pieSprite.visible = false;
        _foodSprites.Add(_pieSprite);

        // Puts the circle near the cluster at a slightly different z from the foods, with scale 2
        // matching _circleScale. _setCirclePos later moves only its x and y onto the marked food.
        _circleSprite.x = -234;
        _circleSprite.y = -741;
        _circleSprite.z = -0.12f;
        _circleSprite.scale = 2;

        // Order matters here: the table is opened first, and the states list is filled before
        // _buildBaseWeightedStateList walks it to add weight 100 per state.
        SoltaRa.instance.random.startWeight(_RANDOM_WEIGHT);
        _buildPossibleStatesList();
        _buildBaseWeightedStateList();
    }

    /// <summary>
    /// The base dispose stops tweens and clears _foodSprites; this override only drops the typed
    /// references.
    /// </summary>
    public override void dispose()
    {
        base.dispose();

        _appleSprite = null;
        _tomatoSprite = null;
        _broccoliSprite = null;
        _carrotSprite = null;
        _cornSprite = null;
        _eggSprite = null;
        _pizzaSprite = null;
        _pieSprite = null;
    }

    /// <summary>
    /// The eight states match the eight sprites and the cases in enterItem, leaveItem and
    /// _setCirclePos. Adding a food means touching all four.
    /// </summary>
    protected override void _buildPossibleStatesList()
    {
        _possibleStates.Add(STATE_HIDING_SPOT.APPLE);
        _possibleStates.Add(STATE_HIDING_SPOT.BROCCOLI);
        _possibleStates.Add(STATE_HIDING_SPOT.CARROT);
        _possibleStates.Add(STATE_HIDING_SPOT.CORN);
        _possibleStates.Add(STATE_HIDING_SPOT.EGG);
        _possibleStates.Add(STATE_HIDING_SPOT.PIE);
        _possibleStates.Add(STATE_HIDING_SPOT.PIZZA);
        _possibleStates.Add(STATE_HIDING_SPOT.TOMATO);
    }
    
    /// <summary>
    /// Runs after the base has stored the new state. It pops the sprite in over 0.2 s to its own
    /// scale and makes it visible. Any non-food state matches no case and shows nothing.
    /// </summary>
    protected override void enterItem()
    {
        switch (_stateHidingSpot)
        {
            case STATE_HIDING_SPOT.APPLE:
                WMTweenUtils.easePopIn(_appleSprite, _tweener, 0.2f, _appleScale, 0.4f);
                _appleSprite.visible = true;
                break;
            case STATE_HIDING_SPOT.BROCCOLI:
                WMTweenUtils.easePopIn(_broccoliSprite, _tweener, 0.2f, _broccoliScale, 0.4f);
                _broccoliSprite.visible = true;
                break;
            case STATE_HIDING_SPOT.CARROT:
                WMTweenUtils.easePopIn(_carrotSprite, _tweener, 0.2f, _carrotScale, 0.4f);
                _carrotSprite.visible = true;
                break;
            case STATE_HIDING_SPOT.CORN:
                WMTweenUtils.easePopIn(_cornSprite, _tweener, 0.2f, _cornScale, 0.4f);
                _cornSprite.visible = true;
                break;
            case STATE_HIDING_SPOT.EGG:
                WMTweenUtils.easePopIn(_eggSprite, _tweener, 0.2f, _eggScale, 0.4f);
                _eggSprite.visible = true;
                break;
            case STATE_HIDING_SPOT.PIZZA:
                WMTweenUtils.easePopIn(_pizzaSprite, _tweener, 0.2f, _pizzaScale, 0.4f);
                _pizzaSprite.visible = true;
                break;
            case STATE_HIDING_SPOT.PIE:
                WMTweenUtils.easePopIn(_pieSprite, _tweener, 0.2f, _pieScale, 0.4f);
                _pieSprite.visible = true;
                break;
            case STATE_HIDING_SPOT.TOMATO:
                WMTweenUtils.easePopIn(_tomatoSprite, _tweener, 0.2f, _tomatoScale, 0.4f);
                _tomatoSprite.visible = true;
                break;
        }
    }

    /// <summary>
    /// Receives the previous state from the base and pops that sprite out over 0.2 s. It does not
    /// set visible to false.
    /// </summary>
    protected override void leaveItem(STATE_HIDING_SPOT pState)
    {
        switch (pState)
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
            case STATE_HIDING_SPOT.EGG:
                WMTweenUtils.easePopOut(_eggSprite, _tweener, 0.2f);
                break;
            case STATE_HIDING_SPOT.PIZZA:
                WMTweenUtils.easePopOut(_pizzaSprite, _tweener, 0.2f);
                break;
            case STATE_HIDING_SPOT.PIE:
                WMTweenUtils.easePopOut(_pieSprite, _tweener, 0.2f);
                break;
            case STATE_HIDING_SPOT.TOMATO:
                WMTweenUtils.easePopOut(_tomatoSprite, _tweener, 0.2f);
                break;
        }
    }

    /// <summary>
    /// Works out which food the circle should mark. For example, with the apple showing,
    /// performCircleItem stores APPLE in _circleItemState and sets CIRCLE_ITEM, which resolves here
    /// to APPLE and moves the circle to (-230, -750).
    /// </summary>
    protected override void _setCirclePos()
    {
        STATE_HIDING_SPOT state = _stateHidingSpot;
        if (state == STATE_HIDING_SPOT.NONE || state == STATE_HIDING_SPOT.CIRCLE)
        {
            state = _cachedState;
        }
        // Runs after the first check, so a cached CIRCLE_ITEM also resolves through
        // _circleItemState.
        if (state == STATE_HIDING_SPOT.CIRCLE_ITEM)
        {
            state = _circleItemState;
        }

        switch (state)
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
            // For any other state, it logs both states and leaves the circle where it was.
            default:
                UnityEngine.Debug.Log("[HidingSpot8] (_setCirclePos) Could not set position of circle to exisiting item.");
                UnityEngine.Debug.Log("[HidingSpot8] (_setCirclePos) State: " + _stateHidingSpot + " | Cached State: " + _cachedState);
                break;
        }
    }
}
