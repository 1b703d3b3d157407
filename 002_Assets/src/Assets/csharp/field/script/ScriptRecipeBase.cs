/*
 * Drives a three-step recipe as a state machine. INIT waits one second. TO_STEP asks a subclass
 * for the expected sender, item and event and plays its prompt. A matching toy event moves to
 * FINISH_STEP, and _goToNextStep then either starts the next step or, after the last one, enters
 * COMPLETE, which rewards a sticker and logs an analytics event. Two countdowns run in _update:
 * _timer drives the automatic move out of INIT, and _inputTimer, restarted by each input, replays
 * the prompt or skips the step when nothing happens. Subclasses fill in the virtual hooks and must
 * call _goToNextStep after their finish animation, because the base class never advances out of
 * FINISH_STEP.
 */
using UnityEngine;
using System.Collections.Generic;
using Analytics;

/// <summary>
/// Describes what the current step expects: which item, from which sender, with which event. It is
/// a mutable struct, so setting members through the _stepEvent field changes the stored value,
/// while setting them on a copy would not.
/// </summary>
public struct StepEvent
{
    private TOY_ITEM _item;
    private TOY_SENDER _sender;
    private TOY_EVENT _event;
    private bool _isComboEvent;

    public StepEvent(TOY_ITEM item, TOY_SENDER sender, TOY_EVENT pEvent, bool isComboEvent = false)
    {
        _item = item;
        _sender = sender;
        _event = pEvent;
        _isComboEvent = isComboEvent;
    }

    public TOY_ITEM item
    {
        get { return _item; }
        set { _item = value; }
    }

    public TOY_SENDER sender
    {
        get { return _sender; }
        set { _sender = value; }
    }

    public TOY_EVENT toyEvent
    {
        get { return _event; }
        set { _event = value; }
    }

    public bool isComboEvent
    {
        get { return _isComboEvent; }
        set { _isComboEvent = value; }
    }
}

public class ScriptRecipeBase : Script
{
    /// <summary>
    /// Seconds without input allowed after a prompt before _handleInputTimerUp runs.
    /// </summary>
    protected static float INPUT_TIMER_DURATION = 10f;
    /// <summary>
    /// Steps are indexed 0 to TOTAL_STEP_NUM - 1, and reaching this count in _goToNextStep enters
    /// COMPLETE.
    /// </summary>
    protected static int TOTAL_STEP_NUM = 3;

    protected enum RECIPE_SCRIPT_STATE
    {
        NONE,
        INIT,
        TO_STEP,
        FINISH_STEP,
        COMPLETE
    };

    protected List<StepEvent> _stepEvents;
    protected StepEvent _stepEvent;
    protected TOY_ITEM _lastToyRemoved;
    protected RECIPE_SCRIPT_STATE _scriptState;
    protected RecipeBook _recipeBook;
    protected SpriteElement _blueBG;
    protected PanCookware _pan;
    protected PotCookware _pot;
    /// <summary>
    /// Private, so a subclass field with the same name is a separate countdown; subclasses reach
    /// this one only through _setTimer.
    /// </summary>
    private float _timer;
    protected float _inputTimer;
    protected int _currentRecipeStep;
    /// <summary>
    /// Counts input-timer expiries since the last input or finished step.
    /// </summary>
    private int _noInputCount;
    /// <summary>
    /// While true, _setScriptState re-enters TO_STEP even though the state is unchanged, and the
    /// step is neither reactivated nor re-animated; FINISH_STEP clears it.
    /// </summary>
    protected bool _isRepeatingStep;
    protected bool _isSubStep;
    /// <summary>
    /// When set, the next TO_STEP entry skips setStepActive once and clears the flag.
    /// </summary>
    protected bool _subStepComplete;

    public ScriptRecipeBase(WorldMode pWorld) : base(pWorld)
    {
        _timer = 0;
        _inputTimer = 0;
        _currentRecipeStep = 0;
        _noInputCount = 0;
        _scriptState = RECIPE_SCRIPT_STATE.NONE;

        _stepEvents = new List<StepEvent>();
        _stepEvent = new StepEvent(TOY_ITEM.NONE, TOY_SENDER.NONE, TOY_EVENT.NONE, false);

        _isRepeatingStep = false;
        _subStepComplete = false;
        _lastToyRemoved = TOY_ITEM.NONE;

        // Requires the world to be a WorldRecipes; the cast throws otherwise.
        _recipeBook = ((WorldRecipes)_world).recipeBook;

        // Entering INIT arms _timer for one second, so the first step starts about one second
        // after construction, through _update.
        _setScriptState(RECIPE_SCRIPT_STATE.INIT);
    }

    public override void dispose()
    {
        base.dispose();
        _stepEvents.Clear();
        _stepEvents = null;
        _pan = null;
        _pot = null;
        _blueBG = null;
        _recipeBook = null;
    }

    protected override void _addEventListeners()
    {
        base._addEventListeners();

        SoltaRa.instance.dispatcher.addEventListener(EVENT.RESUME_FROM_STICKER, _onEventResumeFromStickers);
    }

    protected override void _removeEventListeners()
    {
        base._removeEventListeners();
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.RESUME_FROM_STICKER, _onEventResumeFromStickers);
    }

	private void _setScriptState (RECIPE_SCRIPT_STATE state)
	{
        // Re-entering the same state is ignored unless a repeat is in progress; this is how
        // TO_STEP replays its prompt for the same step.
        if (_scriptState == state && !_isRepeatingStep)
            return;
        
        // Every transition cancels a pending _timer countdown, and only INIT re-arms it here.
        _timer = 0;
		_scriptState = state;
		
		switch (_scriptState)
        {
		case RECIPE_SCRIPT_STATE.INIT:
            _setScriptQueueEvents();
            _timer = 1;
            break;
            
		case RECIPE_SCRIPT_STATE.TO_STEP:
            // The subclass writes the expected sender, item and event for _currentRecipeStep into
            // _stepEvent before events are accepted.
            _setSenderAndItem(_isRepeatingStep);
            _setScriptHandleEvents();

            // On a first entry the recipe book highlights the step; on a repeat only the VO
            // replays.
            if (!_isRepeatingStep && !_subStepComplete)
            {
                _recipeBook.recipeSteps[_currentRecipeStep].setStepActive();
            }
            else if (_subStepComplete)
                _subStepComplete = false;

            _playStepStartVO();
            if (!_isRepeatingStep)
				      _playStepStartAnimation();
			break;
			
		case RECIPE_SCRIPT_STATE.FINISH_STEP:
            _setScriptQueueEvents();

            // With TOTAL_STEP_NUM at 3, a step index of 3 or more returns here after queueing
            // events, before recipeSteps is indexed.
            if (_currentRecipeStep > TOTAL_STEP_NUM - 1)
                return;

            // Cuts off any prompt still playing so the finish VO is heard.
            VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);

            // Clearing the repeat flag and the count lets the next step start fresh.
            _isRepeatingStep = false;
            _noInputCount = 0;
	        _recipeBook.recipeSteps[_currentRecipeStep].setStepComplete();
            _playStepFinishVO();
            _playStepFinishAnimation();
			break;
			
		case RECIPE_SCRIPT_STATE.COMPLETE:
            _setScriptQueueEvents();
      
            // Either cookware may be null, so each is checked before its sound is stopped.
            if (_pot != null)
            {
                _pot.stopSFX();
            }

            if (_pan != null)
            {
                _pan.stopSFX();
            }
            
            ConstantsEvent.rewardSticker();
            string recipeVariationString;
            // The selected recipe number from cloud storage, e.g. 2, is logged as the string "2".
            int recipeVariationInteger = SoltaRa.instance.getInt(CLOUD.INT_SELECTED_RECIPE);
            recipeVariationString = recipeVariationInteger.ToString();

			// Analytics event
			ConstantsApp.requestAnalytics().LogEvent(
				"RecipeComplete", new Dictionary<string,string>{
					{"Recipe Number", recipeVariationString}
				});

            recipeVariationString = null;
            break;
		}
	}

    protected override void _update (float dt)
    {
        base._update(dt);

        // A countdown only runs while positive, so it fires once when it reaches zero and stays
        // idle until re-armed.
        if (_timer > 0)
        {
            _timer -= dt;
            if (_timer <= 0)
                _handleTimerComplete();
        }

        if (_inputTimer > 0)
        {
            _inputTimer -= dt;
            if (_inputTimer <= 0)
            {
                _noInputCount++;
                _handleInputTimerUp();
            }
        }
    }

    protected void _onEventResumeFromStickers(WMEvent wmEvent)
    {
        ((WorldRecipes)_world).handleBackButton();
        _setScriptComplete();
    }

    /// <summary>
    /// Example: from step 2 the increment gives 3, which equals TOTAL_STEP_NUM, so COMPLETE is
    /// entered instead of a fourth step.
    /// </summary>
    protected void _goToNextStep(params object[] pParam)
    {
        _currentRecipeStep++;

        if (_currentRecipeStep >= TOTAL_STEP_NUM)
            _setScriptState(RECIPE_SCRIPT_STATE.COMPLETE);
        else
            _setScriptState(RECIPE_SCRIPT_STATE.TO_STEP);
    }

    /// <summary>
    /// FINISH_STEP and COMPLETE have no case, so an expired _timer there does nothing. TO_STEP
    /// reaches this case only if a subclass calls _setTimer, since entering TO_STEP zeroes _timer.
    /// </summary>
    private void _handleTimerComplete()
    {
        switch (_scriptState)
        {
            case RECIPE_SCRIPT_STATE.INIT:
                _setScriptState(RECIPE_SCRIPT_STATE.TO_STEP);
                break;

            case RECIPE_SCRIPT_STATE.TO_STEP:
                _setScriptState(RECIPE_SCRIPT_STATE.FINISH_STEP);
                break;
        }
    }

    /// <summary>
    /// These hooks do nothing by default; subclasses switch on _currentRecipeStep.
    /// </summary>
    protected virtual void _playStepStartVO()
    {}

	protected virtual void _playStepFinishVO ()
    {}

	protected virtual void _playStepStartAnimation ()
    {}

	protected virtual void _playStepFinishAnimation ()
    {}

    protected virtual void _setSenderAndItem(bool isRepeatingStep)
    {}

    /// <summary>
    /// Called when a step expecting STOVE_HEAT_HIGH gets MED or OFF from its sender instead.
    /// </summary>
    protected virtual void _heatStoveToLow() {}

    protected virtual void _turnStoveOff() {}

    protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value)
	{
        // Input outside TO_STEP is ignored and does not restart the input timer.
        if (_scriptState != RECIPE_SCRIPT_STATE.TO_STEP)
            return;

        switch (toySender)
        {
            case TOY_SENDER.FAUCET:
            case TOY_SENDER.OVEN_DOOR:
            case TOY_SENDER.STOVE_SWITCH:
                // A matching sender and event finish the step. A step waiting for high heat sends
                // medium or off from the same sender to the hooks instead.
                if (toySender == _stepEvent.sender && toyEvent == _stepEvent.toyEvent)
                    _setScriptState(RECIPE_SCRIPT_STATE.FINISH_STEP);
                else if (toySender == _stepEvent.sender && _stepEvent.toyEvent == TOY_EVENT.STOVE_HEAT_HIGH && toyEvent == TOY_EVENT.STOVE_HEAT_MED)
                    _heatStoveToLow();
                else if (toySender == _stepEvent.sender && _stepEvent.toyEvent == TOY_EVENT.STOVE_HEAT_HIGH && toyEvent == TOY_EVENT.STOVE_HEAT_OFF)
                    _turnStoveOff();
                break;
        }

        // Any sender event during TO_STEP, matched or not, counts as input and restarts the
        // 10-second countdown.
        _noInputCount = 0;
        _setInputTimer();
    }
    protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
    {
        bool isCorrectable = false;
        if (_scriptState != RECIPE_SCRIPT_STATE.TO_STEP)
            return;

        switch (toySender)
        {
            case TOY_SENDER.STOVE_TOP:
            case TOY_SENDER.CUTTING_BOARD:
                // A match needs sender, item and event all equal. For example, an expected PAN
                // ATTACHED on STOVE_TOP finishes only when the pan itself is attached there.
                if (toySender == _stepEvent.sender && toyItem == _stepEvent.item && toyEvent == _stepEvent.toyEvent)
                {
                    isCorrectable = true;
                    _lastToyRemoved = _stepEvent.item;
                    _setScriptState(RECIPE_SCRIPT_STATE.FINISH_STEP);
                }

                if (!isCorrectable)
                {
                    bool isIncorrectEvent = false;
                    // The same event on another sender is not treated as a mistake and leaves the
                    // step waiting.
                    if (toySender != _stepEvent.sender && toyEvent == _stepEvent.toyEvent)
                        isIncorrectEvent = false;
                    else if (toySender == _stepEvent.sender && toyItem != _stepEvent.item && toyEvent == _stepEvent.toyEvent)
                    {
                        // Placing the pan or pot while the step wants another item is tolerated:
                        // break leaves the switch without a repeat, but the input timer still
                        // restarts below.
                        if ((toyItem == TOY_ITEM.PAN || toyItem == TOY_ITEM.POT) && (_stepEvent.item  != TOY_ITEM.PAN && _stepEvent.item != TOY_ITEM.POT))
                            break;
                        isIncorrectEvent = true;
                    }

                    // A wrong item on the right sender replays the prompt through the repeat path.
                    if (isIncorrectEvent)
                    {
                        _isRepeatingStep = true;
                        _setScriptState(RECIPE_SCRIPT_STATE.TO_STEP);
                    }
                }
                break;
        }

        _noInputCount = 0;
        _setInputTimer();
    }

    /// <summary>
    /// Arms the base countdown; if it expires during TO_STEP, the state moves to FINISH_STEP.
    /// </summary>
    protected void _setTimer(float duration)
    {
        _timer = duration;
    }

    /// <summary>
    /// The params signature lets VO completion callbacks start the countdown once a prompt ends.
    /// </summary>
    protected void _setInputTimer(params object[] pParam)
    {
        _inputTimer = INPUT_TIMER_DURATION;
    }

    /// <summary>
    /// Example: no input after a prompt. The first expiry (count 1, not repeating) replays the
    /// prompt. The second (count 2, repeating) skips to FINISH_STEP. If a wrong item had already
    /// started a repeat, the first expiry (count 1) takes the last branch and replays again.
    /// </summary>
    private void _handleInputTimerUp()
    {
        if (!_isRepeatingStep)
        {
            _isRepeatingStep = true;
            _setScriptState(RECIPE_SCRIPT_STATE.TO_STEP);
        }
        else if (_noInputCount >= 2)
        {
            _setScriptState(RECIPE_SCRIPT_STATE.FINISH_STEP);
        }
        else
        {
            _isRepeatingStep = true;
            _setScriptState(RECIPE_SCRIPT_STATE.TO_STEP);
        }
    }
}
