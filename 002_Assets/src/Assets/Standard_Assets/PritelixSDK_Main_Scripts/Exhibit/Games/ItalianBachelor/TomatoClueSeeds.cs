/*
 * Plays a timed tomato-cutting clue. giveClue queues a voice-over clip, switches the world's
 * hardware state to the cutting board and starts a countdown. update then walks a fixed chain in
 * which each step acts and schedules the next: the tomato bounces in, the knife enters, the knife
 * slices while the tomato splits, and the tomato performs its seeds, after which the chain stops.
 * _timer and _timerResponse are the shared state; _setTimerResponse sets them together and update
 * consumes them.
 */
using UnityEngine;

public class TomatoClueSeeds : Clue
{
    /** Enums **/
    private enum TimerResponse
    {
        NONE                                                = 0,
        TOMATO                                              = 1,
        KNIFE                                               = 2,
        SLICE                                               = 3,
        SEEDS                                               = 4,
        /// <summary>
        /// No case in update handles COMPLETE or NONE, so reaching COMPLETE ends the chain once its
        /// 4-second wait runs out.
        /// </summary>
        COMPLETE                                            = 5
    }

    /** Variables **/
    private TomatoFood                  _tomato;
    private KnifeUtensil                _knife;
    private TimerResponse               _timerResponse;
    /// <summary>
    /// Seconds left before _timerResponse fires. Zero means idle, and the field stays at its
    /// default of zero until giveClue runs.
    /// </summary>
    private float                       _timer;

    public TomatoClueSeeds(WorldGamesGuess world, WMTweener tweener, string id = "TomatoClueSeeds", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
        base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _tomato = addElement<TomatoFood>(new TomatoFood(_tweener, "Tomato", 0f, 0, -2.19f));
        _knife = addElement<KnifeUtensil>(new KnifeUtensil(_tweener, "Knife", 0f, 0, -2.21f));
        _tomato.visible = false;
        _knife.visible = false;

        render();
    }
    public override void dispose()
    {
        base.dispose();

        _tomato = null;
        _knife = null;
    }

    public override void update(float dt)
    {
        base.update(dt);

        if (_timer > 0f)
        {
            _timer -= dt;
            // The step fires on the frame the countdown crosses zero, and any overshoot is
            // dropped. For example, with 0.25 left and a dt of 0.1, the timer goes 0.15, 0.05,
            // then -0.05; on that third frame it is clamped to 0 and the tomato enters.
            if (_timer <= 0)
            {
                _timer = 0f;

                switch (_timerResponse)
                {
                    case TimerResponse.TOMATO:
                        _tellTomatoToEnter();
                        break;
                    case TimerResponse.KNIFE:
                        _tellKnifeToEnter();
                        break;
                    case TimerResponse.SLICE:
                        _tellKnifeToSlice();
                        break;
                    case TimerResponse.SEEDS:
                        _tellTomatoToPerformSeeds();
                        break;
                }
            }
        }
    }

    public override void hide(bool isGivingAnswer)
    {
        stopVO();
        _tomato.leaveScaleDown();
        _knife.leaveScale();
    }
    public override void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }
    
    public override void giveClue()
    {
        giveClueVO();

        _setStateHardwareCuttingBoard();
        // Calling giveClue again restarts the chain from the tomato step and replaces whatever
        // step was pending.
        _setTimerResponse(TimerResponse.TOMATO, 0.25f);
    }
    public override void giveClueVO()
    {
        VOManager.instance.queueClip(SOUND.VO_209, VO_QUEUE_ID.DEFAULT);
    }

    private void _setStateHardwareCuttingBoard()
    {
        _world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);
    }
    private void _tellTomatoToEnter()
    {
        _tomato.enterBounceScale(0f, 0f, _tomato.z, 1f, true);
        _setTimerResponse(TimerResponse.KNIFE, 0.5f);
    }
    private void _tellKnifeToEnter()
    {
        _knife.enter(-80f, -80f, _knife.z, 40f);
        _setTimerResponse(TimerResponse.SLICE, 0.5f);
    }
    private void _tellKnifeToSlice()
    {
        _knife.slice(-80f, 0f, _knife.z);
        _tomato.slice(0f);
        _setTimerResponse(TimerResponse.SEEDS, 1f);
    }
    private void _tellTomatoToPerformSeeds()
    {
        _tomato.performSeeds();
        _setTimerResponse(TimerResponse.COMPLETE, 4f);
    }

    private void _setTimerResponse(TimerResponse timerResponse, float duration)
    {
        _timerResponse = timerResponse;
        _timer = duration;
    }
}
