using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////
//// 
//// ScriptFreePlayFunFactIntroEgg2
////
/// This script plays the laying eggs animation
///
/// 128_vo_US:
/// "A hen lays about 300 eggs a year."
///
///
/////////////////////////////////////////////////////////////////////

public class ScriptFreePlayFunFactIntroEgg2 : ScriptFreePlayFunFactIntroFoodBase
{
    /// <summary>
    /// The chicken entiy, which takes up all wrok to make animation as a group
    /// </summary>
    private Chicken _chicken;
    /// <summary>
    /// The step to let each moment happens at a different time
    /// </summary>
    private SCRIPT_STATE _state;
    /// <summary>
    /// The tween engine
    /// </summary>
    private WMTweener _tweener;
    /// <summary>
    /// A timer between steps
    /// </summary>
    private float _timer;
    /// <summary>
    /// A timer for the fake delay of the sound 
    /// </summary>
    private float _sfxTimer;

    /// <summary>
    /// Constructor for when initialize this script
    /// </summary>
    /// <param name="pWorld">The world which activates this script</param>
    public ScriptFreePlayFunFactIntroEgg2(WorldMode pWorld) : base(pWorld)
    {
        //Check whether the script is complete
        if (isComplete) return;

        //Set state to none at first
        _state = SCRIPT_STATE.NONE;

        //Get the tween engine
        _tweener = _world.getTweener();

        //The chicken is at middle (keep x 0 to make sure middle) and a bit up, and top of the background egg with scale in effect
        //Add the chicken to the world
        _chicken = _world.addElement<Chicken>(new Chicken(_tweener, "Chicken", 0, 200, -4.1f, 0, 0, 0, 0.5f));
       
        //Make inivisible to wait for background to fade in
        _chicken.visible = false;

        //Render the chicken
        _chicken.render();

        //Set timer to 0
        _timer = 0f;

        //Set sfx timer to 0
        _sfxTimer = 0f;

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
        get{return SCRIPT.NONE;}
    }


    /// <summary>
    /// Remove elements from screen and memory
    /// </summary>
    override public void dispose()
    {
        //Stop the delyaed tween
        _tweener.stop(_chicken);

        base.dispose();

        _chicken.doDelete = true;
        _chicken = null;
        _tweener = null;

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
                    //Make the egg leave
                    case SCRIPT_STATE.INIT:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.EGG_LEAVE);

                        break;

                    //Make the chicken enter
                    case SCRIPT_STATE.EGG_LEAVE:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.CHICKEN_ENTER);

                        break;

                    //Perform action of the chicken
                    case SCRIPT_STATE.CHICKEN_ENTER:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.ACTION);

                        break;

                    //Make the chicken leave
                    case SCRIPT_STATE.ACTION:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.CHICKEN_LEAVE);

                        break;

                    //Make the egg enter
                    case SCRIPT_STATE.CHICKEN_LEAVE:
                        //Change to next step
                        _setScriptState(SCRIPT_STATE.EGG_ENTER);

                        break;

                    //Make script complete
                    case SCRIPT_STATE.EGG_ENTER:
                        //Only if the hardware is not stove
                        if (!(_hardware is Stove))
                        {
                            //Enter the egg idle at final state, special for food which would be controled to get over other food
                            _hardware.requestEgg().enterBounceScale(0, 0, -0.1f, 1, true);
                        }

                        _onFinish();

                        break;
                }
            }
        }

        //While sfx timer not 0
        if (_sfxTimer > 0)
        {
            //Count down
            _sfxTimer -= dt;

            //If reach 0
            if (_sfxTimer <= 0)
            {
                //Queue sfx to the world sound queue since this script is created by world
                ConstantsLocalization.playSound(SOUND.A_sparkle, 1f, 1f, true, false);
            }
        }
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
            //The initial state
            case SCRIPT_STATE.INIT:
                //Fade in the background first
                _world.getTweener().tween(_background, 0.4f, new System.Collections.Generic.Dictionary<string, float> { { "alpha", 0.75f } });

                //Set the timer to 0.5 second
                _timer = 0.5f;
                
                
                break;

            //Make the egg leave
            case SCRIPT_STATE.EGG_LEAVE:
                //Polymorphism
                switch (WorldMode.currentHardwareState)
                {
                    //If it's cutting board
                    case STATE_HARDWARE.CUTTINGBOARD:
                        //Make the egg leave quickly
                        _world.cuttingBoard.requestEgg().scaleOut();
                        break;

                    //If it's stove
                    case STATE_HARDWARE.STOVE:
                        //Make the egg leave quickly
                        _world.stove.requestEgg().scaleOut();
                        break;
                }
                //Wait 0.3 second before bouncing
                _timer = 0.3f;

                break;

            //Make the chicken enter the background
            case SCRIPT_STATE.CHICKEN_ENTER:
                //No bounce for fixed background elements
                _chicken.enterScaleIn(0.23f);

                //At sit state
                _chicken.performSit();

                //Wait 0.3 second before bouncing
                _timer = 0.3f;

                break;

            //Take the action
            case SCRIPT_STATE.ACTION:
                //Chicken animation to stand
                _chicken.performStand();
                _sfxTimer = 0.5f;
                VOManager.instance.queueClip(SOUND.VO_128, VO_QUEUE_ID.DEFAULT, 1f);

                //Wait 3 seconds before leaving
                _timer = 3f; 
                break;

            //Make the chicken enter the background
            case SCRIPT_STATE.CHICKEN_LEAVE:
                //Clear other theoretical callbacks
                _stopVO();

                //Quick fade away
                _chicken.leaveScaleOut();

                //Wait 0.3 second before bouncing
                _timer = 0.3f;

                break;

            //Make the egg enter
            case SCRIPT_STATE.EGG_ENTER:
                //Polymorphism
                switch (WorldMode.currentHardwareState)
                {
                    //If it's cutting board
                    case STATE_HARDWARE.CUTTINGBOARD:
                        //Make the egg enter quickly without bounce
                        _world.cuttingBoard.requestEgg().scaleInToIdle();
                        break;

                    //If it's stove
                    case STATE_HARDWARE.STOVE:
                        //Make the egg enter quickly without bounce
                        _world.stove.requestEgg().scaleInToIdle();
                        break;
                }
                //Wait 0.3 second before bouncing
                _timer = 0.3f;

                break;
        }
    }

    /// <summary>
    /// Remove all VO on queue
    /// </summary>
    protected void _stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    /// <summary>
    /// The steps of this script
    /// </summary>
    private enum SCRIPT_STATE
    {
        NONE = 0,
        INIT = 1,
        EGG_LEAVE = 2,
        CHICKEN_ENTER = 3,
        ACTION = 4,
        CHICKEN_LEAVE = 5,
        EGG_ENTER = 6,
    }
}
