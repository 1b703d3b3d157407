using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////
//// 
//// ScriptFreePlayFunFactIntroFoodBase
////
/// This script process what happens after a fun fact for each food
/// The fun fact will play each when character meet one of the briefcase
///
/// This script contain the hardware selection and the resolution
/// selcetion
///
/////////////////////////////////////////////////////////////////////

public class ScriptFreePlayFunFactIntroFoodBase : Script
{
    /// <summary>
    /// The script needs to execute after a fun fact
    /// </summary>
    private SCRIPT _resolutionScript;
    /// <summary>
    /// The hardware need to clear after fun fact 
    /// </summary>
    protected ISubStateElement _hardware;
    /// <summary>
    /// The background black overlay
    /// </summary>
    protected SpriteElement _background;

    /// <summary>
    /// Constructor for initial this script, call by script manager
    /// </summary>
    /// <param name="pWorld">The world need this script</param>
    public ScriptFreePlayFunFactIntroFoodBase(WorldMode pWorld) : base(pWorld)
    {
        //Check whether this script has done before
        if (isComplete) return;

        //Add a white rectangle in the middle as a background, which would sit closer than the reminder
        _background = _world.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.white_square, "Element", 0, 0, -2.09f, 0, 0, 0, 1, 498, 280));
        _background.setColor(0f, 0f, 0f, 0f); //set alpha 0

        //Polymorphism
        switch (WorldMode.currentHardwareState)
        {
            //Cutting board
            case STATE_HARDWARE.CUTTINGBOARD:
                _hardware = _world.cuttingBoard;
                break;

            //Stove
            case STATE_HARDWARE.STOVE:
                _hardware = _world.stove;
                break;
        }

        //Play corresponding next script on top of the queue inside the world queue
        _queueResolutionScript();

        _background.render();
    }

    /// <summary>
    /// The process to determin the resolution script from the current hardware
    /// </summary>
    protected virtual SCRIPT _cbResolutionScript
    {
        get{return SCRIPT.NONE;}
    }

    /// <summary>
    /// The process to determin the resolution script from the current hardware
    /// </summary>
    protected virtual SCRIPT _stoveResolutionScript
    {
        get{return SCRIPT.NONE;}
    }

    /// <summary>
    /// Remove elements from screen and memory
    /// </summary>
    override public void dispose()
    {
        _background.doDelete = true;

        base.dispose();

        _background = null;
        _hardware = null;
    }



    /// <summary>
    /// Switch to a specific script depend on the current hardware
    /// </summary>
    protected void _queueResolutionScript()
    {
        //Polymorphism
        switch (WorldMode.currentHardwareState)
        {
            //Cutting board
            case STATE_HARDWARE.CUTTINGBOARD:
                _resolutionScript = _cbResolutionScript;
                break;

            //Stove
            case STATE_HARDWARE.STOVE:
                _resolutionScript = _stoveResolutionScript;
                break;

            default:
                _resolutionScript = SCRIPT.NONE;
                break;
        }

        //Only when it's not none
        if (_resolutionScript != SCRIPT.NONE)
        {
            //Queue the resolution script
            _world.queueScript(_resolutionScript);
        }
    }

    /// <summary>
    /// The action need to be done when elemets leave and want to make the script complete
    /// </summary>
    protected virtual void _onFinish()
    {
        //Tween the background to become invisible
        _world.getTweener().tween(_background, 0.2f, new System.Collections.Generic.Dictionary<string, float> { { "alpha", 0 } }).onComplete(_completeScript);

        //Only if hardware is stove
        if (_hardware is Stove)
        {
            //Remove all food to prevent future quick interaction
            removeAllFoodsFling(_hardware);
        }
    }

    private void _completeScript(params object[] pParam )
    {
        _setScriptComplete();
    }



}
