/*
 * Builds a two-page reward screen: a sticker page with the saved stickers on a board, and a trophy
 * page with a tray of saved trophies that can be dragged sideways. _buildScreen creates both pages
 * side by side, marks every trophy old, saves, and opens on the sticker page. The next and
 * previous buttons switch pages through _setRewardState, which slides the containers with tweens.
 * On the trophy page, mouse drags move the tray and release hands it its velocity. When the tray
 * reports it has stopped, sparkles and a shared burst glow move to the centered trophy, and update
 * then spins and pulses the glow.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class ScreenRewardTrophies : ScreenBase
{
    private enum REWARD_STATE {
        STICKERS,
        TROPHIES
    };

    /// <summary>
    /// Trophy i sits at x = origin + spacing * i inside the tray, so with spacing 250 index 2 is at
    /// 500; _getCenteredTrophyIndex inverts this mapping.
    /// </summary>
    private const float _TROPHY_ORIGIN_X = 0;
    private const float _TROPHY_SPACING_X = 250;
    /// <summary>
    /// Only the last five trophies in save order can get sparkles, and only if they are flagged
    /// new.
    /// </summary>
    private const int _MAX_NEW_TROPHIES = 5;
   
	/// <summary>
	/// Selects which input handler runs and which container is on screen.
	/// </summary>
	private REWARD_STATE _rewardState;
    /// <summary>
    /// Reused point buffers for pointer viewport positions during drags.
    /// </summary>
    private WMPoint _workPoint1;
    private WMPoint _workPoint2;

    private Element _tray;

    private Element _trophyContainer;
    private Element _stickerContainer;
    private TrophyTray _trophyTray;
    private List<Trophy> _trophies;
    private List<Sticker> _stickers;
    
    private SpriteElement _burstGlow;
    private ButtonRewardNext _buttonNext;
    private ButtonRewardPrevious _buttonPrevious;
    /// <summary>
    /// -1 means no trophy has been centered yet; it is set to the last index when the trophy page
    /// finishes sliding in.
    /// </summary>
    private int _currentCenteredTrophyIndex;
    /// <summary>
    /// While true, update spins and pulses the glow; it is cleared before the glow's out-tween so
    /// update does not overwrite the tweened scale.
    /// </summary>
    private bool _isBurstIdling;
    /// <summary>
    /// Phase in radians for the glow pulse, kept within 0 to 2π by update.
    /// </summary>
    private float _sin;

    public ScreenRewardTrophies(SCREEN id, Transform parent) : base (id, parent)
    {
    }
 
    public override void dispose()
    {
        _trophies.Clear();

        base.dispose();
        
        _tray = null;
        _trophies = null;
        _workPoint1 = null;
        _workPoint2 = null;
        _trophyTray = null;
        _burstGlow = null;
        _trophyContainer = null;
        _stickerContainer = null;
        _stickers = null;
        _buttonNext = null;
        _buttonPrevious = null;
    }

    protected override void _buildScreen()
    {
        _workPoint1 = new WMPoint(0, 0, 0);
        _workPoint2 = new WMPoint(0, 0, 0);
        _currentCenteredTrophyIndex = -1;
        _isBurstIdling = false;
        _sin = 1;

        // Passed to the tray before any trophy element is added.
        int numTrophies = SaveData.savedGame.trophyData.Count;

        _tray = _elementManager.addElement<Element>(new Element(ASSET.NONE, "Tray", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
        _trophyContainer = _tray.addElement<Element>(new Element(ASSET.NONE, "TrophyContainer", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
        _stickerContainer = _tray.addElement<Element>(new Element(ASSET.NONE, "StickerContainer", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
        // The trophy page starts one stage width to the right, off screen, while the sticker page
        // sits at x 0.
        _trophyContainer.x = ConstantsApp.STAGE_CENTER_X * 2;

        // add next/previous buttons
        _buttonNext = _tray.addElement<ButtonRewardNext>(new ButtonRewardNext(_tween, 
                                                                              ConstantsApp.STAGE_CENTER_X - 100, 
                                                                              50, -3));
        _buttonPrevious = _tray.addElement<ButtonRewardPrevious>(new ButtonRewardPrevious(_tween, 
                                                                             -ConstantsApp.STAGE_CENTER_X + 100, 
                                                                             50, -3));
        _buttonNext.dispatcher.addEventListener(EVENT.CLICK, _onEventClickButtonNext);
        _buttonPrevious.dispatcher.addEventListener(EVENT.CLICK, _onEventClickButtonPrevious);
        // Both buttons start at zero scale so the pop-in tweens in _setRewardState reveal them.
        _buttonNext.scaleX = _buttonNext.scaleY = _buttonPrevious.scaleX = _buttonPrevious.scaleY = 0;

        // add sticker and sticker board
        _stickerContainer.addElement<StickerBoard>(new StickerBoard(0, 20));
        _stickers = new List<Sticker>();

        if (SaveData.savedGame.stickerData != null) {
            foreach (StickerData stickerData in SaveData.savedGame.stickerData) {
                _stickers.Add(_stickerContainer.addElement<Sticker>(new Sticker(_tween, stickerData)));
            }
        }

        // add trophy tray and sparkle glow to be shared by all trophies
        _trophyTray = _trophyContainer.addElement<TrophyTray>(new TrophyTray(numTrophies, 0, _TROPHY_SPACING_X));
        // A single glow is shared by all trophies; as a child of the tray it scrolls with them.
        _burstGlow = _trophyTray.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_effect_burst_glow, "Element", 0,-105, 1, 0, 0, 0, 0.6f, 0, 0));
        // Hidden until a trophy becomes centered.
        _burstGlow.alpha = 0;
        _burstGlow.render();

        // add trophies
        _trophies = new List<Trophy>();

        if (SaveData.savedGame.trophyData != null)
        {
            int trophyNumber = 0;
            int count = SaveData.savedGame.trophyData.Count;

            foreach (TrophyData trophyData in SaveData.savedGame.trophyData)
            {
                bool addSparkles = false;
                
                trophyNumber++;

                // With 8 trophies, count - 5 = 3, so only trophyNumber 4 through 8 pass this test.
                if (trophyNumber > count - _MAX_NEW_TROPHIES) {
                    addSparkles = trophyData.isNew;
                }

                _addTrophy(trophyData, addSparkles);
                // Trophies are marked old once placed, so after saving, reopening this screen
                // gives them no sparkles.
                trophyData.makeOld();
            }

            // Clearing the flag and saving persist the old marks made in the loop.
            SaveData.savedGame.hasNewTrophies = false;
            SaveData.Save ();

            ConstantsEvent.checkTrophies();
        }

        // Opening on the sticker page also sets each button's enabled state and pops in Next when
        // there are trophies.
        _setRewardState(REWARD_STATE.STICKERS);
        _elementManager.update(0);
    }

    protected override void _openScreen()
    {
        // Opening and closing finish immediately, with no transition of their own.
        _onOpenComplete();
    }

    protected override void _onOpenComplete(params object[] parameters)
    {
        base._onOpenComplete(parameters);
    }

    protected override void _onScreenOpen()
    {
      
    }

    protected override void _closeScreen()
    {
        _onCloseComplete();
    }

    protected override void _onCloseComplete(params object[] parameters)
    {
        base._onCloseComplete(parameters);
    }

    protected override void _addEventListeners()
    {
        base._addEventListeners();

        // The tray-stopped event comes through a global dispatcher, so this listener is paired
        // with its removal in _removeEventListeners.
        SoltaRa.instance.dispatcher.addEventListener(EVENT.TROPHY_TRAY_STOPPED, _onTrophyTrayStopped);
    }

    protected override void _removeEventListeners()
    {
        base._removeEventListeners();

        SoltaRa.instance.dispatcher.removeEventListener(EVENT.TROPHY_TRAY_STOPPED, _onTrophyTrayStopped);
    }

    public override void update(float dt) 
    {
        base.update(dt);

        if (_isBurstIdling)
        {
            // The glow turns 5 units per second, and the phase advances one radian per second,
            // giving a scale between 0.50 and 0.60 over about 6.28 seconds.
            _burstGlow.rotationZ += dt * 5f;

            _sin += dt;
            if (_sin > Mathf.PI * 2) _sin -= Mathf.PI * 2;
            _burstGlow.scale = 0.55f + Mathf.Sin(_sin) * 0.05f;
        }
    }

    private void _handleClickButtonTrophyPrevious(WMEvent wmEvent)
    {
        if (_state != SCREEN_STATE.OPEN)
            return;

    }

    private void _onTrophyTrayStopped(WMEvent pEvent)
    {
        // Sparkles and glow only move when the centered trophy differs from the one last recorded.
        if (_getCenteredTrophyIndex() != _currentCenteredTrophyIndex)
        {
            int previousIndex = _currentCenteredTrophyIndex;
            _currentCenteredTrophyIndex = _getCenteredTrophyIndex();

            // -1 means no earlier trophy has sparkles to stop.
            if (previousIndex != -1)
            {
                _trophies[previousIndex].stopSparkles();
            }

            _trophies[_currentCenteredTrophyIndex].startSparkles();
            // The glow shrinks out first; _moveBurstGlow places it on the new trophy once that
            // tween completes.
            _tweenOutBurstGlow();
        }
    }

    private void _addTrophy(TrophyData trophyData, bool addSparkles)
    {
        // The new trophy's index is the list count before adding, so x follows list order.
        int index = _trophies.Count;
        float tX = _TROPHY_ORIGIN_X + _TROPHY_SPACING_X * index;
        float tY = 150;
        float tZ = -0.1f;
        float tScale = 0.75f;

        // Type6 tops are drawn at 0.65 instead of the default 0.75.
        switch (trophyData.trophyTopType)
        {
            case TrophyTopType.Type6:
                tScale = 0.65f;
                break;
            default:
                // Do nothing here
                break;
        }

        Trophy trophy = new Trophy(tX, tY, tZ, tScale, trophyData);
        _trophyTray.addElement<Trophy>(trophy);
        _trophies.Add(trophy);
        trophy.layer = LayerMask.NameToLayer("UI");

        if (addSparkles)
        {
            trophy.addSparkles();
        }
    }

    /// <summary>
    /// Input is routed by page; the sticker handler is empty, so input does nothing on the sticker
    /// page.
    /// </summary>
    protected override void _handleInputEvent(INPUT_TYPE pInputType, INPUT_PHASE pInputPhase, WMPointer pPointer)
    {
        switch (_rewardState)
        {
            case REWARD_STATE.STICKERS:
                _handleInputEventSticker(pInputType, pInputPhase, pPointer);
                break;
            case REWARD_STATE.TROPHIES:
                _handleInputEventTrophy(pInputType, pInputPhase, pPointer);
                break;
        }
    }

    private void _handleInputEventSticker(INPUT_TYPE pInputType, INPUT_PHASE pInputPhase, WMPointer pPointer)
    {

    }

    private void _handleInputEventTrophy(INPUT_TYPE pInputType, INPUT_PHASE pInputPhase, WMPointer pPointer)
    {
        switch (pInputType)
        {
        case INPUT_TYPE.mouse:

                // With no trophies the tray ignores mouse input.
                if (_trophies.Count == 0)
                {
                    break;
                }

                switch (pInputPhase)
                {
                    case INPUT_PHASE.DOWN:
                    case INPUT_PHASE.MOVE:
                        // Move events also arrive while the pointer is up, so only pressed moves
                        // drag the tray.
                        if (pPointer.down)
                        {
                            _workPoint1.toPoint(pPointer.viewportAtXYZ(pPointer.currentPos.x, pPointer.currentPos.y, pPointer.currentPos.z));
                            _workPoint2.toPoint(pPointer.viewportAtXYZ(pPointer.last.x, pPointer.last.y, pPointer.last.z));

                            // The horizontal change between last and current pointer positions
                            // moves the tray; a pointer going from 100 to 130 shifts it by +30,
                            // with no vertical change.
                            _trophyTray.addPosition(_workPoint1.x - _workPoint2.x, 0);
                        }

                        break;
                    case INPUT_PHASE.UP:
                        // On release the tray is handed its own velocity handling.
                        _trophyTray.applyVelocity();
                        break;
                }

                break;
        }
    }

	/// <summary>
	/// Each page slides by one stage width, so one container ends at x 0 and the other off screen.
	/// </summary>
	private void _setRewardState(REWARD_STATE pState)
    {
        _rewardState = pState;

        switch (_rewardState)
        {
            case REWARD_STATE.STICKERS:
                _tween.tween(_stickerContainer, 0.2f, new Dictionary<string, float>{{"x", 0}}, true);
                _tween.tween(_trophyContainer, 0.2f, new Dictionary<string, float>{{"x", ConstantsApp.STAGE_CENTER_X * 2}}, true);
                // The tray returns to x 0, putting trophy 0 at center for the next visit.
                _tween.tween(_trophyTray, 0.2f, new Dictionary<string, float>{{"x", 0}}, true);

                _buttonPrevious.disable();

                if (_trophies.Count > 0) {
                    _buttonNext.enable();
                    // Next only pops in when there is a trophy page to go to.
                    WMTweenUtils.easePopOut(_buttonPrevious, _tween, 1, 0);
                    WMTweenUtils.easePopIn(_buttonNext, _tween, 1, 1, 0.4f, 0);
                }
                else {
                    _buttonNext.disable();
                }

                break;
            case REWARD_STATE.TROPHIES:
                _tween.tween(_stickerContainer, 0.2f, new Dictionary<string, float>{{"x", -ConstantsApp.STAGE_CENTER_X * 2}}, true);
                // Only after the trophy container arrives does _initializeTrophyTray scroll to the
                // newest trophy.
                _tween.tween(_trophyContainer, 0.2f, new Dictionary<string, float>{{"x", 0}}, true).onComplete(_initializeTrophyTray);

                _buttonNext.disable();
                _buttonPrevious.enable();

                WMTweenUtils.easePopOut(_buttonNext, _tween, 1, 0);
                WMTweenUtils.easePopIn(_buttonPrevious, _tween, 1, 1, 0.4f, 0);
                
                break;
            default:
                break;
        }
    }

    private void _initializeTrophyTray(params object[] pParameters)
    {
        if (_trophies.Count > 0) {
            // start from the last trophy gotten (most recent)
            _currentCenteredTrophyIndex = _trophies.Count - 1;
            // The tray moves to minus the last trophy's x so that trophy lands at center; with 4
            // trophies the last is at 750, so the tray goes to -750.
            _tween.tween(_trophyTray, 0.75f, new Dictionary<string, float>{{"x", -_trophies[_trophies.Count - 1].x}}, true, EASE.EASE_QUAD_OUT);
        }
    }

    private void _onEventClickButtonNext(WMEvent pEvent)
    {
        _setRewardState(REWARD_STATE.TROPHIES);
    }

    private void _onEventClickButtonPrevious(WMEvent pEvent)
    {
        _setRewardState(REWARD_STATE.STICKERS);
    }

    private int _getCenteredTrophyIndex()
    {
        // Because of Abs, a tray x of -520 gives 520 / 250 = 2.08, which rounds to index 2; any
        // index past the last trophy yields -1.
        float trayX = Mathf.Abs(_trophyTray.x);
        int potentialIndex = Mathf.RoundToInt((trayX / _TROPHY_SPACING_X));

        if (_trophies.Count > potentialIndex)
        {
            return potentialIndex;
        }

        return -1;
    }

    private void _tweenOutBurstGlow(params object[] pParam)
    {
        _stopBurstGlowIdle();
        // Shrinks and fades the glow over 0.35 seconds before it is moved.
        _tween.tween(_burstGlow, 0.35f, new Dictionary<string, float>{{"scale", 0}, {"alpha", 0}}, true, EASE.EASE_QUAD_OUT).onComplete(_moveBurstGlow);
    }

    private void _moveBurstGlow(params object[] pParam)
    {
        // Position is in tray space: the trophy's spacing slot for x, and the trophy's y plus its
        // top origin for y.
        _burstGlow.x = _currentCenteredTrophyIndex * _TROPHY_SPACING_X;
        _burstGlow.y = _trophies[_currentCenteredTrophyIndex].getTopOriginY() + _trophies[_currentCenteredTrophyIndex].y;

        // if glow's y is on the upper half of the screen (since burst glow's origin is its center)
        // move it up to make room for the trophy piece
        if (_burstGlow.y > 0)
        {
            _burstGlow.y = -60;
        }

        _burstGlow.alpha = 1;
        // Phase π/2 puts the idle pulse at its peak, 0.55 + 0.05 = 0.60, when idling begins.
        _sin = Mathf.PI / 2;
        WMTweenUtils.easePopIn(_burstGlow, _tween, 0.35f, 0.6f, 0.4f, 0).onComplete(_startBurstGlowIdle);
    }

    private void _stopBurstGlowIdle()
    {
        _isBurstIdling = false;
    }

    private void _startBurstGlowIdle(params object[] pParam)
    {
        // Idling starts only after the pop-in tween completes, so update does not fight the pop-in
        // over scale.
        _isBurstIdling = true;
    }
}
