using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////
//// 
//// ScriptFreePlayFunFactIntroCorn4
////
/// This script plays that the colorful toast
///
/// 120_vo_US:
/// “White food doesn’t help your vitamins grow, and it helps make food delicious!”
///
///
/////////////////////////////////////////////////////////////////////

public class ScriptFreePlayFunFactIntroCorn4 : ScriptFreePlayFunFactIntroFoodBase
{
    /// <summary>
    /// The step to let each moment happens at a different time
    /// </summary>
    private SCRIPT_STATE _state;
    /// <summary>
    /// A timer between steps
    /// </summary>
    private float _timer;

    /// <summary>
    /// Constructor for when initialize this script
    /// </summary>
    /// <param name="pWorld">The world which activates this script</param>
    public ScriptFreePlayFunFactIntroCorn4(WorldMode pWorld) : base(pWorld)
    {
        //Check whether the script is complete
        if (isComplete) return;


        //Set the step to initial
        _state = SCRIPT_STATE.INIT;

        //Set the timer to 0.5 second
        _timer = 0.5f;

        //Remove all the food on the hardware
        removeAllFoodsFling(_hardware);

        //Add event queue function to the world event queue
        _setScriptQueueEvents();
    }


    /// <summary>
    /// The process to determin the resolution script from the current hardware
    /// </summary>
    protected override SCRIPT _cbResolutionScript
    {
        get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CORN_BRANCH; }
    }

    /// <summary>
    /// The process to determin the resolution script from the current hardware
    /// </summary>
    protected override SCRIPT _stoveResolutionScript
    {
        get { return SCRIPT.NONE; }
    }


    /// <summary>
    /// Set the step
    /// </summary>
    private void _setScriptState(SCRIPT_STATE pState)
    {
        //Ignore if pState is same as current state
        if (_state == pState)
            return;

        //Set the state
        _state = pState;
        switch (_state)
        {
            //Enter the corn in gray
            case SCRIPT_STATE.ENTER_GRAY:
                //Make corn enter a bit some scale out
                _hardware.requestCorn().enterBounceScale(0f, 0f, -0.1f, 1f, true);

                //Set to gray color
                _hardware.requestCorn().performGrayIdle();

                //Set the timer to 1 second
                _timer = 1.0f;

                //Queue vo after desired amount of time
                ConstantsLocalization.playSound(SOUND.VO_120, 1f, 1f, true, false);

                break;

            
            case SCRIPT_STATE.CHANGE_COLOR:
                //Change it from gray to orange
                _hardware.requestCorn().performGrayToColor();

                //Set the timer to 3 second
                _timer = 3.0f;

                break;
        }
    }

    

    /// <summary>
    /// Updates the event timer
    /// </summary>
    override protected void _update(float dt)
    {
        //If there's a timer
        if (_timer > 0)
        {
            //Count down
            _timer -= dt;

            //if reach 0, switch to next state
            if (_timer <= 0)
            {
                switch (_state)
                {
                    case SCRIPT_STATE.INIT:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.ENTER_GRAY);

                        break;

                    case SCRIPT_STATE.ENTER_GRAY:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.CHANGE_COLOR);

                        break;


                    case SCRIPT_STATE.CHANGE_COLOR:
                        //Directly make the food normal
                        _hardware.requestCorn().idle();

                        //Make script comeplete
                        _onFinish();

                        break;
                }
            }
        }
    }

    //Stop any VO on queue
    protected void _stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT); //clear other potential callback
    }

    /// <summary>
    /// The steps of this script
    /// </summary>
    private enum SCRIPT_STATE
    {
        INIT = 0,
        ENTER_GRAY = 1,
        CHANGE_COLOR = 2,
    }
}
