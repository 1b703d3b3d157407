using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////
//// 
//// ScriptFreePlayFunFactIntroCorn1UK
////
/// This script plays the prduce intro animation
///
/// 100_vo_MF - UK:
/// "In the UK, 'sweet corn' is the name for a small sweet yellow corn."
///
///
/////////////////////////////////////////////////////////////////////

public class ScriptFreePlayFunFactIntroCorn1UK : ScriptFreePlayFunFactIntroFoodBase
{
    /// <summary>
    /// The scale of the letter sprite
    /// </summary>
    protected const float _LETTER_SCALE = 0.75f;
    /// <summary>
    /// The corn charcter
    /// </summary>
    private CornCharacter _cornCharacter;
    //The letter to use
    private Letter _letterS;
    /// <summary>
    /// The tween engine
    /// </summary>
    private WMTweener _tweener;
    /// <summary>
    /// A timer between steps
    /// </summary>
    private float _timer;

    /// <summary>
    /// Constructor for when initialize this script
    /// </summary>
    /// <param name="pWorld">The world which activates this script</param>
    public ScriptFreePlayFunFactIntroCorn1UK(WorldMode pWorld) : base(pWorld)
    {
        //Check whether the script is complete
        if (isComplete) return;

        //Get the tween engine
        _tweener = _world.getTweener();

        //Add corn charcter at the position of character
        _cornCharacter = _world.addElement<CornCharacter>(
            new CornCharacter(_tweener, "CornCharacter", 0.0f, 150.0f, -4.1f, 0, 0, 0, 0.65f, 0.0f, 0.0f, 0.0f));

        //Add letter to the world at the position of letter
        _letterS = _world.addElement<Letter>(
            new Letter(_tweener, "Letter", 185.0f, 50.0f, -4.1f, 0, 0, 0, 1.0f, 0, 0, 0));

        //Make them invisible at first to wait for background to fade in
       _cornCharacter.visible = false;
        _letterS.visible = false;

        //Set the timer to 0
        _timer = 0;

        //Remove all the food on the hardware
        removeAllFoodsFling(_hardware);
        _hardware.requestCorn().enterBounceScale(0.0f, 0.0f, -0.1f, 1.0f, true);

        //Render
       _cornCharacter.render();
        _letterS.render();

        //Add event queue function to the world event queue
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
        //Kill all tweens related to corn charcter
        _tweener.stop(_cornCharacter);

        //Delete corn charcter
        _cornCharacter.doDelete = true;

        //Delete letter
        _letterS.doDelete = true;

        base.dispose();

        _cornCharacter = null;
        _letterS = null;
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
    }


    /// <summary>
    /// The ending before making script complete
    /// </summary>
    private void hide()
    {
        //Stop any VO
        _stopVO();

        //Animate corn charcter to disappear
        _tweener.tween(_cornCharacter, 0.2f, new System.Collections.Generic.Dictionary<string, float> {
            {"scaleX", 0},
            {"scaleY", 0}
        }, true, EASE.EASE_QUAD).onComplete(_onFinish);


        _letterS.leave();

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
        //Queue 100_vo_uk
        VOManager.instance.queueClip(SOUND.VO_100_uk, VO_QUEUE_ID.DEFAULT, 1f);

        //Run bounce between default A1 and A2
        _cornCharacter.startGameGuessCSequence();

        //Enter the big letter S
        _letterS.enter("letter_S", _letterS.x, _letterS.y, _LETTER_SCALE);

        _timer = 4.5f; //execute hide function within 4.5 seconds
    }
}
