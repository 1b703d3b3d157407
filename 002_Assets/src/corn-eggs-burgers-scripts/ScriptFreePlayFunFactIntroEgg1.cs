using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////
//// 
//// ScriptFreePlayFunFactIntroEgg1
////
/// This script plays the letter e sound
///
/// 105_vo_US:
/// "I’m printed in every language on earth! My first letter is ‘E’"
///
///
/////////////////////////////////////////////////////////////////////

public class ScriptFreePlayFunFactIntroEgg1 : ScriptFreePlayFunFactIntroFoodBase
{
    /// <summary>
    /// The scale of the letter sprite in English
    /// </summary>
    protected const float _LETTER_SCALE_EN = 0.75f;
    /// <summary>
    /// The scale of the letter sprite in French
    /// </summary>
    protected const float _LETTER_SCALE_FR = 0.5f;
    /// <summary>
    /// The x position of the letter e
    /// </summary>
    private const float _LETTER_E_X = -200;
    /// <summary>
    /// The y position of the letter e
    /// </summary>
    private const float _LETTER_E_Y = 20;
    /// <summary>
    /// The step to let each moment happens at a different time
    /// </summary>
    private SCRIPT_STATE _state;
    /// <summary>
    /// A timer between steps
    /// </summary>
    private float _timer;
    /// <summary>
    /// The element contributing to the animation
    /// </summary>
    private LetterE _letterE;

    /// <summary>
    /// Constructor for when initialize this script
    /// </summary>
    /// <param name="pWorld">The world which activates this script</param>
    public ScriptFreePlayFunFactIntroEgg1(WorldMode pWorld) : base(pWorld)
    {
        //Check whether the script is complete
        if (isComplete) return;
       
        //Add letter E to the world at the expected position, render it, and make invisible at first
        _letterE = _world.addElement<LetterE>(new LetterE(_world.getTweener(), "LetterE", _LETTER_E_X, _LETTER_E_Y, -4.1f, 0, 0, 0, 1));
        _letterE.visible = false;

        //Set timer to 0
        _timer = 0f;

        //Remove all food on the hardware
        removeAllFoodsFling(_hardware);

        //Addfunction to the world event queue
        _setScriptQueueEvents();

        //Enter the first state
        _setScriptState(SCRIPT_STATE.INIT);
    }

    /// <summary>
    /// The process to determin the resolution script from the current hardware
    /// </summary>
    protected override SCRIPT _cbResolutionScript
    {
        get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_EGG_BRANCH; }
    }

    /// <summary>
    /// The process to determin the resolution script from the current hardware
    /// </summary>
    protected override SCRIPT _stoveResolutionScript
    {
        get { return SCRIPT.NONE; }
    }


    /// <summary>
    /// Remove elements from screen and memory
    /// </summary>
    override public void dispose()
    {
        base.dispose();

        _letterE.doDelete = true;
        _letterE = null;
    }

    /// <summary>
    /// Set the step
    /// </summary>
    private void _setScriptState(SCRIPT_STATE pState)
    {
        //Set the state
        _state = pState;
        switch (_state)
        {
            //The initial state
            case SCRIPT_STATE.INIT:
                //Fade in the background first
                _world.getTweener().tween(_background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { { "alpha", _LETTER_SCALE_EN } });

                //Set the timer to 0.2 second
                _timer = 0.2f;

                break;

            //Make the pan enter from above
            case SCRIPT_STATE.ENTER_PAN:
                //Enter
                _hardware.requestPan().enterDrop(0, -90, -0.2f,1f);

                //Actiavte animation
                _hardware.requestPan().sizzle();

                //Queue effect sound for it since subsequent states are dependent on dt
                ConstantsLocalization.playSound(SOUND.A_fry_low, 1f, 1f, true, true);

                //Set the timer to 0.3 second
                _timer = 0.3f;
                    
                break;

            //Enter the pan sprites the make a pop effect
            case SCRIPT_STATE.ENTER_PAN_EGG:
                //Make the egg enter from a position a bit down (on the pan) with small scale out effect
                _hardware.requestEgg().enterBounceScale(0, -34, -0.1f, 0.5f);

                //Set the timer to 0.4 second
                _timer = 0.4f;

                break;

            //Play the VO
            case SCRIPT_STATE.VO:

                _doAction();

                break;

            //Make egg and pan leave
            case SCRIPT_STATE.VO_FINISHED:
                //Make the egg and pan leave
                _hide();

                //Wait for leave, set timer to 0.5 second
                _timer = 0.5f;

                break;

            //Make egg enter on the bacon spot
            case SCRIPT_STATE.ENTER_EGG:
                //Make the egg enter with small scale out effect
                _hardware.requestEgg().enterBounceScale(0, 0, -0.1f, 1, true);

                //Wait for leave, set timer to 0.25 second
                _timer = 0.25f;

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
                        _setScriptState(SCRIPT_STATE.ENTER_PAN);
                        
                        break;

                    case SCRIPT_STATE.ENTER_PAN:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.ENTER_PAN_EGG);

                        break;

                    case SCRIPT_STATE.ENTER_PAN_EGG:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.VO);

                        break;

                    case SCRIPT_STATE.VO:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.VO_FINISHED);

                        break;

                    case SCRIPT_STATE.VO_FINISHED:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.ENTER_EGG);

                        break;

                    case SCRIPT_STATE.ENTER_EGG:
                        _onFinish();

                        break;  
                }
            }
        }

        
    }


    /// <summary>
    /// What happens after certain secods at the end
    /// </summary>
    private void _hide()
    {
        //Clear other calbacks
        _stopVO();

        SoltaRa.instance.sound.stopClip(SOUND.A_fry_low);

        //Make the letter E leave
        _letterE.leave();

        //Directly egg leave
        _hardware.requestEgg().leaveLiftWithoutShadow();

        //Make the pan leave
        _hardware.requestPan().leaveLift();

        //Wait long enough after everything leave to make script complete
        _timer = _LETTER_SCALE_EN;

    }

    //Stop any VO on queue
    private void _stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT); //clear other potential callback

    }

    /// <summary>
    /// Hte action that the elements need to do
    /// </summary>
    private void _doAction()
    {
        //Clear other callbacks
        _stopVO();

        //Queue vo 105 US
        VOManager.instance.queueClip(SOUND.VO_105, VO_QUEUE_ID.DEFAULT, 1f);

        //Different scale of letter E
        switch (Application.systemLanguage)
        {
            case SystemLanguage.French:
                //Make the letter E enter
                _letterE.enter(_LETTER_SCALE_FR);
                break;

            default:
                //Make the letter E enter
                _letterE.enter(_LETTER_SCALE_EN);
                break;
        }

        _timer = 4.5f; //hide and complete script after 4.5 seconds
    }

    /// <summary>
    /// The steps of this script
    /// </summary>
    private enum SCRIPT_STATE
    {
        INIT = 0,
        ENTER_PAN = 1,
        ENTER_PAN_EGG = 2,
        VO = 3,
        VO_FINISHED = 4,
        ENTER_EGG = 5,
    }
}
