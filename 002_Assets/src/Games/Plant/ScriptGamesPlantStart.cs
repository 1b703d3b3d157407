/*
 * Opening plant script: it calls _setScriptQueueEvents on construction and does nothing on
 * correct, incorrect or hint calls.
 */
using UnityEngine;
public class ScriptGamesPlantStart : ScriptGamesPlant{
    public ScriptGamesPlantStart(WorldGamesPlant pWorld) : base(pWorld){
        _setScriptQueueEvents();
    }
    
    /// <summary>
    /// Replaces the base state change without calling it. The state is stored, and only NONE has an
    /// effect, setting the hardware to NONE.
    /// </summary>
    protected override void _setScriptState(SCRIPT_STATE pState){
		_state = pState;
        switch(_state){
        case SCRIPT_STATE.NONE:
            _world.setStateHardware(STATE_HARDWARE.NONE);
        break;
        }
    }
    protected override void _onStepCorrect(SCRIPT_STEP step){}
    protected override void _onStepIncorrect(SCRIPT_STEP step, int incorrectCounter){}
    protected override void _giveHint1(){}
    protected override void _giveHint2(){}
}// ScriptGamesPlantStart
