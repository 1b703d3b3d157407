/*
 * Runs one round of a toddler game as a state machine: a toy attached to the cutting board counts
 * as correct only if it is the item mapped from _missingCB.stateFoods[2]. The constructor passes
 * straight through NONE and START into ACCEPT_GUESSES. There, _handleScriptStepItem judges each
 * attach, and _update counts down an inactivity window of _INPUT_TIME. State changes happen in
 * three ways: at once inside _setScriptState, when the one-shot _timer expires in _update, or
 * through VO queue callbacks (_hint, _goBackToCuttingboards). A judged attach ends by calling the
 * world's handleCorrectAnswer or handleIncorrectAnswer.
 */
using UnityEngine;

public class ScriptGamesMissingToddler : Script
{
    /// <summary>
    /// Inactivity limit, in the units of dt. Entering ACCEPT_GUESSES, and each DETACHED event while
    /// in it, restarts _lastInputTimer at this value.
    /// </summary>
    private const float _INPUT_TIME = 20.0f;
    protected _SCRIPT_STATE _state;
    /// <summary>
    /// Cutting-board model taken from the world. Its stateFoods[2] names the item that every check,
    /// reveal, VO and exit animation in this class uses.
    /// </summary>
    private MissingCuttingboard _missingCB;
    /// <summary>
    /// Name VO set by _isItemMissingState on a match and queued in CORRECT. It stays NONE until a
    /// match, and then CORRECT skips it.
    /// </summary>
    private SOUND _itemName;
    /// <summary>
    /// One-shot countdown. When it crosses zero, _update runs the follow-up step of the current
    /// state; for example, CORRECT sets 2, so SHOW_CORRECT_GUESS starts after 2 units of dt.
    /// </summary>
    private float _timer;
    /// <summary>
    /// Inactivity countdown for ACCEPT_GUESSES. LACK_OF_INPUT_CLUE forces it to 0, and CLUE reads
    /// that to go back to guessing rather than report a wrong answer.
    /// </summary>
    private float _lastInputTimer;
    /// <summary>
    /// Result of the last judged attach. TO_CUTTING_BOARD and SHOW_CORRECT_GUESS branch on it, so
    /// it must hold until the world has been told.
    /// </summary>
    private bool _incorrect;
    /// <summary>
    /// Gate for judging attaches in ACCEPT_GUESSES; while it is false, those events are ignored.
    /// </summary>
    private bool _canDetectItems;

    public ScriptGamesMissingToddler( WorldGamesMissingToddler pWorld ) : base( pWorld )
    {
        _setScriptState( _SCRIPT_STATE.NONE );
        _missingCB = ((WorldGamesMissingToddler)_world).getMissingCuttingboard();
        _itemName = SOUND.NONE;
        _canDetectItems = true;
        _incorrect = false;
        _timer = 0;
        _lastInputTimer = _INPUT_TIME;
    }

    public override void dispose()
    {
        base.dispose();
        // Methods that dereference _missingCB would throw a NullReferenceException if they ran
        // after this.
        _missingCB = null;
    }

    /// <summary>
    /// Stores the state first, then runs its entry actions. Several cases call this method again,
    /// so _state ends at the innermost state; code added after a nested call in a case would run
    /// with _state already changed.
    /// </summary>
    protected void _setScriptState( _SCRIPT_STATE pState )
    {
        _state = pState;
        switch( _state )
        {
            case _SCRIPT_STATE.NONE:
                _world.setStateHardware( STATE_HARDWARE.NONE );
                _setScriptState( _SCRIPT_STATE.START );
                break;
            case _SCRIPT_STATE.START:
                ((WorldGamesMissingToddler)_world).enterCuttingboards();
                _setScriptState( _SCRIPT_STATE.ACCEPT_GUESSES );
                break;
            case _SCRIPT_STATE.ACCEPT_GUESSES:
                ConstantsEvent.fireEvent( EVENT.SHOW_SKIP );
                // Every entry into guessing restarts the inactivity window, including the return
                // from an inactivity clue.
                _lastInputTimer = _INPUT_TIME;
                break;
            case _SCRIPT_STATE.TO_CUTTING_BOARD:
                ((WorldGamesMissingToddler)_world).leaveCuttingboards();
                // After 0.8 units, _update picks INCORRECT_CUTTING_BOARD or CORRECT from
                // _incorrect. This state is reached here only from INCORRECT's default branch,
                // where _incorrect is true.
                _timer = 0.8f;
                break;
            case _SCRIPT_STATE.CORRECT:
                ConstantsEvent.fireEvent( EVENT.HIDE_SKIP );
                // If no match has set _itemName, only the reward VO is queued.
                if( _itemName != SOUND.NONE )
                {
                    VOManager.instance.queueClip( _itemName, VO_QUEUE_ID.WHATS_MISSING );
                }
                VOManager.instance.queueClip( ConstantsVO.getRewardListVO(), VO_QUEUE_ID.WHATS_MISSING );
                ConstantsLocalization.playSound( SOUND.A_correct, 0.5f, 1.0f, true, false );
                _missingCB.enterMissingFood();
                _timer = 2;
                break;
            case _SCRIPT_STATE.INCORRECT:
                ConstantsEvent.fireEvent( EVENT.HIDE_SKIP );
                ConstantsLocalization.playSound( SOUND.A_incorrect, 0.4f, 1.0f, true, false );
                // Worked cases: a count of 0 or 1 queues VO_149 and enters CLUE, so the wrong
                // answer is reported after the hint. A count of 2 or more goes to
                // TO_CUTTING_BOARD, which puts the stateFoods[2] item on the cutting board with
                // its VO.
                switch( ((WorldGamesMissingToddler)_world ).getIncorrectNumber() )
                {
                    case 0: case 1:
                        VOManager.instance.queueClip( SOUND.VO_149, VO_QUEUE_ID.WHATS_MISSING );
                        _setScriptState( _SCRIPT_STATE.CLUE );
                        break;
                    default:
                        _setScriptState( _SCRIPT_STATE.TO_CUTTING_BOARD );
                        break;
                }
                break;
            case _SCRIPT_STATE.INCORRECT_CUTTING_BOARD:
                // No _timer is set here. The callback on the VO_204 clip is what moves on to
                // SHOW_CORRECT_GUESS.
                _world.setStateHardware( STATE_HARDWARE.CUTTINGBOARD );
                TOY_ITEM item = _missingCB.getToyItem( _missingCB.stateFoods[2] );
                _enterItemOnCuttingBoard( item );
                VOManager.instance.queueClip( _getMissingItemVO(), VO_QUEUE_ID.WHATS_MISSING );
                VOManager.instance.queueClip( SOUND.VO_204, VO_QUEUE_ID.WHATS_MISSING, 1.0f, _goBackToCuttingboards );
                break;
            case _SCRIPT_STATE.SHOW_CORRECT_GUESS:
                // Undoes the CUTTINGBOARD hardware state set by INCORRECT_CUTTING_BOARD; in any
                // other hardware state it is left unchanged.
                if( WorldMode.currentHardwareState == STATE_HARDWARE.CUTTINGBOARD )
                {
                    _world.setStateHardware( STATE_HARDWARE.NONE );
                }
                ((WorldGamesMissingToddler)_world).enterCuttingboards();
                _missingCB.circleMissingSpot();
                // After 2 units, _update removes the item from the board and reports correct or
                // incorrect according to _incorrect.
                _timer = 2.0f;
                break;
            case _SCRIPT_STATE.CLUE:
                // _hint is the callback of VO_150. It starts the 3-unit _timer whose expiry
                // decides where CLUE goes.
                VOManager.instance.queueClip( SOUND.VO_150, VO_QUEUE_ID.WHATS_MISSING, 1.0f, _hint );
                break;
            case _SCRIPT_STATE.LACK_OF_INPUT_CLUE:
                ConstantsEvent.fireEvent( EVENT.HIDE_SKIP );
                ConstantsLocalization.playSound( SOUND.A_attention, 1.0f, 1.0f, true, false );
                // After 1.5 units, _update zeroes _lastInputTimer, queues two prompts and enters
                // CLUE.
                _timer = 1.5f;
                break;
        }
    }

    /// <summary>
    /// Runs the one-shot _timer first, then the inactivity countdown. A state entered this frame by
    /// an expiring _timer (CLUE back into ACCEPT_GUESSES) therefore also has its fresh window
    /// reduced by dt in the same frame.
    /// </summary>
    protected override void _update( float dt )
    {
        if( _timer > 0 )
        {
            _timer -= dt;
            // Acts once, on the frame the countdown crosses zero; cases that are empty do nothing.
            if( _timer <= 0 )
            {
                switch( _state )
                {
                    case _SCRIPT_STATE.NONE:
                        break;
                    case _SCRIPT_STATE.START:
                        break;
                    case _SCRIPT_STATE.ACCEPT_GUESSES:
                        break;
                    case _SCRIPT_STATE.TO_CUTTING_BOARD:
                        if( _incorrect )
                        {
                            _setScriptState( _SCRIPT_STATE.INCORRECT_CUTTING_BOARD );
                        }
                        else
                        {
                            _setScriptState( _SCRIPT_STATE.CORRECT );
                        }
                        break;
                    case _SCRIPT_STATE.CORRECT:
                        _setScriptState( _SCRIPT_STATE.SHOW_CORRECT_GUESS );
                        break;
                    case _SCRIPT_STATE.INCORRECT:
                        ((WorldGamesMissingToddler)_world).handleIncorrectAnswer();
                        break;
                    case _SCRIPT_STATE.SHOW_CORRECT_GUESS:
                        // Removes the stateFoods[2] item from the cutting board before the world
                        // is told the result.
                        _leaveItemOnCuttingBoard();
                        if( !_incorrect )
                        {
                            ((WorldGamesMissingToddler)_world).handleCorrectAnswer();
                        }
                        else
                        {
                            ((WorldGamesMissingToddler)_world).handleIncorrectAnswer();
                        }
                        break;
                    case _SCRIPT_STATE.CLUE:
                        // Worked case: inactivity set _lastInputTimer to 0, so the hint ends in
                        // ACCEPT_GUESSES with a fresh window. After a wrong attach it is still
                        // positive, because attaches are judged only before it expires, so the
                        // world handles the wrong answer instead.
                        if( _lastInputTimer <= 0 )
                        {
                            _setScriptState( _SCRIPT_STATE.ACCEPT_GUESSES );
                        }
                        else
                        {
                            ((WorldGamesMissingToddler)_world).handleIncorrectAnswer();
                        }
                        break;
                    case _SCRIPT_STATE.LACK_OF_INPUT_CLUE:
                        _lastInputTimer = 0;
                        VOManager.instance.queueClip( SOUND.VO_135, VO_QUEUE_ID.WHATS_MISSING );
                        VOManager.instance.queueClip( SOUND.VO_321, VO_QUEUE_ID.WHATS_MISSING );
                        _setScriptState( _SCRIPT_STATE.CLUE );
                        break;
                    case _SCRIPT_STATE.INCORRECT_CUTTING_BOARD:
                        ConstantsEvent.characterLeave( CHARACTER.CARROT );
                        _goBackToCuttingboards();
                        break;
                }
            }
        }
        // Worked example: with no DETACHED event, once the window's worth of dt has passed the
        // countdown reaches zero and LACK_OF_INPUT_CLUE begins. The state then leaves
        // ACCEPT_GUESSES, so this fires once per entry.
        if( _state == _SCRIPT_STATE.ACCEPT_GUESSES )
        {
            if( _lastInputTimer > 0 )
            {
                _lastInputTimer -= dt;
                if( _lastInputTimer <= 0 )
                {
                    _setScriptState( _SCRIPT_STATE.LACK_OF_INPUT_CLUE );
                }
            }
        }
    }

    /// <summary>
    /// Takes params object[] so it can be passed as the callback of the VO_204 clip; it ignores the
    /// arguments.
    /// </summary>
    private void _goBackToCuttingboards( params object[] pParams )
    {
        _setScriptState( _SCRIPT_STATE.SHOW_CORRECT_GUESS );
    }

    /// <summary>
    /// Callback of VO_150: circles the missing spot, plays a ding and starts a 3-unit _timer, whose
    /// expiry CLUE handles in _update.
    /// </summary>
    protected void _hint( params object[] pParams )
    {
        _missingCB.circleMissingSpot();
        ConstantsLocalization.playSound( SOUND.A_ding, 1.0f, 1.0f, true, false );
        _timer = 3.0f;
    }

    /// <summary>
    /// Any DETACHED event, from any sender, restarts the inactivity window before the state check.
    /// Only ATTACHED events from the cutting board in ACCEPT_GUESSES are judged: a match goes to
    /// CORRECT, and anything else sets _incorrect and goes to INCORRECT.
    /// </summary>
    protected override void _handleScriptStepItem ( TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pValue)
    {
        switch( pEvent )
        {
            case TOY_EVENT.DETACHED:
                if( _state == _SCRIPT_STATE.ACCEPT_GUESSES )
                {
                    _lastInputTimer = _INPUT_TIME;
                }
                break;
        }
        switch( _state )
        {
            case _SCRIPT_STATE.ACCEPT_GUESSES:
                if( _canDetectItems )
                {
                    switch( pSender )
                    {
                        case TOY_SENDER.CUTTING_BOARD:
                            switch( pEvent )
                            {
                                case TOY_EVENT.ATTACHED:
                                    // Cleared before the check so a true value left from an
                                    // earlier attach cannot steer TO_CUTTING_BOARD or
                                    // SHOW_CORRECT_GUESS.
                                    _incorrect = false;
                                    bool correct = false;
                                    if( _isItemMissingState( pItem ) )
                                    {
                                        correct = true;
                                    }
                                    if( !correct )
                                    {
                                        _incorrect = true;
                                        _setScriptState( _SCRIPT_STATE.INCORRECT );
                                    }
                                    else
                                    {
                                        _setScriptState( _SCRIPT_STATE.CORRECT );
                                    }
                                    break;
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sender-only events do nothing in every state, since the switch has only an empty NONE case.
    /// </summary>
    protected override void _handleScriptStepSender( TOY_SENDER toySender, TOY_EVENT toyEvent, float value )
    {
        switch( _state )
        {
            case _SCRIPT_STATE.NONE:
                break;
        }
    }

    /// <summary>
    /// Returns true only when the toy equals the item for stateFoods[2] and is also one of the
    /// listed cases. As a side effect it stores that item's name VO in _itemName for CORRECT; a
    /// matching toy that is not listed returns false and is judged wrong.
    /// </summary>
    private bool _isItemMissingState( TOY_ITEM toy )
    {
        if( toy == _missingCB.getToyItem( _missingCB.stateFoods[2] ) )
        {
            switch( toy )
            {
                case TOY_ITEM.APPLE:
                    _itemName = SOUND.VO_022;
                    return true;
                case TOY_ITEM.BROCCOLI:
                    _itemName = SOUND.VO_024;
                    return true;
                case TOY_ITEM.BURGER:
                    _itemName = SOUND.VO_027;
                    return true;
                case TOY_ITEM.CARROT:
                    _itemName = SOUND.VO_023;
                    return true;
                case TOY_ITEM.CHEESE:
                    _itemName = SOUND.VO_029;
                    return true;
                case TOY_ITEM.CORN:
                    _itemName = SOUND.VO_025;
                    return true;
                case TOY_ITEM.EGG:
                    _itemName = SOUND.VO_030;
                    return true;
                case TOY_ITEM.PAN:
                    _itemName = SOUND.VO_179;
                    return true;
                case TOY_ITEM.PIE:
                    _itemName = SOUND.VO_032;
                    return true;
                case TOY_ITEM.PIZZA:
                    _itemName = SOUND.VO_031;
                    return true;
                case TOY_ITEM.POT:
                    _itemName = SOUND.VO_180;
                    return true;
                case TOY_ITEM.TOMATO:
                    _itemName = SOUND.VO_028;
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pan and pot drop in with enterDrop, the other listed items bounce-scale in, and an unlisted
    /// item shows nothing.
    /// </summary>
    private void _enterItemOnCuttingBoard( TOY_ITEM item )
    {
        switch( item )
        {
        case TOY_ITEM.APPLE:
            _world.cuttingBoard.requestApple().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.BROCCOLI:
            _world.cuttingBoard.requestBroccoli().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.BURGER:
            _world.cuttingBoard.requestBurger().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.CARROT:
            _world.cuttingBoard.requestCarrot().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.CHEESE:
            _world.cuttingBoard.requestCheese().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.CORN:
            _world.cuttingBoard.requestCorn().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.EGG:
            _world.cuttingBoard.requestEgg().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.PAN:
            _world.cuttingBoard.requestPan().enterDrop( 0, -100, -0.1f, 1, true );
            break;
        case TOY_ITEM.PIE:
            _world.cuttingBoard.requestPie().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.PIZZA:
            _world.cuttingBoard.requestPizza().enterBounceScale( 0, 0, 0, 1, true );
            break;
        case TOY_ITEM.POT:
            _world.cuttingBoard.requestPot().enterDrop( 0, -100, -0.1f, 1, true );
            break;
        case TOY_ITEM.TOMATO:
            _world.cuttingBoard.requestTomato().enterBounceScale( 0, 0, 0, 1, true );
            break;
        }
    }

    /// <summary>
    /// Exit animation for the stateFoods[2] item: apple lifts out, pan and pot lift, the rest scale
    /// down. An unlisted item is left as it is.
    /// </summary>
    private void _leaveItemOnCuttingBoard()
    {
        switch( _missingCB.getToyItem( _missingCB.stateFoods[2] ) )
        {
        case TOY_ITEM.APPLE:
            _world.cuttingBoard.requestApple().leaveLiftOut();
            break;
        case TOY_ITEM.BROCCOLI:
            _world.cuttingBoard.requestBroccoli().leaveScaleDown();
            break;
        case TOY_ITEM.BURGER:
            _world.cuttingBoard.requestBurger().leaveScaleDown();
            break;
        case TOY_ITEM.CARROT:
            _world.cuttingBoard.requestCarrot().leaveScaleDown();
            break;
        case TOY_ITEM.CHEESE:
            _world.cuttingBoard.requestCheese().leaveScaleDown();
            break;
        case TOY_ITEM.CORN:
            _world.cuttingBoard.requestCorn().leaveScaleDown();
            break;
        case TOY_ITEM.EGG:
            _world.cuttingBoard.requestEgg().leaveScaleDown();
            break;
        case TOY_ITEM.PAN:
            _world.cuttingBoard.requestPan().leaveLift();
            break;
        case TOY_ITEM.PIE:
            _world.cuttingBoard.requestPie().leaveScaleDown();
            break;
        case TOY_ITEM.PIZZA:
            _world.cuttingBoard.requestPizza().leaveScaleDown();
            break;
        case TOY_ITEM.POT:
            _world.cuttingBoard.requestPot().leaveLift();
            break;
        case TOY_ITEM.TOMATO:
            _world.cuttingBoard.requestTomato().leaveScaleDown();
            break;
        }
    }

    /// <summary>
    /// Reveal VO for stateFoods[2]. Any value without a case gives SOUND.NONE, which
    /// INCORRECT_CUTTING_BOARD still passes to queueClip.
    /// </summary>
    private SOUND _getMissingItemVO()
    {
        switch( _missingCB.stateFoods[2] )
        {
        case STATE_FOOD.APPLE:
            return SOUND.VO_189;
        case STATE_FOOD.BROCCOLI:
            return SOUND.VO_190;
        case STATE_FOOD.BURGER:
            return SOUND.VO_194;
        case STATE_FOOD.CARROT:
            return SOUND.VO_191;
        case STATE_FOOD.CHEESE:
            return SOUND.VO_196;
        case STATE_FOOD.CORN:
            return SOUND.VO_192;
        case STATE_FOOD.EGG:
            return SOUND.VO_197;
        case STATE_FOOD.PIE:
            return SOUND.VO_199;
        case STATE_FOOD.PIZZA:
            return SOUND.VO_198;
        case STATE_FOOD.TOMATO:
            return SOUND.VO_195;
        default:
            return SOUND.NONE;
        }
    }

    /// <summary>
    /// Stops the WHATS_MISSING queue, the one that every clip queued by this class uses.
    /// </summary>
    private void _stopVO()
    {
        VOManager.instance.stopQueue( VO_QUEUE_ID.WHATS_MISSING );
    }

    /// <summary>
    /// Round states. Within this class, NONE and START are only passed through during the
    /// constructor cascade.
    /// </summary>
    protected enum _SCRIPT_STATE
    {
        NONE,
        START,
        ACCEPT_GUESSES,
        TO_CUTTING_BOARD,
        CORRECT,
        INCORRECT,
        INCORRECT_CUTTING_BOARD,
        SHOW_CORRECT_GUESS,
        CLUE,
        LACK_OF_INPUT_CLUE
    }
}
