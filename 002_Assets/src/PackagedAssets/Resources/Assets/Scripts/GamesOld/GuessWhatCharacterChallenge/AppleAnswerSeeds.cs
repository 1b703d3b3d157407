/// <summary>
/// Plays the seed answer as a chain of steps timed by update rather than by tweens.
/// handleCorrectAnswer queues the voice-over and arms the first step. Each step method runs its
/// animation and arms the next one through _setTimerResponse. In order, the apple bounces in, the
/// knife enters, both slice, the seeds show, and the question completes, 0.25 + 0.5 + 0.5 + 3 + 4 =
/// 8.25 seconds after the call. hide stops voice-over, sends the apple and knife off and sets the
/// world's hardware state to NONE.
/// </summary>
public class AppleAnswerSeeds : Answer
{
    /// <summary>
    /// Names the step that update runs when the countdown reaches zero. NONE is the field's default
    /// value and has no case in the switch, so it triggers nothing.
    /// </summary>
    private enum TimerResponse
    {
        NONE,
        APPLE,
        KNIFE,
        SLICE,
        SEEDS,
        COMPLETE
    }

    private AppleFood _apple;
    private KnifeUtensil _knife;
    private TimerResponse _timerResponse;
    private float _timer;

    public AppleAnswerSeeds(WorldGamesGuess world, WMTweener tweener, string id = "AppleAnswerSeeds", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _apple = addElement(new AppleFood(_tweener, "Apple", 0, 0, -2.19f, 0, 0, 0, 1, 1, 1, 1)) as AppleFood;
        _knife = addElement(new KnifeUtensil(_tweener, "Knife", 0, 0, -2.21f, 0, 0, 0, 1, 1, 1, 1)) as KnifeUtensil;
        _apple.visible = false;
        _knife.visible = false;

        _timer = 0;
    }

    override public void dispose()
    {
        base.dispose();

        _apple = null;
        _knife = null;
    }

    override public void update(float dt)
    {
        base.update(dt);

        // The countdown runs only while _timer is positive, so a zero timer leaves update idle
        // between chains.
        if (_timer > 0)
        {
            _timer -= dt;

            // At most one step fires per update, and any overshoot is dropped. For example, with
            // 0.1 s left and dt of 0.3, _timer reaches -0.2 and is reset to 0. The next step then
            // sets its full 0.5 s rather than 0.3.
            if (_timer <= 0)
            {
                _timer = 0;

                switch (_timerResponse)
                {
                    case TimerResponse.APPLE:
                        _tellAppleToEnter();
                        break;
                    case TimerResponse.KNIFE:
                        _tellKnifeToEnter();
                        break;
                    case TimerResponse.SLICE:
                        _tellKnifeToSlice();
                        break;
                    case TimerResponse.SEEDS:
                        _tellAppleToPerformSeeds();
                        break;
                    case TimerResponse.COMPLETE:
                        _completeQuestion();
                        break;
                }
            }
        }
    }

    override public void hide()
    {
        stopVO();

        _apple.leaveFling();
        _knife.leave();

        _world.setStateHardware(STATE_HARDWARE.NONE);
    }

    override public void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }

    override public void handleCorrectAnswer(bool wasCorrect)
    {
        stopVO();

        VOManager.instance.queueClip(SOUND.VO_022, VO_QUEUE_ID.DEFAULT);

        if (wasCorrect)
        {
            VOManager.instance.queueClip(ConstantsVO.getRewardListVO(), VO_QUEUE_ID.DEFAULT);
        }

        VOManager.instance.queueClip(SOUND.VO_092, VO_QUEUE_ID.DEFAULT);
        VOManager.instance.queueClip(SOUND.VO_093, VO_QUEUE_ID.DEFAULT);

        // Starts the chain, so the apple appears a quarter second after the clips are queued.
        _setTimerResponse(TimerResponse.APPLE, 0.25f);
    }

    private void _setStateHardwareCuttingBoard(params object[] parameters)
    {
        _world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);
    }

    // NOTE: _THIS IS CALLED ON TIMER
    private void _tellAppleToEnter()
    {
        // Bounces in at the origin but keeps its own z, then arms the knife half a second later.
        _apple.enterBounceScale(0, 0, _apple.z);
        _setTimerResponse(TimerResponse.KNIFE, 0.5f);
    }

    // NOTE: _THIS IS CALLED ON TIMER    
    private void _tellKnifeToEnter()
    {
        _knife.enter(-80, -80, _knife.z, 40);
        _setTimerResponse(TimerResponse.SLICE, 0.5f);
    }

    // NOTE: _THIS IS CALLED ON TIMER    
    private void _tellKnifeToSlice()
    {
        // The knife and apple slice on the same tick. The seeds follow three seconds later and
        // completion four seconds after that.
        _knife.slice(-80, 0, _knife.z);
        _apple.slice();

        _setTimerResponse(TimerResponse.SEEDS, 3f);
    }

    // NOTE: _THIS IS CALLED ON TIMER    
    private void _tellAppleToPerformSeeds()
    {
        _apple.performShowSeeds();

        _setTimerResponse(TimerResponse.COMPLETE, 4f);
    }

    /// <summary>
    /// Replaces any pending step instead of queuing behind it, so a new call restarts the countdown
    /// from the given duration.
    /// </summary>
    private void _setTimerResponse(TimerResponse timerResponse, float duration)
    {
        _timerResponse = timerResponse;
        _timer = duration;
    }
}
