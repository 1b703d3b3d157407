using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////
//// 
//// ScriptFreePlayFunFactIntroHamburger1
////
/// This script plays the letter h sound 
///
/// 102_vo_US:
/// "Head, heart, hands... and hello all start with ‘H’"
///
///
/////////////////////////////////////////////////////////////////////

public class ScriptFreePlayFunFactIntroHamburger1 : ScriptFreePlayFunFactIntroFoodBase
{
    /// <summary>
    /// The scale of the letter sprite
    /// </summary>
    protected const float _LETTER_SCALE = 0.75f;

    /// <summary>
    /// The x position of the letter h
    /// </summary>
    private const float _LETTER_H_X = -250;
    /// <summary>
    /// The y position of the letter h
    /// </summary>
    private const float _LETTER_H_Y = 165;
    /// <summary>
    /// the tween engine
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
    //The letter H to use in this script
    private LetterH _letterH;

    /// <summary>
    /// Constructor for when initialize this script
    /// </summary>
    /// <param name="pWorld">The world which activates this script</param>
    public ScriptFreePlayFunFactIntroHamburger1(WorldMode pWorld) : base(pWorld)
    {
        //Check whether the script is complete
        if (isComplete) return;

        //Add letter to the world at the expected position, render it, and make invisible at first
        _letterH = _world.addElement<LetterH>(new LetterH(_world.getTweener(), "LetterH", _LETTER_H_X, _LETTER_H_Y, -4.1f, 0, 0, 0, 1));

        //Get the tween engine
        _tweener = _world.getTweener();

        //Make it invisible at first to wait for background to fade in
        _letterH.visible = false;

        //Set timer to 0
        _timer = 0f;
        _sfxTimer = 0f;

        //Remove all food on the hardware
        removeAllFoodsFling(_hardware);

        //Enter the burger with a bit scale out effect
        _hardware.requestBurger().enterBounceScale(0, 0f, -0.1f, 1f, true);

        //Addfunction to the world event queue
        _setScriptQueueEvents();

        //Tween the background to have alpha 0.75 within 0.4 seconds
        _world.getTweener().tween(_background, 0.4f, new System.Collections.Generic.Dictionary<string, float>
        {
            {"alpha", _LETTER_SCALE}
        });

        //Execute doAction function
        doAction();
    }

    /// <summary>
    /// The process to determin the resolution script from the current hardware
    /// </summary>
    protected override SCRIPT _cbResolutionScript
    {
        get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_HAMBURGER_BRANCH; }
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

        //Destroy letter
        _letterH.doDelete = true;
        _letterH = null;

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

            //if reach 0, hide and then double check whether make script complete
            if (_timer <= 0)
                hide();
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
                ConstantsLocalization.playSound(SOUND.A_roll, 1f, 1f, true, false);
            }
        }
    }


    /// <summary>
    /// The ending before making script complete
    /// </summary>
    private void hide()
    {
        //Stop any VO
        _stopVO();

        //Make letter leave
        _letterH.leave();

        //Execute final action after 1.5 seconds
        _tweener.timer(1.5f, 0).onComplete(_onFinish);
    }

    //Stop any VO on queue
    private void _stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT); //clear other potential callback
    }

    /// <summary>
    /// Main action, will start if this script on top of the queue
    /// </summary>
    public void doAction()
    {
        //Clear all other remaining callbacks
        _stopVO();

        //Queue VO for 102US
        VOManager.instance.queueClip(SOUND.VO_102, VO_QUEUE_ID.DEFAULT, 1f);

        //Enter the letter sprite
        _letterH.enter(_LETTER_SCALE);
        _sfxTimer = _LETTER_SCALE;

        _timer = 4.5f; //execute hide function within 4.5 seconds
    }
}
