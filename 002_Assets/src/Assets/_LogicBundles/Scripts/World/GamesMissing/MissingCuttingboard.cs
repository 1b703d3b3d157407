/*
 * Holds a cutting board sprite with three food slots and a highlight circle.
 * performGenerateAllFoods fills the slots with three different random foods.
 * performGenerateMissingFoods rebuilds the slots from a given state list and hides the third food,
 * which circleMissingSpot can ring and enterMissingFood later bounces in. _foods and _stateFoods
 * are parallel three-entry arrays indexed by slot and written together by _addFood. update counts
 * down how long the circle stays shown, and performCacheStateReset marks the current foods for
 * deletion and clears their states.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissingCuttingboard : SpriteElement
{
    /** Enums **/
    private enum STATE_MISSING_CUTTINGBOARD
    {
        NONE                                                = 0,
        IDLE_NO_ITEMS                                       = 1,
        ALL_ITEMS                                           = 2,
        MISSING_ITEMS                                       = 3
    }

    /** Static **/
    private static readonly Vector3 _item1Pos                     = new Vector3(-200, -60, 0f);
    private static readonly Vector3 _item2Pos                     = new Vector3(0, 30, -0.1f);
    private static readonly Vector3 _item3Pos                     = new Vector3(200, -60, 0f);

    /** Variables **/
    private STATE_MISSING_CUTTINGBOARD      _stateMissingCB;
    protected WMTweener                     _tweener;
    private Food[]                          _foods;
    private STATE_FOOD[]                    _stateFoods;
    private SpriteElement                   _circle;
    /// <summary>
    /// Seconds until the circle fades out. circleMissingSpot sets it to 3, and update counts it
    /// down and calls _hideCircle when it runs out.
    /// </summary>
    private float                           _circleTimer;

    public MissingCuttingboard(WMTweener tweener, string id = "MissingCuttingboard", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
        base(ASSET.NONE, SPRITE.lt_k_board, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _circleTimer = 0f;
        _foods = new Food[3];
        _stateFoods = new STATE_FOOD[3];
        _tweener = tweener;

        // The circle is built at scale 2 and stays fully transparent until circleMissingSpot sets
        // its alpha to 1.
        _circle = new SpriteElement(ASSET.NONE, SPRITE.GAMES_GUESS_PLACECOLLIDER_CIRCLE, "circle", _item3Pos.x, _item3Pos.y, -1.1f, 0, 0, 0, 2, 0, 0, 0);
        addElement<SpriteElement>(_circle);
        _circle.alpha = 0f;

        _stateMissingCB = STATE_MISSING_CUTTINGBOARD.NONE;
        // Starting from NONE and going through _setStateMissingCB makes the board visible with no
        // foods yet.
        _setStateMissingCB(STATE_MISSING_CUTTINGBOARD.IDLE_NO_ITEMS);
    }
    public Food[] foods { get { return _foods; } }
    public STATE_FOOD[] stateFoods { get { return _stateFoods; } }

    public override void dispose()
    {
        _tweener.stop(this);

        // Foods are flagged for deletion before base.dispose, while the array still references
        // them. This expects all three slots to be filled.
        _foods[0].doDelete = true;
        _foods[1].doDelete = true;
        _foods[2].doDelete = true;
        base.dispose();

        for (int a = _foods.Length; a > 0; --a) { _foods[a - 1] = null; }
        _circle                 = null;
        _foods                  = null;
        _stateFoods             = null;
        _tweener                = null;
    }

    /***** State Methods *****/
    private void _setStateMissingCB(STATE_MISSING_CUTTINGBOARD state)
    {
        _stateMissingCB = state;
        switch (_stateMissingCB)
        {
            case STATE_MISSING_CUTTINGBOARD.IDLE_NO_ITEMS:
                visible = true;
                break;
            case STATE_MISSING_CUTTINGBOARD.ALL_ITEMS:
                _generateAllFoods();
                break;
            case STATE_MISSING_CUTTINGBOARD.MISSING_ITEMS:
                _generateMissingFoods();
                break;
        }
    }
    
    public override void update(float dt)
    {
        base.update(dt);

        if (_circleTimer > 0f)
        {
            _circleTimer -= dt;
            if (_circleTimer <= 0) { _hideCircle(); }
        }
    }

    /***** Perform Methods *****/
    public void performGenerateAllFoods()
    {
        _setStateMissingCB(STATE_MISSING_CUTTINGBOARD.ALL_ITEMS);
    }
    public void performGenerateMissingFoods(STATE_FOOD[] foods)
    {
        // The caller's array itself is stored, so the later writes _addFood makes to _stateFoods
        // land in that same array. It needs at least three entries.
        _stateFoods = foods;
        _setStateMissingCB(STATE_MISSING_CUTTINGBOARD.MISSING_ITEMS);
    }

    /***** Generate Methods *****/
    private void _generateAllFoods()
    {
        List<STATE_FOOD> list = new List<STATE_FOOD>();
        // Every STATE_FOOD value except NONE is a candidate, and each pick is removed before the
        // next draw, so the three foods always differ.
        list.AddRange((STATE_FOOD[])System.Enum.GetValues(typeof(STATE_FOOD)));
        list.Remove(STATE_FOOD.NONE);

        // For example, if this first draw is PIZZA, PIZZA leaves the list and slots 1 and 2 can
        // only get other foods.
        STATE_FOOD food = list[SoltaRa.instance.random.getRandomInt(0, list.Count - 1)];
        list.Remove(food);
        _addFood(food, 0);

        food = list[SoltaRa.instance.random.getRandomInt(0, list.Count - 1)];
        list.Remove(food);
        _addFood(food, 1);

        food = list[SoltaRa.instance.random.getRandomInt(0, list.Count - 1)];
        list.Remove(food);
        _addFood(food, 2);
    }
    /// <summary>
    /// Builds the Food subclass for the given state; NONE or any unlisted value falls back to an
    /// apple. The food is added as a child at scale 0.8, moved to the slot's position, and recorded
    /// with its state under that index. The requested state is what gets stored. An index outside 0
    /// to 2 still adds a visible child but records nothing.
    /// </summary>
    private void _addFood(STATE_FOOD food, int index)
    {
        Food newFood;
        switch (food)
        {
            case STATE_FOOD.APPLE:
                newFood = new AppleFood(_tweener, "Apple");
                break;
            case STATE_FOOD.BROCCOLI:
                newFood = new BroccoliFood(_tweener, "Broccoli");
                break;
            case STATE_FOOD.BURGER:
                newFood = new BurgerFood(_tweener, "Burger");
                break;
            case STATE_FOOD.CARROT:
                newFood = new CarrotFood(_tweener, "Carrot");
                break;
            case STATE_FOOD.CHEESE:
                newFood = new CheeseFood(_tweener, "Cheese");
                break;
            case STATE_FOOD.CORN:
                newFood = new CornFood(_tweener, "Corn");
                break;
            case STATE_FOOD.EGG:
                newFood = new EggFood(_tweener, "Egg");
                break;
            case STATE_FOOD.PIE:
                newFood = new PieFood(_tweener, "Pie");
                break;
            case STATE_FOOD.PIZZA:
                newFood = new PizzaFood(_tweener, "Pizza");
                break;
            case STATE_FOOD.TOMATO:
                newFood = new TomatoFood(_tweener, "Tomato");
                break;
            default:
                newFood = new AppleFood(_tweener, "Apple");
                break;
        }

        addElement<Food>(newFood);
        newFood.scale = 0.8f;

        switch (index)
        {
            case 0:
                newFood.x = _item1Pos.x;
                newFood.y = _item1Pos.y;
                newFood.z = _item1Pos.z;
                _stateFoods[0] = food;
                _foods[0] = newFood;
                break;
            case 1:
                newFood.x = _item2Pos.x;
                newFood.y = _item2Pos.y;
                newFood.z = _item2Pos.z;
                _stateFoods[1] = food;
                _foods[1] = newFood;
                break;
            case 2:
                newFood.x = _item3Pos.x;
                newFood.y = _item3Pos.y;
                newFood.z = _item3Pos.z;
                _stateFoods[2] = food;
                _foods[2] = newFood;
                break;
        }
        
        newFood.visible = true;
        newFood = null;
    }
    private void _generateMissingFoods()
    {
        if (_stateFoods != null)
        {
            _addFood(_stateFoods[0], 0);
            _addFood(_stateFoods[1], 1);
            _addFood(_stateFoods[2], 2);
        }
        // The third food stays at its slot with alpha 0. enterMissingFood restores alpha 1 and
        // bounces it in at the same coordinates.
        _foods[2].alpha = 0f;
    }

    /***** Circle Methods *****/
    public void circleMissingSpot()
    {
        if (_foods[2] != null)
        {
            // The circle is moved to suit the hidden food. Tomato, apple and egg drop it to y -90
            // under the third slot, pie and pizza put it at (220, -80), and any other food keeps
            // it at the slot position (200, -60).
            switch (_stateFoods[2])
            {
                case STATE_FOOD.TOMATO:
                case STATE_FOOD.APPLE:
                case STATE_FOOD.EGG:
                    _circle.x = _item3Pos.x;
                    _circle.y = -90;
                    break;
                case STATE_FOOD.PIE:
                case STATE_FOOD.PIZZA:
                    _circle.y = -80;
                    _circle.x = 220;
                    break;
                default:
                    _circle.y = _item3Pos.y;
                    _circle.x = _item3Pos.x;
                    break;
            }
        }
        else
        {
            _circle.y = _item3Pos.y;
            _circle.x = _item3Pos.x;
        }

        _circle.alpha = 1f;
        // The 3-second timer set next makes update fade the circle out through _hideCircle.
        // Calling this again while the circle is shown restarts that count.
        WMTweenUtils.easePopIn(_circle, _tweener, 0.5f, 2f, 0.4f, 0f);
        _circleTimer = 3f;
    }
    /// <summary>
    /// Fades the circle through WMTweenUtils. circleMissingSpot sets alpha back to 1 before the
    /// next pop-in.
    /// </summary>
    private void _hideCircle(params object[] pParameters)
    {
        WMTweenUtils.easePopOutAlpha(_circle, _tweener, 0.3f, 0f);
    }

    /***** General Methods *****/
    /// <summary>
    /// Enters the food to the MissingItems that was missing
    /// </summary>
    public void enterMissingFood()
    {
        _foods[2].alpha = 1f;
        // The food is scaled back to 0.8, the same scale _addFood gives every food.
        _foods[2].enterBounceScale(_foods[2].x, _foods[2].y, _foods[2].z, 0.8f, true);
    }

    /// <summary>
    /// Deletes the cached foods and resets the state array
    /// </summary>
    public void performCacheStateReset()
    {
        // Only deletion is flagged here; the references stay in _foods until _addFood overwrites
        // each slot.
        if (_foods != null) { _foods[0].doDelete = _foods[1].doDelete = _foods[2].doDelete = true; }
        if (_stateFoods != null) { _stateFoods[0] = _stateFoods[1] = _stateFoods[2] = STATE_FOOD.NONE; }
    }

    /// <summary>
    /// Maps each food state to the toy item of the same name; NONE and any unlisted value give
    /// TOY_ITEM.NONE.
    /// </summary>
    public TOY_ITEM getToyItem(STATE_FOOD food)
    {
        switch (food)
        {
            case STATE_FOOD.NONE:               return TOY_ITEM.NONE;
            case STATE_FOOD.APPLE:              return TOY_ITEM.APPLE;
            case STATE_FOOD.BROCCOLI:           return TOY_ITEM.BROCCOLI;
            case STATE_FOOD.CARROT:             return TOY_ITEM.CARROT;
            case STATE_FOOD.CHEESE:             return TOY_ITEM.CHEESE;
            case STATE_FOOD.CORN:               return TOY_ITEM.CORN;
            case STATE_FOOD.EGG:                return TOY_ITEM.EGG;
            case STATE_FOOD.PIE:                return TOY_ITEM.PIE;
            case STATE_FOOD.PIZZA:              return TOY_ITEM.PIZZA;
            case STATE_FOOD.TOMATO:             return TOY_ITEM.TOMATO;
            case STATE_FOOD.BURGER:             return TOY_ITEM.BURGER;
            default:                            return TOY_ITEM.NONE;
        }
    }
}
