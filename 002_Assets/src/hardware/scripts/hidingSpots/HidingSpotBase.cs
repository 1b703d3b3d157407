using System.Collections.Generic;

/// Base Class unifying all HidingSpots by labeling them as such and providing methods to get information from its state.
public class HidingSpotBase : Element
{
    /// The possible states the HidingSpot can be in.
    public enum STATE_HIDING_SPOT
    {
        NONE,
        NO_ITEMS,
        APPLE,
        BROCCOLI,
        CARROT,
        CHEESE,
        CORN,
        EGG,
        PIE,
        PIZZA,
        TOMATO,
        HAMBURGER,
        PAN,
        POT,
        CIRCLE,
        CIRCLE_ITEM
    };

    /// <summary>
    /// Names this spot's table in the shared weighted random source. Derived classes set it before
    /// any random selection.
    /// </summary>
    protected string _RANDOM_WEIGHT;

    /// The state controlling what is show by the HidingSpot.
    protected STATE_HIDING_SPOT _stateHidingSpot;
    /// <summary>
    /// Item shown when the spot last switched to NONE from anything other than CIRCLE. CIRCLE
    /// places the circle on this item.
    /// </summary>
    protected STATE_HIDING_SPOT _cachedState;
    /// <summary>
    /// Item shown when CIRCLE_ITEM was entered. The circle timer returns the spot to this state on
    /// expiry.
    /// </summary>
    protected STATE_HIDING_SPOT _circleItemState;
    /// List of possible states this hiding spot can take.
    protected List<STATE_HIDING_SPOT> _possibleStates;

    protected WMTweener _tweener;
    /// <summary>
    /// Seconds left of the circle display. Zero or below means no circle is running.
    /// </summary>
    protected float _circleTimer;

    /// List holding every one of the food sprites owned by this hiding spot.
    protected List<SpriteElement> _foodSprites;
    /// Circle Sprite displayed when player taps on a food item.
    protected SpriteElement _circleSprite;

    /// General scaling value for all food items.
    protected float _appleScale;
    /// General scaling value for all food items.
    protected float _broccoliScale;
    /// General scaling value for all food items.
    protected float _carrotScale;
    /// General scaling value for all food items.
    protected float _cheeseScale;
    /// General scaling value for all food items.
    protected float _cornScale;
    /// General scaling value for all food items.
    protected float _eggScale;
    /// General scaling value for all food items.
    protected float _pieScale;
    /// General scaling value for all food items.
    protected float _pizzaScale;
    /// General scaling value for all food items.
    protected float _tomatoScale;
    /// General scaling value for all food items.
    protected float _burgerScale;
    /// General scaling value for all food items.
    protected float _panScale;
    /// General scaling value for all food items.
    protected float _potScale;
    /// General scaling value for the circle overlay.
    protected float _circleScale;

    public HidingSpotBase(WMTweener tweener,
        string id = "HidingSpot",
        float x = 0, float y = 0, float z = 0,
        float rotX = 0, float rotY = 0, float rotZ = 0,
        float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
        : base(ASSET.BasicSprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _tweener = tweener;
        _possibleStates = new List<STATE_HIDING_SPOT>();
        _foodSprites = new List<SpriteElement>();
        _circleTimer = 0f;

        // The circle is not in _foodSprites, so setEmpty never hides it.
        _circleSprite = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.hardware_circle, "Element"));
        _circleSprite.visible = false;

        _stateHidingSpot = STATE_HIDING_SPOT.NONE;
        _cachedState = STATE_HIDING_SPOT.NONE;
        _circleItemState = STATE_HIDING_SPOT.NONE;
        // _stateHidingSpot is already NONE, so this returns at once and no override runs before
        // the derived constructor has created its sprites.
        setStateHidingSpot(STATE_HIDING_SPOT.NONE);
    }

    public STATE_HIDING_SPOT stateHidingSpot
    {
        get { return _stateHidingSpot; }
    }

    public STATE_HIDING_SPOT cachedState
    {
        set { _cachedState = value; }
        get { return _cachedState; }
    }

    public STATE_HIDING_SPOT circleItemState
    {
        set { _circleItemState = value; }
        get { return _circleItemState; }
    }

    public override void dispose()
    {
        _tweener.stop(this);
        base.dispose();

        _possibleStates.Clear();
        _possibleStates = null;
        _foodSprites.Clear();
        _foodSprites = null;
        _circleSprite = null;
        _tweener = null;
    }

    /// Takes the given state, sets it to the provided state, and configures the display to match the new state.
    public virtual void setStateHidingSpot(STATE_HIDING_SPOT pState)
    {
        // The previous state is kept for the caching below and for leaveItem.
        STATE_HIDING_SPOT state = _stateHidingSpot;
        if (state == pState)
        {
            return;
        }

        if (pState == STATE_HIDING_SPOT.NONE && state != STATE_HIDING_SPOT.CIRCLE)
        {
            _cachedState = state;
        }
        else if (pState == STATE_HIDING_SPOT.CIRCLE_ITEM)
        {
            _circleItemState = state;
        }

        _stateHidingSpot = pState;
        switch (_stateHidingSpot)
        {
            case STATE_HIDING_SPOT.NONE:
                setEmpty();
                break;
            case STATE_HIDING_SPOT.NO_ITEMS:
                setEmpty();
                break;
            // Shows the circle for two seconds, then immediately switches to NONE, which hides
            // every food. Because the previous state is CIRCLE, _cachedState is not overwritten.
            case STATE_HIDING_SPOT.CIRCLE:
                _setCirclePos();
                ConstantsLocalization.playSound(SOUND.A_pop);
                _circleSprite.visible = true;
                WMTweenUtils.easePopIn(_circleSprite, _tweener, 0.2f, _circleScale, 0.4f);
                _circleTimer = 2.0f;
                setStateHidingSpot(STATE_HIDING_SPOT.NONE);
                break;
            // Unlike CIRCLE, the item stays visible under the circle.
            case STATE_HIDING_SPOT.CIRCLE_ITEM:
                ConstantsLocalization.playSound(SOUND.A_pop);
                _setCirclePos();
                _circleSprite.visible = true;
                WMTweenUtils.easePopIn(_circleSprite, _tweener, 0.2f, _circleScale, 0.4f);
                _circleTimer = 2.0f;
                break;
            default:
                // Any item state: the old item is tweened out before the new one pops in.
                leaveItem(state);
                enterItem();
                break;
        }
    }

    public override void update(float dt)
    {
        base.update(dt);
        if (_circleTimer > 0f)
        {
            _circleTimer -= dt;
            if (_circleTimer <= 0f)
            {
                WMTweenUtils.easePopOut(_circleSprite, _tweener, 0.2f);
                // After two seconds the circle pops out and the spot returns to _circleItemState.
                // For CIRCLE_ITEM that restores the circled item. If the stored state equals the
                // current one, nothing changes.
                setStateHidingSpot(_circleItemState);
            }
        }
    }

    /// <summary>
    /// Hides every food sprite instantly, with no tween.
    /// </summary>
    protected void setEmpty()
    {
        for (int i = _foodSprites.Count; i > 0; i--)
        {
            _foodSprites[i - 1].visible = false;
        }
    }

    /// OVERRIDE IN DERIVED CLASS
    protected virtual void _buildPossibleStatesList()
    {
        
    }

    /// Selects a random state from the possible states list.
    public STATE_HIDING_SPOT setRandomHidingSpotState()
    {
        setStateHidingSpot(SoltaRa.instance.random.getWeight<STATE_HIDING_SPOT>(_RANDOM_WEIGHT));
        return _stateHidingSpot;
    }

    /// Selects a random state from the possible states list, excluding given list of states.
    public STATE_HIDING_SPOT setRandomHidingSpotState(List<STATE_HIDING_SPOT> usedStates)
    {
        // Only used states this spot can show are given weight 0 in its table. All others are
        // ignored. An empty list behaves like the parameterless overload.
        for (int i = usedStates.Count; i > 0; i--)
        {
            if (_possibleStates.Contains(usedStates[i - 1]))
            {
                SoltaRa.instance.random.addWeight(usedStates[i - 1], 0, _RANDOM_WEIGHT);
            }
        }

        STATE_HIDING_SPOT state = SoltaRa.instance.random.getWeight<STATE_HIDING_SPOT>(_RANDOM_WEIGHT);
        setStateHidingSpot(state);
        return state;
    }

    public void _buildBaseWeightedStateList()
    {
        // Every possible state gets the same weight, 100. HidingSpot8's eight foods therefore each
        // start at 100.
        for (int i = _possibleStates.Count; i > 0; i--)
        {
            SoltaRa.instance.random.addWeight(_possibleStates[i - 1], 100, _RANDOM_WEIGHT);
        }
    }

    /// OVERRIDE IN DERIVED CLASS
    protected virtual void enterItem()
    {

    }

    /// OVERRIDE IN DERIVED CLASS
    protected virtual void leaveItem(STATE_HIDING_SPOT pState)
    {

    }

    /// Does a circle performance on the current item in the HidingSpot.
    public void performCircle()
    {
        setStateHidingSpot(STATE_HIDING_SPOT.CIRCLE);
    }

    public void performCircleItem()
    {
        setStateHidingSpot(STATE_HIDING_SPOT.CIRCLE_ITEM);
    }

    /// <summary>
    /// HAMBURGER maps to BURGER. CIRCLE, CIRCLE_ITEM and the empty states map to NONE.
    /// </summary>
    public TOY_ITEM getToyItem(STATE_HIDING_SPOT state)
    {
        switch (state)
        {
            case STATE_HIDING_SPOT.NONE:
                return TOY_ITEM.NONE;
            case STATE_HIDING_SPOT.NO_ITEMS:
                return TOY_ITEM.NONE;
            case STATE_HIDING_SPOT.APPLE:
                return TOY_ITEM.APPLE;
            case STATE_HIDING_SPOT.BROCCOLI:
                return TOY_ITEM.BROCCOLI;
            case STATE_HIDING_SPOT.CARROT:
                return TOY_ITEM.CARROT;
            case STATE_HIDING_SPOT.CHEESE:
                return TOY_ITEM.CHEESE;
            case STATE_HIDING_SPOT.CORN:
                return TOY_ITEM.CORN;
            case STATE_HIDING_SPOT.EGG:
                return TOY_ITEM.EGG;
            case STATE_HIDING_SPOT.PIE:
                return TOY_ITEM.PIE;
            case STATE_HIDING_SPOT.PIZZA:
                return TOY_ITEM.PIZZA;
            case STATE_HIDING_SPOT.TOMATO:
                return TOY_ITEM.TOMATO;
            case STATE_HIDING_SPOT.HAMBURGER:
                return TOY_ITEM.BURGER;
            case STATE_HIDING_SPOT.PAN:
                return TOY_ITEM.PAN;
            case STATE_HIDING_SPOT.POT:
                return TOY_ITEM.POT;
            case STATE_HIDING_SPOT.CIRCLE:
                return TOY_ITEM.NONE;
            default:
                return TOY_ITEM.NONE;
        }
    }

    /// OVERRIDE IN DERIVED CLASS
    protected virtual void _setCirclePos()
    {

    }
}
