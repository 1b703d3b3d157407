using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////
//// 
//// ScriptFreePlayFunFactIntroCorn2
////
/// This script plays the grow corn animation
///
/// 118_vo_US:
/// "A Corn is actually a type of ‘grass’. A tall plant with big long leaves. Corn kernels grow on cobs"
///
///
/////////////////////////////////////////////////////////////////////

public class ScriptFreePlayFunFactIntroCorn2 : ScriptFreePlayFunFactIntroFoodBase
{
    /// <summary>
    /// The corn sprite
    /// </summary>
    private CornStalk _cornStalk;
    /// <summary>
    /// The sequence contain all element
    /// </summary>
    private GrowSequence _growSequence;
    /// <summary>
    /// The tween engine
    /// </summary>
    private WMTweener _tweener;
    /// <summary>
    /// A timer between steps
    /// </summary>
    private float _timer;
    /// <summary>
    /// The step to let each moment happens at a different time
    /// </summary>
    private SCRIPT_STATE _state;

    /// <summary>
    /// Constructor for when initialize this script
    /// </summary>
    /// <param name="pWorld">The world which activates this script</param>
    public ScriptFreePlayFunFactIntroCorn2(WorldMode pWorld) : base(pWorld)
    {
        //Check whether the script is complete
        if (isComplete) return;

        //Get the tween engine
        _tweener = _world.getTweener();

        //Add grow sequence to the world at 0 30
        _growSequence = _world.addElement<GrowSequence>(
            new GrowSequence(_tweener, 0, 30.0f, -2.3f));
        
        //Add corn stalk as a child of the sequence
        _cornStalk = _growSequence.addElement<CornStalk>(
            new CornStalk(_tweener, "CornStalk", 0.0f, 170.0f, -0.02f, 0, 0, 0, 0.4f, 0.0f, 0.0f, 0.0f));

        //Make it invisible at first to wait for background to fade in
        _cornStalk.visible = false;
        
        //Set the timer to 0
        _timer = 0;


        //Remove all the food on the hardware
        removeAllFoodsFling(_hardware);
        _hardware.requestCorn().enterBounceScale(0.0f, 0.0f, -0.1f, 1.0f, true);

        //Add event queue function to the world event queue
        _setScriptQueueEvents();

        //Player the corn grow script
        _setScriptState(SCRIPT_STATE.INIT);

        _growSequence.render();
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
    /// Remove elements from screen and memory
    /// </summary>
    override public void dispose()
    {
        base.dispose();

        _growSequence.doDelete = true;

        _cornStalk = null;
        _growSequence = null;
        _tweener = null;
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
                _world.getTweener().tween(_background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { { "alpha", 0.75f } });

                //Set timer to be 1 second
                _timer = 1.0f;

                break;

            //Make the hardware leave
            case SCRIPT_STATE.HARDWARE_LEAVE:
                //Make the hardware leave
                if (_hardware is CuttingBoard)
                {
                    _world.cuttingBoard.leave();
                }
                else if (_hardware is Stove)
                {
                    _world.stove.leave();
                }

                //Set timer to be 0.5 second
                _timer = 0.5f;

                break;

            //Enter the background elements
            case SCRIPT_STATE.BACKGROUND_ENTER:
                //Make the grow sequence enter
                _growSequence.enter();

                //Play animation
                _growSequence.performIdle();

                //Set timer to be 0.5 second
                _timer = 0.5f;

                break;

            case SCRIPT_STATE.PLANT_GROW:
                doAction();
                break;

            //Make the grow sequence leave
            case SCRIPT_STATE.BACKGROUND_LEAVE:
                hide();

                //Set timer to be 0.5 second
                _timer = 0.5f;

                break;

            //Make hardware enter
            case SCRIPT_STATE.HARDWARE_ENTER:
                //Make the hardware enter
                if (_hardware is CuttingBoard)
                {
                    _world.cuttingBoard.enter();
                }
                else if (_hardware is Stove)
                {
                    _world.stove.enter();
                }

                //Set timer to be 0.5 second
                _timer = 0.5f;
               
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
                        _setScriptState(SCRIPT_STATE.HARDWARE_LEAVE);
                        break;

                    case SCRIPT_STATE.HARDWARE_LEAVE:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.BACKGROUND_ENTER);
                        break;

                    case SCRIPT_STATE.BACKGROUND_ENTER:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.PLANT_GROW);
                        break;

                    

                    case SCRIPT_STATE.PLANT_GROW:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.BACKGROUND_LEAVE);
                        break;


                    case SCRIPT_STATE.BACKGROUND_LEAVE:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.HARDWARE_ENTER);
                        break;


                    case SCRIPT_STATE.HARDWARE_ENTER:
                        _onFinish();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The process for hiding everything before making script complete
    /// </summary>
    public void hide()
    {
        //Stop VO
        _stopVO();

        //Make thr grow sequence leave
        _growSequence.leave();
    }

    //Stop any VO on queue
    protected void _stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT); //clear other potential callback
    }

    /// <summary>
    /// The action need to do after all elemet enter
    /// </summary>
    public void doAction()
    {
        //Clear other potential callback
        _stopVO();

        //Queue VO for 118
        VOManager.instance.queueClip(SOUND.VO_118, VO_QUEUE_ID.DEFAULT, 1f);

        //Grow the corn
        _cornStalk.growCorn();

        //Make the ground leaves track react
        _growSequence.performGrow();

        _timer = 5f; //executeHide after 5 seconds
    }

    /// <summary>
    /// The steps of this script
    /// </summary>
    private enum SCRIPT_STATE
    {
        INIT = 0,
        HARDWARE_LEAVE = 1,
        BACKGROUND_ENTER = 2,
        PLANT_GROW = 3,
        BACKGROUND_LEAVE = 4,
        HARDWARE_ENTER = 5,
    }
}
