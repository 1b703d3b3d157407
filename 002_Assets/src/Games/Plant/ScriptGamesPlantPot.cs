/*
 * Runs a three-step plant game played with physical toy tags. The target food goes on the cutting
 * board, then on the stove top where a pot of water boils, then on the cutting board again after a
 * plate drops. Each step's instruction stages the hardware and shows the target food. The initial
 * check sets CORRECT at once if the target tag is already on the required sender; otherwise the
 * step waits in ACCEPT_INPUT. There, attach events go to the step's checker, which shows the
 * attached food and compares it with _plantToyItem. Each nested subclass fixes the target item and
 * its hint dialogs.
 */
using UnityEngine;
/// <summary>
/// Holds the step behaviour shared by every pot variant; subclasses supply only _plantToyItem and
/// the three hint dialog animations.
/// </summary>
public class ScriptGamesPlantPot : ScriptGamesPlant{
    public ScriptGamesPlantPot(WorldGamesPlant pWorld) : base(pWorld){}
    
    /// <summary>
    /// Stages each step and sets _timer to 2; when that timer finishes,
    /// _handleTimerCompleteGiveInstuction clears the food shown here. In STEP_2, requestPot() is
    /// called separately to place the pot, set its z to -0.2, and boil water in it, and the burner
    /// is switched to high before the food splashes in.
    /// </summary>
    protected override void _onSetStateGiveInstruction(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: _world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD); _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0,-30,-0.1f); _timer = 2;break;
        case SCRIPT_STEP.STEP_2: _world.setStateHardware(STATE_HARDWARE.STOVE); _world.stove.requestPot().enterAppear(0, -65, 1); _world.stove.requestPot().z = -0.2f;_world.stove.requestPot().boil(PotCookware.POT_SKIN.WATER); _world.stove.switchToHigh(); _getFoodFromFoodState(_world.stove, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterSplash(0, 50); _timer = 2;break;
        // STEP_3 turns the stove off and marks the pot filled before switching back to the cutting
        // board and dropping the plate.
        case SCRIPT_STEP.STEP_3: _world.stove.switchToOff(); _world.stove.requestPot().setFilled(); _world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD); _plate.enterDrop(); _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0,-30,-0.1f); _timer = 2;break;
        }
    }
    
    /// <summary>
    /// A player who left the target tag on the required sender passes the step without a new
    /// attach: the food animation plays and the state goes straight to CORRECT. Only the target
    /// item is checked, so a different item resting there still leads to ACCEPT_INPUT.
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
        
        // STEP_2 checks the tag on STOVE_TOP and answers with a splash, where steps 1 and 3 use
        // the cutting board and a bounce.
        case SCRIPT_STEP.STEP_2: 
            if(ToyManager.instance.isTagConnected(_plantToyItem,TOY_SENDER.STOVE_TOP)){
                _getFoodFromFoodState(_world.stove, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterSplash(0, 50);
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
    }
    
    /// <summary>
    /// Before a hint, wrong foods are cleared with the same per-step cleanup used after incorrect
    /// input.
    /// </summary>
    protected override void _onSetStatePreHint(SCRIPT_STEP pStep){
        _cleanUpAfterIncorrectInput(pStep);
    }
    
    /// <summary>
    /// Replays the target food's animation on the step's hardware as the visual part of the hint.
    /// </summary>
    protected override void _onSetStateGiveHint(SCRIPT_STEP pStep){
        switch(pStep){
            
        case SCRIPT_STEP.STEP_1: 
            _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0,-30,-0.1f);
        break;
		
        case SCRIPT_STEP.STEP_2: 
            _getFoodFromFoodState(_world.stove, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterSplash(0, 50);
        break;
		
        case SCRIPT_STEP.STEP_3: 
            _getFoodFromFoodState(_world.cuttingBoard, ConstantsKitchen.getStateFoodFromToyItem(_plantToyItem)).enterBounceScale(0,-30,-0.1f);
        break;
		
        }
    }
    
    /// <summary>
    /// Chooses the step from the _step field and fades out foods from the hardware that step used.
    /// </summary>
    protected override void _onSetStatePostHint(SCRIPT_STEP pStep){
        switch(_step){
        case SCRIPT_STEP.STEP_1: removeAllFoodsFade(_world.cuttingBoard);break;
        case SCRIPT_STEP.STEP_2: removeAllFoodsFade(_world.stove);break;
        case SCRIPT_STEP.STEP_3: removeAllFoodsFade(_world.cuttingBoard);break;
        }
    }
    
    /// <summary>
    /// Runs when the instruction timer of 2 finishes, fading out the demonstration food from the
    /// step's hardware.
    /// </summary>
    protected override void _handleTimerCompleteGiveInstuction(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: removeAllFoodsFade(_world.cuttingBoard);break;
        case SCRIPT_STEP.STEP_2: removeAllFoodsFade(_world.stove);break;
        case SCRIPT_STEP.STEP_3: removeAllFoodsFade(_world.cuttingBoard);break;
        }
    }
    
    /// <summary>
    /// Wrong foods are flung off the cutting board in steps 1 and 3; in step 2 the stove is left as
    /// it is.
    /// </summary>
    protected override void _cleanUpAfterIncorrectInput(SCRIPT_STEP pStep){
        switch(pStep){
        case SCRIPT_STEP.STEP_1: removeAllFoodsFling(_world.cuttingBoard);break;
        case SCRIPT_STEP.STEP_2: break;
        case SCRIPT_STEP.STEP_3: removeAllFoodsFling(_world.cuttingBoard);break;
        }
    }
    /// <summary>
    /// No step acts on sender events here, so each event goes on to the base handler whatever the
    /// state.
    /// </summary>
    protected override void _handleScriptStepSender(TOY_SENDER toySender, TOY_EVENT toyEvent, float value){
        switch(_state){
        case SCRIPT_STATE.ACCEPT_INPUT:
            switch(_step){
            case SCRIPT_STEP.STEP_1: break;
            case SCRIPT_STEP.STEP_2: break;
            case SCRIPT_STEP.STEP_3: break;
            }
            break;
        }
        base._handleScriptStepSender(toySender, toyEvent, value);
    }
    

    /// <summary>
    /// Item events are judged only in ACCEPT_INPUT and only by the current step's checker, so
    /// attaches in any other state are not scored here. The base handler still receives every
    /// event.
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
        
    }
    
    /// <summary>
    /// Judges STEP_1. Only an ATTACHED event from CUTTING_BOARD carrying one of the ten listed
    /// items counts; any other sender, event or item falls through with no state change.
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
                    // The attached food is shown even when it is wrong, so the player sees what
                    // they placed before INCORRECT is set. A wrong item is later flung off by
                    // _cleanUpAfterIncorrectInput.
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
    
    /// <summary>
    /// Judges STEP_2 by the same rule, but on STOVE_TOP with a splash. For example, with
    /// _plantToyItem CARROT, an APPLE attached to the stove top splashes into the stove and the
    /// state becomes INCORRECT; the step-2 cleanup then removes nothing.
    /// </summary>
    private void _checkStep2Item(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value){
        switch(toySender){
        case TOY_SENDER.STOVE_TOP:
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
                    Food food = _getFoodFromFoodState(_world.stove, ConstantsKitchen.getStateFoodFromToyItem(toyItem));
                    food.enterSplash(0, 50);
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
    
    /// <summary>
    /// Judges STEP_3 by the same rule as STEP_1, on the cutting board.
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
}
/// <summary>
/// Apple pot variant; hint 1 and hint 3 use the same dialog animation, as in every variant below.
/// </summary>
public class ScriptGamesPlantPotApple : ScriptGamesPlantPot{
    public ScriptGamesPlantPotApple(WorldGamesPlant pWorld) : base(pWorld){}

    protected override TOY_ITEM _plantToyItem {get{return TOY_ITEM.APPLE;}}
    protected override SPINE_ANIM _hint1Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_151;}}
    protected override SPINE_ANIM _hint2Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_164;}}
    protected override SPINE_ANIM _hint3Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_151;}}
}// ScriptGamesPlantPotApple
/// <summary>
/// Broccoli pot variant.
/// </summary>
public class ScriptGamesPlantPotBroccoli : ScriptGamesPlantPot{
    public ScriptGamesPlantPotBroccoli(WorldGamesPlant pWorld) : base(pWorld){}

    protected override TOY_ITEM _plantToyItem {get{return TOY_ITEM.BROCCOLI;}}
    protected override SPINE_ANIM _hint1Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_155;}}
    protected override SPINE_ANIM _hint2Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_168;}}
    protected override SPINE_ANIM _hint3Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_155;}}
}// ScriptGamesPlantPotBroccoli
public class ScriptGamesPlantPotCarrot : ScriptGamesPlantPot{
    public ScriptGamesPlantPotCarrot(WorldGamesPlant pWorld) : base(pWorld){}

    protected override TOY_ITEM _plantToyItem {get{return TOY_ITEM.CARROT;}}
    protected override SPINE_ANIM _hint1Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_154;}}
    protected override SPINE_ANIM _hint2Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_167;}}
    protected override SPINE_ANIM _hint3Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_154;}}
}// ScriptGamesPlantPotCarrot
public class ScriptGamesPlantPotCorn : ScriptGamesPlantPot{
    public ScriptGamesPlantPotCorn(WorldGamesPlant pWorld) : base(pWorld){}

    protected override TOY_ITEM _plantToyItem {get{return TOY_ITEM.CORN;}}
    protected override SPINE_ANIM _hint1Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_152;}}
    protected override SPINE_ANIM _hint2Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_165;}}
    protected override SPINE_ANIM _hint3Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_152;}}
}// ScriptGamesPlantPotCorn
public class ScriptGamesPlantPotTomato : ScriptGamesPlantPot{
    public ScriptGamesPlantPotTomato(WorldGamesPlant pWorld) : base(pWorld){}

    protected override TOY_ITEM _plantToyItem {get{return TOY_ITEM.TOMATO;}}
    protected override SPINE_ANIM _hint1Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_156;}}
    protected override SPINE_ANIM _hint2Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_169;}}
    protected override SPINE_ANIM _hint3Dialog {get{return SPINE_ANIM.CarrotGameplayCharacter_VO_156;}}
}// ScriptGamesPlantPotTomato
