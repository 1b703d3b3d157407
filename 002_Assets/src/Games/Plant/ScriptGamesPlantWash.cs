/*
 * Runs a three-step plant game: the target food goes on the cutting board, is washed under the
 * faucet, then returns to the cutting board after a plate drops. Steps 1 and 3 judge ATTACHED item
 * events on CUTTING_BOARD against _plantToyItem. Step 2 is answered by the faucet sender instead.
 * Turning the faucet ON, or having it on already at the initial check, washes the food and sets
 * CORRECT. While step 2 waits, an arrow sprite on the faucet pops in again every four seconds,
 * driven by _update, until the faucet turns on.
 */
using UnityEngine;
public class ScriptGamesPlantWash : ScriptGamesPlant{
    /// <summary>
    /// Seconds between repeated pop-ins of the faucet arrow while step 2 waits.
    /// </summary>
    private const float _ARROW_PULSE_TIME = 4f;
    private SpriteElement _faucetArrow;
    /// <summary>
    /// Counts down to the next arrow pulse; it only runs while _isCheckingStep2 is true and the
    /// value is above zero.
    /// </summary>
    private float _arrowPulseTimer;
    /// <summary>
    /// Set when step 2's instruction timer ends and cleared when the faucet turns on; it gates the
    /// arrow pulse in _update.
    /// </summary>
    private bool _isCheckingStep2;

    public ScriptGamesPlantWash(WorldGamesPlant pWorld) : base(pWorld){
        _arrowPulseTimer = 0;
        _isCheckingStep2 = false;
        // The arrow is added to the faucet once and stays hidden until step 2's instruction has
        // finished.
        _faucetArrow = _world.faucet.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.ui_appnav_skip, "Element", 115, 5, -1f, 0, 0, -155, 0.6f, 0, 0 ,0));
        _faucetArrow.visible = false;
    }// ScriptGamesPlantWash()
    /// <summary>
    /// Clears the arrow reference after the base disposal.
    /// </summary>
    public override void dispose(){
        base.dispose();
        _faucetArrow = null;
    }// dispose()
    
    /// <summary>
    /// Once step 2 starts waiting, the timer is 4. With 0.02 s frames it reaches zero after 200
    /// frames; the arrow then pops in again and the timer resets to 4. Pulses repeat until
    /// _isCheckingStep2 is cleared.
    /// </summary>
    protected override void _update(float dt){
        base._update(dt);
        if(_isCheckingStep2 && _arrowPulseTimer > 0){
            _arrowPulseTimer -= dt;
            if(_arrowPulseTimer <= 0){
                WMTweenUtils.easePopIn(_faucetArrow, _world.getTweener(), 0.3f, 0.6f, 0.4f);
                _arrowPulseTimer = _ARROW_PULSE_TIME;
            }
        }
    }// _update()
    
    protected override void _onSetStateGiveInstruction(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: _world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD); _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0, -30, -0.1f); _timer = 2;break;
        // STEP_2 calls _setScriptQueueEvents before showing the faucet washing the target food,
        // and its timer end starts the arrow prompt.
        case SCRIPT_STEP.STEP_2: _setScriptQueueEvents(); _world.setStateHardware(STATE_HARDWARE.FAUCET); _world.faucet.washFood(_plantToyItem); _timer = 2;break;
        // STEP_3 calls _setScriptHandleEvents, turns the faucet off and fades the board food. It
        // then stages the cutting board and plate and shows the food bouncing again.
        case SCRIPT_STEP.STEP_3: _setScriptHandleEvents(); _world.faucet.turnOff(); _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).leaveFadeOut(); _world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD); _plate.enterDrop(); _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0, -30, -0.1f); _timer = 2;break;
        }
    }// _onSetStateGiveInstruction()
    
    /// <summary>
    /// A step already met at the check is passed at once. Steps 1 and 3 look for the target tag on
    /// CUTTING_BOARD, and step 2 reads ToyManager.instance.isFaucetOn. Otherwise the step waits in
    /// ACCEPT_INPUT.
    /// </summary>
    protected override void _onSetStateInitialCheck(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: 
            if(ToyManager.instance.isTagConnected(_plantToyItem,TOY_SENDER.CUTTING_BOARD)){
                Food food = _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem));
                food.enterBounceScale(0,-30,-0.1f);
                _setScriptState(SCRIPT_STATE.CORRECT);
            }else{
                _setScriptState(SCRIPT_STATE.ACCEPT_INPUT);
            }
        break;
        case SCRIPT_STEP.STEP_2: 
            if(ToyManager.instance.isFaucetOn){
                _world.faucet.washFood(_plantToyItem);
                _setScriptState(SCRIPT_STATE.CORRECT);
            }else{
                _setScriptState(SCRIPT_STATE.ACCEPT_INPUT);
            }
        break;
        case SCRIPT_STEP.STEP_3: 
            if(ToyManager.instance.isTagConnected(_plantToyItem,TOY_SENDER.CUTTING_BOARD)){
                Food food = _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem));
                food.enterBounceScale(0,-30,-0.1f);
                _setScriptState(SCRIPT_STATE.CORRECT);
            }else{
                _setScriptState(SCRIPT_STATE.ACCEPT_INPUT);
            }
        break;
        }
    }// _onSetStateInitialCheck()
    
    /// <summary>
    /// Runs the same per-step cleanup as after a wrong answer before the hint is given.
    /// </summary>
    protected override void _onSetStatePreHint(SCRIPT_STEP pStep){
        _cleanUpAfterIncorrectInput(pStep);
    }// _onSetStatePreHint()
    
    /// <summary>
    /// The step-2 hint replays the washing animation rather than placing a food on a hardware
    /// surface.
    /// </summary>
    protected override void _onSetStateGiveHint(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: 
            _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0,-30,-0.1f);
        break;
        case SCRIPT_STEP.STEP_2: 
            _world.faucet.washFood(_plantToyItem);
        break;
        case SCRIPT_STEP.STEP_3: 
            _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0,-30,-0.1f);
        break;
        }
    }// _onSetStateGiveHint()
    
    /// <summary>
    /// Chooses the step from the _step field; step 2 also turns the faucet off after fading the
    /// cutting-board foods.
    /// </summary>
    protected override void _onSetStatePostHint(SCRIPT_STEP pStep){
        switch(_step){
        case SCRIPT_STEP.STEP_1: removeAllFoodsFade(_world.cuttingBoard);break;
        case SCRIPT_STEP.STEP_2: removeAllFoodsFade(_world.cuttingBoard); _world.faucet.turnOff();break;
        case SCRIPT_STEP.STEP_3: removeAllFoodsFade(_world.cuttingBoard);break;
        }
    }// _onSetStatePostHint()
    
    /// <summary>
    /// For step 2 this turns the faucet off and starts the arrow prompt: the arrow becomes visible
    /// and pops in, and the 4-second pulse timer in _update begins.
    /// </summary>
    protected override void _handleTimerCompleteGiveInstuction(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: removeAllFoodsFade(_world.cuttingBoard);break;
        case SCRIPT_STEP.STEP_2: 
            _world.faucet.turnOff();
            _faucetArrow.visible = true;
            WMTweenUtils.easePopIn(_faucetArrow, _world.getTweener(), 0.4f, 0.6f, 0.5f);
            _isCheckingStep2 = true;
            _arrowPulseTimer = _ARROW_PULSE_TIME;
        break;
        case SCRIPT_STEP.STEP_3: removeAllFoodsFade(_world.cuttingBoard);break;
        }
    }// _handleTimerCompleteGiveInstuction()
    
    /// <summary>
    /// This class's step-2 checks only ever set CORRECT, so only steps 1 and 3 fling wrong foods
    /// off the cutting board.
    /// </summary>
    protected override void _cleanUpAfterIncorrectInput(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: removeAllFoodsFling(_world.cuttingBoard);break;
        case SCRIPT_STEP.STEP_2: break;
        case SCRIPT_STEP.STEP_3: removeAllFoodsFling(_world.cuttingBoard);break;
        }
    }// _cleanUpAfterIncorrectInput()
    
    /// <summary>
    /// Sender events are judged only in step 2, where the faucet is the input, and only in
    /// ACCEPT_INPUT. They are always forwarded to the base handler.
    /// </summary>
    protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value){
        switch(_state){
        case SCRIPT_STATE.ACCEPT_INPUT:
            switch(_step){
            case SCRIPT_STEP.STEP_1: break;
            case SCRIPT_STEP.STEP_2: _checkStep2Sender(toySender, toyEvent, value); break;
            case SCRIPT_STEP.STEP_3: break;
            }
            break;
        }
        base._handleScriptStepSender(toySender, toyEvent, value);
    }
    

    /// <summary>
    /// Item events are judged only in ACCEPT_INPUT, routed to the current step's checker, then
    /// forwarded to the base handler.
    /// </summary>
    protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value){
        switch(_state){
        case SCRIPT_STATE.ACCEPT_INPUT:
            switch(_step){
            case SCRIPT_STEP.STEP_1: _checkStep1Item(toySender, toyItem, toyEvent, value); break;
            case SCRIPT_STEP.STEP_2: _checkStep2Item(toySender, toyItem, toyEvent, value); break;
            case SCRIPT_STEP.STEP_3: _checkStep3Item(toySender, toyItem, toyEvent, value); break;
            }
            break;
        }
        base._handleScriptStepItem(toySender, toyItem, toyEvent, value);
    }// _handleScriptStepItem()
    
    /// <summary>
    /// On an ATTACHED event on CUTTING_BOARD with any of the ten listed items, the food is shown,
    /// then the state is set to CORRECT if it is the target and INCORRECT otherwise. Anything else
    /// is ignored.
    /// </summary>
    private void _checkStep1Item(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value){
        switch(toySender){
        case TOY_SENDER.CUTTING_BOARD:
            switch(toyEvent){
            case TOY_EVENT.ATTACHED:
                switch(toyItem){
                case TOY_ITEM.TOMATO:
                case TOY_ITEM.APPLE:
                case TOY_ITEM.CARROT:
                case TOY_ITEM.CORN:
                case TOY_ITEM.BROCCOLI:
                case TOY_ITEM.EGG:
                case TOY_ITEM.CHEESE:
                case TOY_ITEM.PIZZA:
                case TOY_ITEM.BURGER:
                case TOY_ITEM.PIE:
                    Food food = _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(toyItem));
                    food.enterBounceScale(0,-30,-0.1f);
                    if(toyItem == _plantToyItem){
                        _setScriptState(SCRIPT_STATE.CORRECT);
                    }else{
                        _setScriptState(SCRIPT_STATE.INCORRECT);
                    }
                    break;
                }break;
            }
        break;
        }
    }// _checkStep1Item()
    
    /// <summary>
    /// Step 2 is answered through _checkStep2Sender, so item events leave the state as it is.
    /// </summary>
    private void _checkStep2Item(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value){}
    
    /// <summary>
    /// Only a FAUCET ON event counts; any other faucet event or sender changes nothing, and the
    /// arrow keeps pulsing.
    /// </summary>
    private void _checkStep2Sender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value){
        switch(toySender){
        case TOY_SENDER.FAUCET:
            switch(toyEvent){
            case TOY_EVENT.ON:
                _world.faucet.washFood(_plantToyItem);
                // The arrow pops out and the pulse flag is cleared before CORRECT is set, so
                // _update stops bringing it back.
                WMTweenUtils.easePopOut(_faucetArrow, _world.getTweener(), 0.4f);
                _isCheckingStep2 = false;
                _setScriptState(SCRIPT_STATE.CORRECT);
                break;
            }break;
        }
    }
    
    /// <summary>
    /// STEP_3 repeats the STEP_1 rule on the cutting board after the plate has dropped.
    /// </summary>
    private void _checkStep3Item(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value){
        switch(toySender){
        case TOY_SENDER.CUTTING_BOARD:
            switch(toyEvent){
            case TOY_EVENT.ATTACHED:
                switch(toyItem){
                case TOY_ITEM.TOMATO:
                case TOY_ITEM.APPLE:
                case TOY_ITEM.CARROT:
                case TOY_ITEM.CORN:
                case TOY_ITEM.BROCCOLI:
                case TOY_ITEM.EGG:
                case TOY_ITEM.CHEESE:
                case TOY_ITEM.PIZZA:
                case TOY_ITEM.BURGER:
                case TOY_ITEM.PIE:
                    Food food = _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(toyItem));
                    food.enterBounceScale(0,-30,-0.1f);
                    if(toyItem == _plantToyItem){
                        _setScriptState(SCRIPT_STATE.CORRECT);
                    }else{
                        _setScriptState(SCRIPT_STATE.INCORRECT);
                    }
                    break;
                }break;
            }
        break;
        }
    }
}// ScriptGamesPlantWash
/// <summary>
/// Apple wash variant; hint 1 and hint 3 share one dialog animation.
/// </summary>
public class ScriptGamesPlantWashApple : ScriptGamesPlantWash{
    public ScriptGamesPlantWashApple(WorldGamesPlant pWorld) : base(pWorld){}
    
    protected override TOY_ITEM _plantToyItem {get{return TOY_ITEM.APPLE;}}
    protected override SPINE_ANIM _hint1Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_151;}}
    protected override SPINE_ANIM _hint2Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_157;}}
    protected override SPINE_ANIM _hint3Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_151;}}
}//ScriptGamesPlantWashApple
/// <summary>
/// Broccoli wash variant, with the same hint pattern.
/// </summary>
public class ScriptGamesPlantWashBroccoli : ScriptGamesPlantWash{
    public ScriptGamesPlantWashBroccoli(WorldGamesPlant pWorld) : base(pWorld){}
    
    protected override TOY_ITEM _plantToyItem {get{return TOY_ITEM.BROCCOLI;}}
    protected override SPINE_ANIM _hint1Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_155;}}
    protected override SPINE_ANIM _hint2Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_161;}}
    protected override SPINE_ANIM _hint3Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_155;}}
}//ScriptGamesPlantWashBroccoli
