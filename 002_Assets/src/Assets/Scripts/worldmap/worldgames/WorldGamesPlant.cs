/*
 * Runs a repeating round-based plant game. Each round picks a plant food and a preparation type,
 * plays an intro scene where a carrot character picks that food, then queues a matching gameplay
 * script on the inherited script queue. Control moves through flow transition events: _createRound
 * either builds the intro directly on the first round or opens a transition whose TRANSITION_OPEN
 * handler builds it. The intro's end, or a skip, opens another transition that removes the intro,
 * plays a voice clip and queues gameplay. A completed round leads to a sticker reward, and its
 * resume event starts the next round; a timeout force-ends the script and starts a new round after
 * voice clips.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldGamesPlant : WorldGames
{
    private enum SCRIPT_TYPE
    {
        NONE = 0,
        WASH,
        POT,
        PAN
    }

    /// <summary>
    /// Completed rounds needed per sticker; at 1, every call to goToNextRound rewards a sticker.
    /// </summary>
    private const int _ROUNDS_FOR_STICKER = 1;

    /// <summary>
    /// Holds the last round's food so _createRound can exclude it and no food repeats back to back.
    /// </summary>
    private TOY_ITEM _previousFood;
    private TOY_ITEM _currentFood;
    private SCRIPT_TYPE _currentScriptType;
    /// <summary>
    /// Counts rounds started without a skip; it matters only while zero, where it makes the first
    /// round build the intro without a transition.
    /// </summary>
    private int _roundIndex;
    /// <summary>
    /// Completed rounds since the last sticker; reset to 0 when a sticker is given.
    /// </summary>
    private int _roundTracker;

    private Element _intro;
    /// <summary>
    /// Pop-up marker sprite, created at scale 0 so it stays invisible until showX animates it.
    /// </summary>
    private SpriteElement _x;

    private CarrotCharacterGamesPlant _carrotCharacter;

    public enum STAGE { NONE = 0, STAGE_1, STAGE_2, STAGE_3 };

    //-----------------------------
    // Required
    //-----------------------------
    public WorldGamesPlant()
    {
    }

    protected override SCRIPT _defaultScript                { get {return SCRIPT.SCRIPT_GAMES_PLANT_START; } }

    /// <summary>
    /// Stops this game's chirping loop, bell sound and both voice queues before base disposal, then
    /// drops the intro and marker references.
    /// </summary>
    public override void dispose()
    {
        SoltaRa.instance.sound.stopClip(SOUND.A_bell_rings);
        SoltaRa.instance.sound.stopClip(SOUND.A_chirping_loop);
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
        VOManager.instance.stopQueue(VO_QUEUE_ID.INTRO_GAMES_PLANT);

        base.dispose();

        _intro = null;
        _x = null;
    }

    /// <summary>
    /// Resets round state, hides the marker and places the carrot, then calls base._initWorld,
    /// which builds the hardware elements and the first script from _defaultScript. _createRound
    /// must come after the base call because its first-round path calls setScriptComplete on that
    /// script.
    /// </summary>
    protected override void _initWorld()
    {
        _intro = null;
        _previousFood = TOY_ITEM.NONE;
        _currentFood = TOY_ITEM.NONE;
        _currentScriptType = SCRIPT_TYPE.NONE;
        _roundIndex = 0;
        _roundTracker = 0;

        _x = addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.ui_planttoplate_x, "x", 0, 0, -3, 0,0,0,1,0,0,0));
        _x.scaleX = _x.scaleY = 0;
        _x.render();

        _carrotCharacter = _elementManager.addElement<CarrotCharacterGamesPlant>(new CarrotCharacterGamesPlant(_tween, "CarrotCharacterGamesPlant", ConstantsApp.STAGE_CENTER_X + 200f, 260, -5, 0, 0, 0, 0.75f, 0, 0, 0));
        _carrotCharacter.idle();

        base._initWorld();

        // Logs the chosen difficulty once per world start.
        ConstantsApp.requestAnalytics().LogEvent("Game Difficulty", new Dictionary<string, string>
        {
            { "Game", "PLANT" },
            { "Difficulty", _selectedGameDifficulty.ToString() }
        });

        _createRound();
    }

    protected override void _addEventListeners()
    {
        base._addEventListeners();
        SoltaRa.instance.dispatcher.addEventListener(EVENT.SKIP, _onEventSkip);
        SoltaRa.instance.dispatcher.addEventListener(EVENT.TRANSITION_OPEN, _onEventTransitionOpened);
    }

    protected override void _removeEventListeners()
    {
        base._removeEventListeners();
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.SKIP, _onEventSkip);
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.TRANSITION_OPEN, _onEventTransitionOpened);
    }
    /// <summary>
    /// Picks the round's food and preparation type, then starts the intro either directly or
    /// through a transition. A skipped call leaves _roundIndex unchanged and always goes through
    /// the transition.
    /// </summary>
    private void _createRound(bool skipped = false)
    {
        List<TOY_ITEM> foodOptions = ToyManager.instance.getPlantFoodToyItems();

        _previousFood = _currentFood;
        if (_previousFood != TOY_ITEM.NONE)
        {
            // Example: if the last round used CARROT, this round draws only from the remaining
            // foods, so foodOptions must hold at least one other food.
            foodOptions.Remove(_previousFood);
        }

        // Random index with bounds 0 and Count - 1.
        _currentFood = foodOptions[SoltaRa.instance.random.getRandomInt(0, foodOptions.Count - 1)];
        foodOptions.Clear();
        foodOptions = null;

        List<SCRIPT_TYPE> scriptTypes = new List<SCRIPT_TYPE>(WMUtils.getEnumArray<SCRIPT_TYPE>());
        scriptTypes.Remove(SCRIPT_TYPE.NONE);
        // For APPLE or TOMATO the pool is only POT and PAN.
        if (_currentFood == TOY_ITEM.APPLE || _currentFood == TOY_ITEM.TOMATO) //Skip Wash scenes for apple and tomato
            scriptTypes.Remove(SCRIPT_TYPE.WASH);

        _currentScriptType = scriptTypes[SoltaRa.instance.random.getRandomInt(0, scriptTypes.Count - 1)];
        scriptTypes.Clear();
        scriptTypes = null;

        // First unskipped round: the start script built by the base is marked complete and the
        // intro is created now. Every other round waits for TRANSITION_OPEN, whose handler does
        // the same.
        if (_roundIndex == 0 && !skipped)
        {
            _script.setScriptComplete();
            _createIntro();
        }
        else
        {
            _triggerStartTransition();
        }

        if (!skipped)
        {
            _roundIndex++;
        }
    }

    /// <summary>
    /// Plays the VO_178 clip, then starts the ScriptGamesPlant script through _startRound when the
    /// clip's callback fires.
    /// </summary>
    public void playReadySetGo()
    {
        VOManager.instance.queueClip(SOUND.VO_178, VO_QUEUE_ID.DEFAULT, 1f, _startRound);
    }

    private void _startRound(params object[] parameters)
    {
        (_script as ScriptGamesPlant).start();
    }

    /// <summary>
    /// Hides the top tray, shows skip, and builds the intro scene as children of _intro: layered
    /// backgrounds, clouds, four plants and a small carrot. _endIntro later marks that parent for
    /// deletion.
    /// </summary>
    private void _createIntro()
    {
        ConstantsEvent.fireEvent(EVENT.HIDE_TRAY_TOP);
        ConstantsEvent.fireEvent(EVENT.SHOW_SKIP);

        _intro = _elementManager.addElement<Element>(new Element(ASSET.NONE, "Intro", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));

        _intro.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_intro_bg_back, "Element", 0, 0, 0.6f, 0, 0, 0, 1, 0, 0, 0));
        _intro.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_intro_bg_front, "Element", 0, 0, 0.4f, 0, 0, 0, 1, 0, 0, 0));

        _intro.addElement<Cloud>(new Cloud(SPRITE.lt_k_intro_cloud1, "Cloud", -48, -183, 0.5f, 1, 1, 1, 1));
        _intro.addElement<Cloud>(new Cloud(SPRITE.lt_k_intro_cloud2, "Cloud", -248, -206, 0.5f, 1, 1, 1, 1));
        _intro.addElement<Cloud>(new Cloud(SPRITE.lt_k_intro_cloud3, "Cloud", 230, -192, 0.5f, 1, 1, 1, 1));

        float X = 230;
        float Y = 30;
        _intro.addElement<AppleTree>(new AppleTree(_tween, "AppleTree", X, Y, 0.3f, 0, 0, 0, 0.4f, 0, 0, 0));

        X = 105;
        Y = 90;
        _intro.addElement<BroccoliPlant>(new BroccoliPlant(_tween, "BroccoliPlant", X, Y, 0.1f, 0, 0, 0, 0.4f, 0, 0, 0));

        X = -50;
        Y = 75;
        _intro.addElement<TomatoPlant>(new TomatoPlant(_tween, "TomatoPlant", X, Y, 0.1f, 0, 0, 0, 0.4f, 0, 0, 0));

        X = -200;
        Y = 100;
        _intro.addElement<CornStalk>(new CornStalk(_tween, "CornStalk", X, Y, -0.1f, 0, 0, 0, 0.4f, 0, 0, 0));

        X = 280;
        Y = 120;
        CarrotCharacterGamesPlant carrotCharacter = _intro.addElement<CarrotCharacterGamesPlant>(new CarrotCharacterGamesPlant(_tween, "CarrotCharacterGamesPlant", X, Y, 0, 0, 0, 0, 0.4f, 0, 0, 0));

        // Chirping loop for the intro; _endIntro and dispose stop it.
        ConstantsLocalization.playSound(SOUND.A_chirping_loop, 0.25f, 1f, true, true);

        // The carrot's pick animation calls _triggerEndTransition when done; a food outside these
        // five cases queues no pick, so the intro then ends only by skip.
        switch (_currentFood)
        {
            case TOY_ITEM.APPLE:
                carrotCharacter.queuePickApples(_triggerEndTransition);
                break;
            
            case TOY_ITEM.BROCCOLI:
                carrotCharacter.queuePickBroccoli(_triggerEndTransition);
                break;
            
            case TOY_ITEM.CARROT:
                carrotCharacter.queuePickCarrots(_triggerEndTransition);
                break;
            
            case TOY_ITEM.CORN:
                carrotCharacter.queuePickCorn(_triggerEndTransition);
                break;
            
            case TOY_ITEM.TOMATO:
                carrotCharacter.queuePickTomatoes(_triggerEndTransition);
                break;
        }
    }

    /// <summary>
    /// While an intro is on screen, skip ends it the same way its animation would. Otherwise it
    /// disables skip and rebuilds the round with skipped true, so _roundIndex stays and a
    /// transition is opened.
    /// </summary>
    private void _onEventSkip(WMEvent wmEvent)
    {
        if (_intro != null)
        {
            _triggerEndTransition();
        }
        else
        {
            ConstantsEvent.fireEvent(EVENT.DISABLE_SKIP);
            _createRound(true);
        }
    }

    private void _triggerStartTransition()
    {
        ConstantsEvent.dispatchFlowEvent(FLOW.TRANSITION_OPEN);
    }

    /// <summary>
    /// Also disables skip, which _triggerStartTransition does not.
    /// </summary>
    private void _triggerEndTransition()
    {
        ConstantsEvent.fireEvent(EVENT.DISABLE_SKIP);
        ConstantsEvent.dispatchFlowEvent(FLOW.TRANSITION_OPEN);
    }

    /// <summary>
    /// Acts only on the INITIAL transition state, read from the shared int store. With an intro
    /// present it ends the intro; without one it marks the script complete and starts the next
    /// round's intro. Both paths close the transition.
    /// </summary>
    private void _onEventTransitionOpened(WMEvent wmEvent)
    {
        Main.WORLD_TRANSITION_STATE transitionState = (Main.WORLD_TRANSITION_STATE)(SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE));

        switch(transitionState)
        {
            case Main.WORLD_TRANSITION_STATE.INITIAL:
                if (_intro != null)
                {
                    _endIntro();
                    ConstantsEvent.dispatchFlowEvent(FLOW.TRANSITION_CLOSE);
                }
                else
                {
                    ConstantsEvent.dispatchFlowEvent(FLOW.TRANSITION_CLOSE);
                    (_script as ScriptGamesPlant).setScriptComplete();
                    _createIntro();
                }
                break;
        }
    }

    /// <summary>
    /// Stops the intro's audio, restores the top tray, marks the intro for deletion and clears
    /// _intro so the skip and transition handlers treat the intro as gone, then plays VO_147 and
    /// continues to _goToGameplay.
    /// </summary>
    public void _endIntro(params object[] parameters)
    {
        SoltaRa.instance.sound.stopClip(SOUND.A_chirping_loop);
        VOManager.instance.stopQueue(VO_QUEUE_ID.INTRO_GAMES_PLANT);

        ConstantsEvent.fireEvent(EVENT.SHOW_TRAY_TOP);
        _intro.doDelete = true;
        _intro = null;

        ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);

        VOManager.instance.queueClip(SOUND.VO_147, VO_QUEUE_ID.INTRO_GAMES_PLANT, 1f, _goToGameplay);
    }

    /// <summary>
    /// Marks the current script complete and queues the script for the food and preparation pair;
    /// WorldMode.update sees the completion and builds the queued script next. Example: CORN with
    /// POT queues SCRIPT_GAMES_PLANT_POT_CORN.
    /// </summary>
    private void _goToGameplay(params object[] parameters)
    {
        (_script as ScriptGamesPlant).setScriptComplete();

        switch (_currentFood)
        {
            case TOY_ITEM.APPLE:
                switch (_currentScriptType)
                {
                    case SCRIPT_TYPE.PAN:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_APPLE);
                        break;
                    case SCRIPT_TYPE.POT:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_APPLE);
                        break;
                    case SCRIPT_TYPE.WASH:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_APPLE);
                        break;
                }
                break;

            case TOY_ITEM.BROCCOLI:
                switch (_currentScriptType)
                {
                    case SCRIPT_TYPE.PAN:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_BROCCOLI);
                        break;
                    case SCRIPT_TYPE.POT:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_BROCCOLI);
                        break;
                    case SCRIPT_TYPE.WASH:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_BROCCOLI);
                        break;
                }
                break;
            
            case TOY_ITEM.CARROT:
                switch (_currentScriptType)
                {
                    case SCRIPT_TYPE.PAN:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_CARROT);
                        break;
                    case SCRIPT_TYPE.POT:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_CARROT);
                        break;
                    case SCRIPT_TYPE.WASH:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_CARROT);
                        break;
                }
                break;
            
            case TOY_ITEM.CORN:
                switch (_currentScriptType)
                {
                    case SCRIPT_TYPE.PAN:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_CORN);
                        break;
                    case SCRIPT_TYPE.POT:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_CORN);
                        break;
                    case SCRIPT_TYPE.WASH:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_CORN);
                        break;
                }
                break;
            
            case TOY_ITEM.TOMATO:
                switch (_currentScriptType)
                {
                    case SCRIPT_TYPE.PAN:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_TOMATO);
                        break;
                    case SCRIPT_TYPE.POT:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_TOMATO);
                        break;
                    case SCRIPT_TYPE.WASH:
                        queueScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_TOMATO);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Stops the timer and counts the round. With _ROUNDS_FOR_STICKER at 1, _roundTracker goes from
    /// 0 to 1, equals the limit, is reset and a sticker is rewarded; the next round then comes from
    /// _onEventResumeFromStickers rather than the else branch.
    /// </summary>
    public void goToNextRound()
    {
        this.setTimerOff();

        _roundTracker++;
        ConstantsApp.requestAnalytics().LogEvent("RoundComplete", new Dictionary<string, string>
        {
            { "Game Name", "Plant to Plate"}
        });

        if (_roundTracker == _ROUNDS_FOR_STICKER)
        {
            _roundTracker = 0;
            ConstantsEvent.rewardSticker();
        }
        else
        {
            _createRound();
        }
    }

    protected override void _onEventResumeFromStickers(WMEvent wmEvent)
    {
        _createRound();
    }

    /// <summary>
    /// Moves the marker to the given position and runs a pop-in then a pop-out tween on it.
    /// </summary>
    public void showX(float x, float y)
    {
        _x.x = x;
        _x.y = y;
        WMTweenUtils.easePopIn(_x, _tween, 1, 1.5f, 0.4f);
        WMTweenUtils.easePopOut(_x, _tween, 1, 2);
    }

    /// <summary>
    /// Reached when WorldMode.update counts the HUD timer down to zero.
    /// </summary>
    protected override void _onEventHudTimerComplete(WMEvent wmEvent)
    {        
        _timeUp();
    }

    /// <summary>
    /// Force-ends the script, replaces any queued voice with the buzzer, then queues two clips;
    /// only after the last one does _endRound start a new round. This path skips goToNextRound, so
    /// a timed-out round neither counts toward a sticker nor logs RoundComplete.
    /// </summary>
    private void _timeUp()
    {
        (_script as ScriptGamesPlant).forceEnd();
        VOManager.instance.clearQueueAndPlay(SOUND.A_time_up_buzzer, VO_QUEUE_ID.DEFAULT, 1f, null);
        VOManager.instance.queueClip(SOUND.VO_176, VO_QUEUE_ID.DEFAULT, 1f, null);
        VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.DEFAULT, 1f, _endRound);
    }

    private void _endRound(params object[] parameters)
    {
        _createRound();
    }
}
