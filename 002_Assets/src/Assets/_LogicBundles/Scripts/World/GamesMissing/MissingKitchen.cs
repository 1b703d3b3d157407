/*
 * Drives a Spine-animated kitchen scene with eight hiding spots and a cutting-board glow.
 * performGenerateAllItems gives every spot a random state, passing each draw the states already
 * taken. performGenerateMissingItems copies states from another set of spots, then picks three
 * random spots, sets them to NONE and lists them in missingSpots for circleMissingSpots to mark.
 * performCacheStateReset and resetHidingSpotWeights prepare the spots for a new round, and
 * performCuttingBoardHighlight flashes the glow.
 */
using UnityEngine;
using System.Collections.Generic;

using Spine;
using AnimationState = Spine.AnimationState;

public class MissingKitchen : SpineAnimatedElement
{
    /** Enums **/
    private enum STATE_MISSING_KITCHEN
    {
        NONE                                                = 0,
        IDLE_NO_ITEMS                                       = 1,
        ALL_ITEMS                                           = 2,
        MISSING_ITEMS                                       = 3
    }

    /** Variables **/
    private STATE_MISSING_KITCHEN       _stateMissingKitchen;
    protected WMTweener                 _tweener;
    protected SpriteElement             _cuttingBoardGlow;
    private HidingSpotBase[]            _hidingSpots;
    private HidingSpotBase[]            _missingSpots;

    public MissingKitchen(WMTweener tweener, string id = "MissingKitchen", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : 
        base(ASSET.MissingKitchen, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _tweener = tweener;
        // The glow starts transparent and hidden; performCuttingBoardHighlight makes it visible
        // and tweens it.
        _cuttingBoardGlow = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_board_glow_small, "Element", -240, -270, -0.1f, 0, 0, 0, 1, 2, 1.85f));
        _cuttingBoardGlow.alpha = 0f;
        _cuttingBoardGlow.visible = false;
        _cuttingBoardGlow.render();

        // Index i holds HidingSpot(i+1). The copy and generate methods rely on this fixed order of
        // eight.
        _hidingSpots = new HidingSpotBase[8];
        _hidingSpots[0] = addElement<HidingSpot1>(new HidingSpot1(_tweener, "HidingSpot1"));
        _hidingSpots[1] = addElement<HidingSpot2>(new HidingSpot2(_tweener, "HidingSpot2"));
        _hidingSpots[2] = addElement<HidingSpot3>(new HidingSpot3(_tweener, "HidingSpot3"));
        _hidingSpots[3] = addElement<HidingSpot4>(new HidingSpot4(_tweener, "HidingSpot4"));
        _hidingSpots[4] = addElement<HidingSpot5>(new HidingSpot5(_tweener, "HidingSpot5"));
        _hidingSpots[5] = addElement<HidingSpot6>(new HidingSpot6(_tweener, "HidingSpot6", 0f, 0f, -0.11f));
        _hidingSpots[6] = addElement<HidingSpot7>(new HidingSpot7(_tweener, "HidingSpot7"));
        _hidingSpots[7] = addElement<HidingSpot8>(new HidingSpot8(_tweener, "HidingSpot8"));

        // This array has three entries and is filled only by _generateMissingHidingSpots, so
        // circleMissingSpots expects that method to have run.
        _missingSpots = new HidingSpotBase[3];
        
        _stateMissingKitchen = STATE_MISSING_KITCHEN.NONE;
        // Starting from NONE and going through the state setter makes the scene visible and resets
        // the Spine skeleton to its setup pose.
        _setStateMissingKitchen(STATE_MISSING_KITCHEN.IDLE_NO_ITEMS);
    }
    public HidingSpotBase[] missingSpots { get { return _missingSpots; } }
    public HidingSpotBase[] hidingSpots { get { return _hidingSpots; } }

    public override void dispose()
    {
        // Tweens on the kitchen itself are stopped before base.dispose, and the loops that follow
        // drop every spot reference.
        _tweener.stop(this);
        base.dispose();
        
        for (int a = _hidingSpots.Length; a > 0; --a) { _hidingSpots[a - 1] = null; }
        for (int a = _missingSpots.Length; a > 0; --a) { _missingSpots[a - 1] = null; }
        _cuttingBoardGlow       = null;
        _missingSpots           = null;
        _hidingSpots            = null;
        _tweener                = null;
    }

    /***** State Methods *****/
    private void _setStateMissingKitchen(STATE_MISSING_KITCHEN state)
    {
        _stateMissingKitchen = state;
        switch (_stateMissingKitchen)
        {
            case STATE_MISSING_KITCHEN.IDLE_NO_ITEMS:
                visible = true;
                setToSetupPose();
                break;
            case STATE_MISSING_KITCHEN.ALL_ITEMS:
                _generateAllHidingSpots();
                break;
            case STATE_MISSING_KITCHEN.MISSING_ITEMS:
                _generateMissingHidingSpots();
                break;
        }
    }

    /***** Perform Methods *****/
    public void performGenerateAllItems()
    {
        _setStateMissingKitchen(STATE_MISSING_KITCHEN.ALL_ITEMS);
    }
    public void performGenerateMissingItems(HidingSpotBase[] pHidingSpots)
    {
        // Copies by index, so pHidingSpots needs at least eight entries in the same order as
        // _hidingSpots. Only each spot's state is taken, not the spot objects.
        for (int a = 0; a < _hidingSpots.Length; a++)
        {
            _hidingSpots[a].setStateHidingSpot(pHidingSpots[a].stateHidingSpot);
        }

        _setStateMissingKitchen(STATE_MISSING_KITCHEN.MISSING_ITEMS);
    }

    /***** Generate Methods *****/
    private void _generateAllHidingSpots()
    {
        // Spots are drawn in the fixed order 6, 5, 1, 2, 7, 0, 3, 4. Each call after the first
        // receives the states chosen so far.
        List<HidingSpotBase.STATE_HIDING_SPOT> chosenHidingSpots = new List<HidingSpotBase.STATE_HIDING_SPOT>();

        chosenHidingSpots.Add(_hidingSpots[6].setRandomHidingSpotState());
        HidingSpotBase.STATE_HIDING_SPOT hidingSpotState = _hidingSpots[5].setRandomHidingSpotState(chosenHidingSpots);
        chosenHidingSpots.Add(hidingSpotState);
        hidingSpotState = _hidingSpots[1].setRandomHidingSpotState(chosenHidingSpots);
        chosenHidingSpots.Add(hidingSpotState);
        hidingSpotState = _hidingSpots[2].setRandomHidingSpotState(chosenHidingSpots);
        chosenHidingSpots.Add(hidingSpotState);
        hidingSpotState = _hidingSpots[7].setRandomHidingSpotState(chosenHidingSpots);
        chosenHidingSpots.Add(hidingSpotState);
        hidingSpotState = _hidingSpots[0].setRandomHidingSpotState(chosenHidingSpots);
        chosenHidingSpots.Add(hidingSpotState);
        hidingSpotState = _hidingSpots[3].setRandomHidingSpotState(chosenHidingSpots);
        chosenHidingSpots.Add(hidingSpotState);
        // The last spot's state is not collected, because the list is cleared right after.
        hidingSpotState = _hidingSpots[4].setRandomHidingSpotState(chosenHidingSpots);
        chosenHidingSpots.Clear();
        chosenHidingSpots = null;
    }
    private void _generateMissingHidingSpots()
    {
        List<int> chosenHidingSpots = new List<int>();

        chosenHidingSpots.Add(0);
        chosenHidingSpots.Add(1);
        chosenHidingSpots.Add(2);
        chosenHidingSpots.Add(3);
        chosenHidingSpots.Add(4);
        chosenHidingSpots.Add(5);
        chosenHidingSpots.Add(6);
        chosenHidingSpots.Add(7);

        int[] chosenIndices = new int[3];
        // The three indices are distinct, because each pick is removed from the candidate list
        // before the next draw.
        chosenIndices[0] = SoltaRa.instance.random.getRandomObject<int>(chosenHidingSpots.ToArray());
        chosenHidingSpots.Remove(chosenIndices[0]);
        chosenIndices[1] = SoltaRa.instance.random.getRandomObject<int>(chosenHidingSpots.ToArray());
        chosenHidingSpots.Remove(chosenIndices[1]);
        chosenIndices[2] = SoltaRa.instance.random.getRandomObject<int>(chosenHidingSpots.ToArray());

        int missingSpotIndex = 0;
        // Scanning from 7 down fills _missingSpots in descending index order. For example, picks
        // 5, 1 and 6 give _missingSpots = [spot 6, spot 5, spot 1], and those three spots are set
        // to NONE.
        for (int a = 7; a > -1; a--)
        {
            if (a == chosenIndices[0] || a == chosenIndices[1] || a == chosenIndices[2])
            {
                _missingSpots[missingSpotIndex] = _hidingSpots[a];
                _hidingSpots[a].setStateHidingSpot(HidingSpotBase.STATE_HIDING_SPOT.NONE);
                ++missingSpotIndex;
            }
        }

        chosenHidingSpots.Clear();
        chosenHidingSpots = null;
        chosenIndices = null;
    }

    /***** General Methods *****/
    public void circleMissingSpots()
    {
        for (int a = 0; a < _missingSpots.Length; a++)
        {
            // Only the three missing spots get the CIRCLE state; the other spots keep their
            // current states.
            _missingSpots[a].setStateHidingSpot(HidingSpotBase.STATE_HIDING_SPOT.CIRCLE);
        }
    }

    /// <summary>
    /// Resets spot weights so all items can have an
    /// equal chance of appearing
    /// </summary>
    public void resetHidingSpotWeights()
    {
        for (int a = _hidingSpots.Length; a > 0; --a)
        {
            _hidingSpots[a - 1]._buildBaseWeightedStateList();
        }
    }

    /// <summary>
    /// Resets the hidingSpot's cachedState so we can
    /// regenerate more hiding spots.
    /// </summary>
    public void performCacheStateReset()
    {
        for (int a = _hidingSpots.Length; a > 0; --a)
        {
            // Clears cachedState, circleItemState and the current state for all eight spots.
            // _missingSpots still holds the last three picks until missing items are generated
            // again.
            _hidingSpots[a - 1].cachedState = HidingSpotBase.STATE_HIDING_SPOT.NONE;
            _hidingSpots[a - 1].circleItemState = HidingSpotBase.STATE_HIDING_SPOT.NONE;
            _hidingSpots[a - 1].setStateHidingSpot(HidingSpotBase.STATE_HIDING_SPOT.NONE);
        }
    }

    /// <summary>
    /// Flashes the cuttingboard glow
    /// </summary>
    public void performCuttingBoardHighlight()
    {
        _cuttingBoardGlow.visible = true;
        // Two tweens run on the glow: alpha to 1 over 0.4 s and alpha to 0 over 0.3 s, each with a
        // different boolean flag. The second one's onComplete hides the glow again.
        _tweener.tween(_cuttingBoardGlow, 0.4f, new Dictionary<string, float>() { { WMTween.ALPHA, 1f } }, true, EASE.EASE_LINEAR);
        _tweener.tween(_cuttingBoardGlow, 0.3f, new Dictionary<string, float>() { { WMTween.ALPHA, 0f } }, false, EASE.EASE_LINEAR).onComplete(_setGlowVisibleFalse);
    }
    private void _setGlowVisibleFalse(params object[] pParams)
    {
        _cuttingBoardGlow.visible = false;
    }
}
