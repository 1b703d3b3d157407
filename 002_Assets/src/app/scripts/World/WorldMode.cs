/*
 * Base world for kitchen modes that holds the kitchen, cutting board, stove and faucet elements
 * and runs one script at a time. Scripts wait in a FIFO queue; each gameplay frame updates the
 * current script and, once it reports complete, replaces it with the next queued script or the
 * default. Toy hardware events are turned into ScriptStepData entries and passed to the running
 * script. A HUD countdown kept in the shared float store is decremented while the timer flag is
 * on. The active hardware state is static and switched by leaving the old element before entering
 * the new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMode : World
{
    /// <summary>
    /// Static, so the active hardware state is shared by all instances and readable through
    /// currentHardwareState; _initWorld resets it to NONE.
    /// </summary>
    protected static STATE_HARDWARE _stateHardware = STATE_HARDWARE.NONE;

    /// <summary>
    /// Filled by _handleToyEvent with one or two entries per toy event, in arrival order.
    /// </summary>
    public List<ScriptStepData> scriptStepQueue;

    /// <summary>
    /// Scripts waiting to run; _buildNextScript takes index 0 first.
    /// </summary>
    protected List<SCRIPT> _scriptQueue;

    protected Script _script;
    protected Faucet _faucet;
    protected Stove _stove;
    protected CuttingBoard _cuttingBoard;
    protected Kitchen _kitchen;

    /// <summary>
    /// When true, update counts the HUD timer down.
    /// </summary>
    private bool _flagTimerOn;

    public WorldMode()
    {
    }

    public static STATE_HARDWARE currentHardwareState   { get { return _stateHardware; } }
    public Stove stove                                  { get { return _stove; } }
    public CuttingBoard cuttingBoard                    { get { return _cuttingBoard; } }
    public Faucet faucet                                { get { return _faucet; } }
    public Kitchen kitchen                              { get { return _kitchen; } }

    /// <summary>
    /// Disposes the running script and drops the queues; scriptStepQueue is cleared before
    /// base.dispose and only released after it.
    /// </summary>
    public override void dispose()
    {
        scriptStepQueue.Clear();
        if (_script != null)
        {
            _script.dispose();
        }

        _script = null;
        _scriptQueue = null;

        base.dispose();
        scriptStepQueue = null;
        _kitchen = null;
        _faucet = null;
        _stove = null;
        _cuttingBoard = null;
    }

    /// <summary>
    /// Script and timer work runs only in STATE_GAMEPLAY. A script that reports complete is
    /// replaced in the same frame by the next queued one or the default.
    /// </summary>
    public override void update(float dt)
    {
        base.update(dt);

        switch (_state)
        {
            case WORLD_STATE.STATE_INITIALIZING:
                break;

            case WORLD_STATE.STATE_GAMEPLAY:
                _script.update(dt);

                if (_script.isComplete)
                {
                    _buildNextScript();
                }

                if (_flagTimerOn)
                {
                    // Example: 0.05 left and dt 0.1 gives -0.05, which is clamped to 0 with
                    // HUD_TIMER_COMPLETE fired; later frames see 0 and skip, so the event fires
                    // once until resetTimer sets a positive time again.
                    float time = SoltaRa.instance.getFloat(CLOUD.FLOAT_HUD_TIMER);

                    if (time > 0f)
                    {
                        time -= dt;

                        if (time < 0f)
                        {
                            time = 0f;
                            ConstantsEvent.fireEvent(EVENT.HUD_TIMER_COMPLETE);
                        }

                        SoltaRa.instance.setFloat(CLOUD.FLOAT_HUD_TIMER, time);
                    }
                }

                break;
        }
    }

    /// <summary>
    /// All five toy events go to one handler; the same set is removed in _removeEventListeners.
    /// </summary>
    protected override void _addEventListeners()
    {
        base._addEventListeners();
        SoltaRa.instance.dispatcher.addEventListener(EVENT.RESUME_FROM_STICKER, _onEventResumeFromStickers);
        ToyManager.instance.eventItemCuttingBoard += _handleToyEvent;
        ToyManager.instance.eventItemStoveTop += _handleToyEvent;
        ToyManager.instance.eventStoveHeat += _handleToyEvent;
        ToyManager.instance.eventFaucet += _handleToyEvent;
        ToyManager.instance.eventOvenDoor += _handleToyEvent;
    }

    protected override void _removeEventListeners()
    {
        base._removeEventListeners();
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.RESUME_FROM_STICKER, _onEventResumeFromStickers);
        ToyManager.instance.eventItemCuttingBoard -= _handleToyEvent;
        ToyManager.instance.eventItemStoveTop -= _handleToyEvent;
        ToyManager.instance.eventStoveHeat -= _handleToyEvent;
        ToyManager.instance.eventFaucet -= _handleToyEvent;
        ToyManager.instance.eventOvenDoor -= _handleToyEvent;
    }

    /// <summary>
    /// Script built when the queue is empty; subclasses override it to start their own flow.
    /// </summary>
    protected virtual SCRIPT _defaultScript   { get { return SCRIPT.SCRIPT_FREE_PLAY_BRANCHING_START; } }

    /// <summary>
    /// Turns the timer off and resets the shared hardware state before base init, then creates the
    /// four hardware elements. _scriptQueue must exist before _buildNextScript, which here builds
    /// the default script because the queue is new and empty.
    /// </summary>
    protected override void _initWorld()
    {
        _flagTimerOn = false;
        _stateHardware = STATE_HARDWARE.NONE;
        
        base._initWorld();

        _kitchen = new Kitchen(_tween, "kitchen", 0, 0, -2f, 0, 0, 0, 1);
        _elementManager.addElement<Kitchen>(_kitchen);

        _cuttingBoard = new CuttingBoard(_tween, "cuttingboard", 0, 0, -2f, 0, 0, 0, 1, 0.8f, 0.8f, 1);
        _elementManager.addElement<CuttingBoard>(_cuttingBoard);

        _stove = new Stove(_tween, "stove", 0, 0, -2f, 0, 0, 0, 1, 0.8f, 0.8f, 1);
        _elementManager.addElement<Stove>(_stove);

        _faucet = new Faucet(_tween, "faucet", 0, 0, -2f, 0, 0, 0, 0.9f);
        _elementManager.addElement<Faucet>(_faucet);

        scriptStepQueue = new List<ScriptStepData>();

        _scriptQueue = new List<SCRIPT>();
        _buildNextScript();
    }

    /*******************************************************************
     * SCRIPT IMPLEMENTATION OPERATIONS
     ******************************************************************/
    public void queueScript(SCRIPT pScript)
    {
        // Appended at the end, so it runs after every script already queued.
        _scriptQueue.Add(pScript);
        Debug.Log("Script Queued: " + pScript);
    }

    public virtual void resetDefaultKitchenState()
    {
        setStateHardware(STATE_HARDWARE.KITCHEN);
    }

    /// <summary>
    /// Adds to the element manager and returns the same element so callers keep its concrete type.
    /// </summary>
    public T addElement<T>(T element) where T : Element
    {
        _elementManager.addElement(element);
        return element;
    }

    public WMTweener getTweener()
    {
        return _tween;
    }

    /// <summary>
    /// Disposes the current script first, then builds the head of the queue and removes it, or
    /// builds the default script if the queue is empty. Example: a queue of [A, B] builds A and
    /// leaves [B].
    /// </summary>
    private void _buildNextScript()
    {
        if (_script != null)
        {
            _script.dispose();
            _script = null;
        }

        //Script queue is empty, play default script instead
        if (_scriptQueue.Count < 1)
        {
            _script = ConstantsScript.instance.buildScript(_defaultScript, this);
            return;
        }

        SCRIPT targetScript = _scriptQueue[0];
        _script = ConstantsScript.instance.buildScript(targetScript, this);
        if (_scriptQueue.Count > 0)
        {
            _scriptQueue.RemoveAt(0);
        }

        Debug.Log("Building Script: " + _script);
    }

    /*******************************************************************
     * HARDWARE INTERACTION OBJECTS / CODE
     ******************************************************************/
    public void setStateHardware(STATE_HARDWARE state)
    {
        // Re-entering the current state does nothing, so enter is not repeated.
        if (_stateHardware == state)
        {
            return;
        }

        // The old state's element leaves before the new one enters. Example: KITCHEN to STOVE
        // calls _kitchen.leave then _stove.enter; NONE leaves and enters nothing.
        leaveOldStateHardware(_stateHardware);
        _stateHardware = state;

        switch (state)
        {
            case STATE_HARDWARE.NONE:
                break;

            case STATE_HARDWARE.CUTTINGBOARD:
                _cuttingBoard.enter();
                break;

            case STATE_HARDWARE.FAUCET:
                _faucet.enter();
                break;

            case STATE_HARDWARE.KITCHEN:
                _kitchen.enter();
                break;

            case STATE_HARDWARE.STOVE:
                _stove.enter();
                break;
        }
    }

    public void leaveOldStateHardware(STATE_HARDWARE state)
    {
        switch (state)
        {
            case STATE_HARDWARE.NONE:
                break;

            case STATE_HARDWARE.CUTTINGBOARD:
                _cuttingBoard.leave();
                break;

            case STATE_HARDWARE.FAUCET:
                _faucet.leave();
                break;

            case STATE_HARDWARE.KITCHEN:
                _kitchen.leave();
                break;

            case STATE_HARDWARE.STOVE:
                _stove.leave();
                break;
        }
    }

    /// <summary>
    /// Records each toy event as a SENDER step; senders other than faucet, oven door and stove
    /// switch also get an ITEM step with the same data. The running script is then told about the
    /// event, so _script must be set when these events arrive.
    /// </summary>
    private void _handleToyEvent(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
    {
        scriptStepQueue.Add(new ScriptStepData(SCRIPT_STEP_TYPE.SENDER, toySender, toyItem, toyEvent, value));

        switch (toySender)
        {
            case TOY_SENDER.FAUCET:
            case TOY_SENDER.OVEN_DOOR:
            case TOY_SENDER.STOVE_SWITCH:
                break;

            default:
                scriptStepQueue.Add(new ScriptStepData(SCRIPT_STEP_TYPE.ITEM, toySender, toyItem, toyEvent, value));
                break;
        }


        _script.setPrimedStatesFromItemEvent(toySender, toyItem, toyEvent, value);
    }

    public void setTimerOn()
    {
        _flagTimerOn = true;
    }

    public void setTimerOff()
    {
        _flagTimerOn = false;
    }

    /// <summary>
    /// Sets the countdown value only; setTimerOn starts the counting.
    /// </summary>
    public void resetTimer(float seconds)
    {
        SoltaRa.instance.setFloat(CLOUD.FLOAT_HUD_TIMER, seconds);
    }

    public void ovenOpen()
    {
        _kitchen.openOven();
    }

    public void ovenClose()
    {
        _kitchen.closeOven();
    }

    public void goToOven()
    {
        _kitchen.goToOven();
    }

    public void returnFromOven()
    {
        _kitchen.returnFromOven();
    }

    /// <summary>
    /// Empty hook run on RESUME_FROM_STICKER; subclasses override it to continue play.
    /// </summary>
    protected virtual void _onEventResumeFromStickers(WMEvent wmEvent)
    {

    }
}

/// <summary>
/// Value-type bundle of one toy event's sender, item, event and value.
/// </summary>
public struct ToyEventData
{
    public TOY_SENDER toySender;
    public TOY_ITEM toyItem;
    public TOY_EVENT toyEvent;
    public float value;

    public ToyEventData(TOY_SENDER pToySender, TOY_ITEM pToyItem, TOY_EVENT pToyEvent, float pValue)
    {
        toySender = pToySender;
        toyItem = pToyItem;
        toyEvent = pToyEvent;
        value = pValue;
    }
}

/// <summary>
/// One recorded step; type says whether it was stored as a SENDER or an ITEM step.
/// </summary>
public class ScriptStepData
{
    public SCRIPT_STEP_TYPE type;
    public TOY_SENDER sender;
    public TOY_ITEM item;
    public TOY_EVENT toyEvent;
    public float value;

    public ScriptStepData(SCRIPT_STEP_TYPE pType, TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pToyEvent, float pValue)
    {
        type = pType;
        sender = pSender;
        item = pItem;
        toyEvent = pToyEvent;
        value = pValue;
    }
}
