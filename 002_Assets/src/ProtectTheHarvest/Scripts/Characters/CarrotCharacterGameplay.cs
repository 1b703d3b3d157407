/*
 * Drives the carrot gameplay character through one state field that picks a Spine animation and,
 * for most voice-line states, the matching voice clip. Requests arrive as global dispatcher events
 * tagged with a character. Only those tagged CARROT are mapped from SPINE_ANIM to a STATE_CARROT
 * and passed to _setStateCarrot. Clicks try a poke, which is accepted only while idling. When an
 * animation completes, the name is broadcast, and a name the carrot does not recognise returns it
 * to idle. An activity queue handles idle completions.
 */
using System.Collections.Generic;

public class CarrotCharacterGameplay : Character
{
    #region members

    /// <summary>
    /// Last state accepted by _setStateCarrot. It is read only by the POKE guard, so it must be
    /// kept up to date even for states that play nothing.
    /// </summary>
    private STATE_CARROT _stateCarrot;
    /// <summary>
    /// Created in the constructor and set to null in dispose. Its start event is routed to
    /// _startActivity, and the completion of the "idle" animation is reported back to it.
    /// </summary>
    private ActivityQueue<CARROT_GAMEPLAY_ACITIVITY> _activityQueue;

    #endregion


    #region public

    public CarrotCharacterGameplay(WMTweener tweener, string id = "CarrotCharacterGameplay",
        float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0,
        float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(tweener, ASSET.CarrotGameplayCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, false)
    {
        // The queue is built and subscribed before _performIdle runs, so any queue activity
        // triggered by the first animation already has a handler.
        _activityQueue = new ActivityQueue<CARROT_GAMEPLAY_ACITIVITY>();
        _activityQueue.eventActivityStart += _startActivity;

        // The state starts as NONE and then moves to IDLE at once. This means the IDLE branch of
        // _setStateCarrot runs, and a poke is possible from the first frame.
        _stateCarrot = STATE_CARROT.NONE;
        _performIdle();
    }

    /// <summary>
    /// Activity ids for the queue. In _startActivity only IDLE triggers any behaviour; the other
    /// values fall through the switch there.
    /// </summary>
    public enum CARROT_GAMEPLAY_ACITIVITY
    {
        NONE = 0,
        IDLE,
        ENTER_C,
    }

    /// <summary>
    /// Each value is applied by _setStateCarrot. Most VO_ values map to a SOUND and a SPINE_ANIM
    /// with the same suffix. Some values, such as DIALOG_6 and the P_ entries, only record the
    /// state and start no animation.
    /// </summary>
    private enum STATE_CARROT
    {
        NONE,
        DIALOG_4B,
        DIALOG_6,
        VO_033,
        VO_039,
        VO_080,
        VO_082a,
        VO_082b,
        VO_068,
        VO_034,
        VO_035,
        VO_036,
        VO_040,
        VO_041,
        VO_038,
        VO_070,
        VO_071,
        VO_072,
        FINAL_VO_60,
        VO_074,
        VO_069,
        VO_075,
        VO_076,
        VO_077,
        VO_078,
        VO_044,
        VO_088,
        VO_089,
        VO_090,
        P_003A,
        P_004B,
        P_005A_A,
        P_005B_B,
        P_005C,
        P_006A,
        P_007A,
        P_008B,
        P_009A,
        P_010B,
        P_011A,
        P_012B,
        VO_015,
        P_099_e,
        VO_157,
        VO_162,
        VO_164,
        VO_184,
        VO_185,
        VO_195,
        VO_189,
        VO_191,
        VO_190,
        VO_192,
        VO_197,
        VO_196,
        VO_198,
        VO_199,
        VO_194,
        VO_204,
        VO_205,
        IDLE,
        IDLE_BOUNCE,
        LETTER_C,
        Dialog5_alt,
        POKE,
        SWOON,
        THINKING,
        DANCE,
        CHOP_IDLE,
    };

    #region protect

    /// <summary>
    /// Hit box for clicks, 200 wide and 400 tall. The Y offset of -200 is exactly half the height,
    /// which moves the box by half its own size on Y.
    /// </summary>
    protected override float _customHitWidth { get { return 200; } }
    protected override float _customHitHeight { get { return 400; } }
    protected override float _customHitOffsetX { get { return 0; } }
    protected override float _customHitOffsetY { get { return -200; } }

    #endregion

    #endregion

    /// <summary>
    /// Order matters. The handler is unsubscribed first so the queue cannot call back into this
    /// object while it is being torn down. The queue is then disposed, then the base character. The
    /// field is cleared last, so anything base.dispose triggers can still reach the queue.
    /// </summary>
    public override void dispose()
    {
        _activityQueue.eventActivityStart -= _startActivity;
        _activityQueue.dispose();
        base.dispose();
        _activityQueue = null;
    }

    /// <summary>
    /// Names the voice queue that the base class uses for this character's voice lines.
    /// </summary>
    protected override VO_QUEUE_ID _queueId
    {
        get { return VO_QUEUE_ID.CHARACTER_CARROT; }
    }

    #region private methods

    /// <summary>
    /// Listens on the shared dispatcher, so every character sees every request. Both handlers
    /// therefore check the "character" key before acting.
    /// </summary>
    protected override void _addEventListeners()
    {
        base._addEventListeners();

        SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
        SoltaRa.instance.dispatcher.addEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
    }

    /// <summary>
    /// Mirrors _addEventListeners, removing exactly the same two event and handler pairs so no
    /// stale callback is left on the global dispatcher.
    /// </summary>
    protected override void _removeEventListeners()
    {
        base._removeEventListeners();

        SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
    }

    /// <summary>
    /// Every state change goes through here. The first switch is a guard that rejects a POKE unless
    /// the carrot is currently IDLE or IDLE_BOUNCE. A rejected poke returns before the state
    /// changes, so the running animation is left alone. For example, a click during VO_033 is
    /// ignored, while a click during idle plays the poke animation and sound.
    /// </summary>
    private void _setStateCarrot(STATE_CARROT state)
    {
        switch (state)
        {
            case STATE_CARROT.POKE:
                switch (_stateCarrot)
                {
                    case STATE_CARROT.IDLE:
                    case STATE_CARROT.IDLE_BOUNCE:
                        break;

                    default:
                        return;
                }
                break;
        }

        // The state is stored before its animation starts. Completion handlers and later guards
        // therefore see the new value even if setAnimation calls back synchronously.
        _stateCarrot = state;

        switch (_stateCarrot)
        {
            case STATE_CARROT.IDLE:
                // Idle, idle_bounce and dance pass 1 and true as extra arguments. The one-shot
                // states leave these arguments at their defaults.
                setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_idle, 1, true);
                break;

            case STATE_CARROT.IDLE_BOUNCE:
                setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_idle_bounce, 1, true);
                break;

            case STATE_CARROT.SWOON:
                setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_swoon);
                break;

            case STATE_CARROT.THINKING:
                setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_thinking);
                break;

            case STATE_CARROT.POKE:
                setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_poke);
                // The poke sound is played directly rather than through setAnimationAndVoice. It
                // is therefore not part of the _primeVoice list.
                ConstantsLocalization.playSound(SOUND.VO_007a);
                break;

            case STATE_CARROT.LETTER_C:
                // Visibility is forced on here because the letter C can be requested while the
                // carrot is hidden. performLetterC also sets it before placing the character.
                visible = true;
                setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_letter_c);
                break;

			case STATE_CARROT.CHOP_IDLE:
				// Unlike idle, this call passes 0 as the third argument.
				setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_Final_VO_chopchopstart, 0);
				break;

            case STATE_CARROT.VO_033	:   setAnimationAndVoice(SOUND.VO_033, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_033		);    break;
            case STATE_CARROT.VO_039	:   setAnimationAndVoice(SOUND.VO_039, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_039		);    break;
            case STATE_CARROT.VO_080	:   setAnimationAndVoice(SOUND.VO_080, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_080		);    break;
            // VO_082a and VO_082b share the single SOUND.VO_082 clip and differ only in which
            // animation plays with it.
            case STATE_CARROT.VO_082a	:   setAnimationAndVoice(SOUND.VO_082, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_082a		);    break;
            case STATE_CARROT.VO_082b	:   setAnimationAndVoice(SOUND.VO_082, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_082b		);    break;
            case STATE_CARROT.VO_068	:   setAnimationAndVoice(SOUND.VO_068, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_068		);    break;
            case STATE_CARROT.VO_034	:   setAnimationAndVoice(SOUND.VO_034, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_034		);    break;
            case STATE_CARROT.VO_035	:   setAnimationAndVoice(SOUND.VO_035, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_035		);    break;
            case STATE_CARROT.VO_036	:   setAnimationAndVoice(SOUND.VO_036, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_036		);    break;
            case STATE_CARROT.VO_040	:   setAnimationAndVoice(SOUND.VO_040, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_040		);    break;
            case STATE_CARROT.VO_041	:   setAnimationAndVoice(SOUND.VO_041, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_041		);    break;
            case STATE_CARROT.VO_038	:   setAnimationAndVoice(SOUND.VO_038, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_038		);    break;
            case STATE_CARROT.VO_070	:   setAnimationAndVoice(SOUND.VO_070, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_070		);    break;
            case STATE_CARROT.VO_071	:   setAnimationAndVoice(SOUND.VO_071, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_071		);    break;
            case STATE_CARROT.VO_072	:   setAnimationAndVoice(SOUND.VO_072, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_072		);    break;
            // FINAL_VO_60 and DIALOG_4B start an animation without a voice clip.
            case STATE_CARROT.FINAL_VO_60	:   setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_Final_VO_60);    break;
            case STATE_CARROT.VO_074	:   setAnimationAndVoice(SOUND.VO_074, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_074		);    break;
            case STATE_CARROT.VO_069	:   setAnimationAndVoice(SOUND.VO_069, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_069		);    break;
            case STATE_CARROT.VO_075	:   setAnimationAndVoice(SOUND.VO_075, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_075		);    break;
            case STATE_CARROT.VO_076	:   setAnimationAndVoice(SOUND.VO_076, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_076		);    break;
            case STATE_CARROT.VO_077	:   setAnimationAndVoice(SOUND.VO_077, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_077		);    break;
            case STATE_CARROT.VO_078	:   setAnimationAndVoice(SOUND.VO_078, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_078		);    break;
            case STATE_CARROT.VO_044	:   setAnimationAndVoice(SOUND.VO_044, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_044		);    break;
            case STATE_CARROT.Dialog5_alt	:   setAnimationAndVoice(SOUND.Dialog5_alt, 0, SPINE_ANIM.CarrotGameplayCharacter_Dialog5_alt		);    break;
            case STATE_CARROT.DIALOG_4B		:   setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_Dialog_4b);    break;
            // DIALOG_6, the P_ states and NONE only record the state. The previous animation keeps
            // playing, but a later poke will be rejected because the state is no longer IDLE.
            case STATE_CARROT.DIALOG_6		:   break;
            case STATE_CARROT.VO_088		:   setAnimationAndVoice(SOUND.VO_088, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_088);    break;
            case STATE_CARROT.VO_089		:   setAnimationAndVoice(SOUND.VO_089, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_089);    break;
            case STATE_CARROT.VO_090		:   setAnimationAndVoice(SOUND.VO_090, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_090);    break;

            case STATE_CARROT.P_003A	: break;
            case STATE_CARROT.P_004B	: break;
            case STATE_CARROT.P_005A_A	: break;
            case STATE_CARROT.P_005B_B	: break;
            case STATE_CARROT.P_005C	: break;
            case STATE_CARROT.P_006A	: break;
            case STATE_CARROT.P_007A	: break;
            case STATE_CARROT.P_008B	: break;
            case STATE_CARROT.P_009A	: break;
            case STATE_CARROT.P_010B	: break;
            case STATE_CARROT.P_011A	: break;
            case STATE_CARROT.P_012B	: break;
            case STATE_CARROT.VO_015	:   setAnimationAndVoice(SOUND.VO_015, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_015); break;
            case STATE_CARROT.VO_157	:   setAnimationAndVoice(SOUND.VO_157, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_157); break;
            case STATE_CARROT.VO_162	:   setAnimationAndVoice(SOUND.VO_162, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_162); break;
            case STATE_CARROT.VO_184	:   setAnimationAndVoice(SOUND.VO_184, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_184); break;
            case STATE_CARROT.VO_185	:   setAnimationAndVoice(SOUND.VO_185, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_185); break;
            case STATE_CARROT.VO_195	:   setAnimationAndVoice(SOUND.VO_195, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_195); break;
            case STATE_CARROT.VO_189	:   setAnimationAndVoice(SOUND.VO_189, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_189); break;
            case STATE_CARROT.VO_191	:   setAnimationAndVoice(SOUND.VO_191, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_191); break;
            case STATE_CARROT.VO_190	:   setAnimationAndVoice(SOUND.VO_190, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_190); break;
            case STATE_CARROT.VO_192	:   setAnimationAndVoice(SOUND.VO_192, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_192); break;
            case STATE_CARROT.VO_197	:   setAnimationAndVoice(SOUND.VO_197, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_197); break;
            case STATE_CARROT.VO_196	:   setAnimationAndVoice(SOUND.VO_196, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_196); break;
            case STATE_CARROT.VO_198	:   setAnimationAndVoice(SOUND.VO_198, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_198); break;
            case STATE_CARROT.VO_199	:   setAnimationAndVoice(SOUND.VO_199, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_199); break;
            case STATE_CARROT.VO_194	:   setAnimationAndVoice(SOUND.VO_194, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_194); break;
            case STATE_CARROT.VO_204	:   setAnimationAndVoice(SOUND.VO_204, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_204); break;
            case STATE_CARROT.VO_205	:   setAnimationAndVoice(SOUND.VO_205, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_205); break;
            case STATE_CARROT.DANCE		:   setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_dance, 1, true); break;
            case STATE_CARROT.NONE		: break;
        }
    }

    /// <summary>
    /// Called by the base class for a voice. Only the SOUND values listed here are started through
    /// _startVoiceAutomatic on the given track entry. Any other value, including VO_007a used by
    /// the poke, falls through and does nothing.
    /// </summary>
    protected override void _primeVoice(SOUND voice, int trackEntry = 0)
    {
        switch (voice)
        {
            case SOUND.VO_033:
            case SOUND.VO_034:
            case SOUND.VO_035:
            case SOUND.VO_036:
            case SOUND.VO_038:
            case SOUND.VO_039:
            case SOUND.VO_040:
            case SOUND.VO_041:
            case SOUND.VO_044:
            case SOUND.VO_068:
            case SOUND.VO_069:
            case SOUND.VO_070:
            case SOUND.VO_071:
            case SOUND.VO_072:
            case SOUND.VO_074:
            case SOUND.VO_075:
            case SOUND.VO_076:
            case SOUND.VO_077:
            case SOUND.VO_078:
            case SOUND.VO_080:
            case SOUND.VO_082:
            case SOUND.VO_088:
            case SOUND.VO_089:
            case SOUND.VO_090:
            case SOUND.VO_184:
            case SOUND.VO_185:
            case SOUND.VO_189:
            case SOUND.VO_190:
            case SOUND.VO_191:
            case SOUND.VO_192:
            case SOUND.VO_194:
            case SOUND.VO_195:
            case SOUND.VO_196:
            case SOUND.VO_197:
            case SOUND.VO_198:
            case SOUND.VO_199:
            case SOUND.VO_204:
            case SOUND.VO_205:
			case SOUND.VO_157:
			case SOUND.VO_162:
			case SOUND.VO_164:
			case SOUND.VO_015:
            case SOUND.Dialog5_alt:
				_startVoiceAutomatic(voice, trackEntry);
                break;
        }
    }

    protected override void _handleAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        var eventName = e.Data.Name;
        switch (eventName)
        {
        }
    }

    /// <summary>
    /// Fires when a track finishes. The animation name is read from the track's current entry and
    /// first broadcast for CARROT so other listeners can chain off it. The switch then decides what
    /// the carrot does next.
    /// </summary>
    protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
    {
        var _animationName = state.GetCurrent(trackIndex).animation.Name;

        ConstantsEvent.animationComplete(CHARACTER.CARROT, _animationName);

        switch (_animationName)
        {
            case "idle":
                // Completing "idle" is reported to the activity queue as the end of the IDLE
                // activity, rather than restarting idle directly.
                _activityQueue.finishActivity(CARROT_GAMEPLAY_ACITIVITY.IDLE);
                break;

            // These names complete without any follow-up, so the carrot stays wherever the
            // animation left it until a new request arrives.
            case "thinking":
            case "dance":
            case "letter_c":
            case "Dialog5_alt":
            case "Dialog 4b":
			case "Final_VO_chopchopstart":
                break;

            // Voice-line animations listed here also hold at their end. The list includes the _uk
            // and _fr names, so localized animations behave like the base ones.
            case "Final_VO_60":
            case "VO_033":
            case "VO_034":
            case "VO_035":
            case "VO_036":
            case "VO_037":
            case "VO_038":
            case "VO_039":
            case "VO_040":
            case "VO_041":
            case "VO_044":
            case "VO_068":
            case "VO_069":
            case "VO_070":
            case "VO_071":
            case "VO_072":
            case "VO_074":
            case "VO_075":
            case "VO_076":
            case "VO_077":
            case "VO_078":
            case "VO_080":
            case "VO_088":
            case "VO_089":
            case "VO_090":
            case "VO_189":
            case "VO_190":
            case "VO_191":
            case "VO_192":
            case "VO_194":
            case "VO_195":
            case "VO_196":
            case "VO_197":
            case "VO_198":
            case "VO_199":
            case "VO_204":
            case "VO_205":

            case "VO_036_uk":
            case "VO_072_uk":

            case "VO_033_fr":
            case "VO_034_fr":
            case "VO_035_fr":
            case "VO_036_fr":
            case "VO_038_fr":
            case "VO_039_fr":
            case "VO_040_fr":
            case "VO_041_fr":
            case "VO_044_fr":
            case "VO_068_fr":
            case "VO_069_fr":
            case "VO_070_fr":
            case "VO_071_fr":
            case "VO_072_fr":
            case "VO_074_fr":
            case "VO_075_fr":
            case "VO_076_fr":
            case "VO_077_fr":
            case "VO_078_fr":
            case "VO_080_fr":
            case "VO_088_fr":
            case "VO_089_fr":
            case "VO_090_fr":
            case "VO_189_fr":
            case "VO_190_fr":
            case "VO_191_fr":
            case "VO_192_fr":
            case "VO_194_fr":
            case "VO_195_fr":
            case "VO_196_fr":
            case "VO_197_fr":
            case "VO_198_fr":
            case "VO_199_fr":
            case "VO_204_fr":
            case "VO_205_fr":
                break;

            // Any name not listed above, for example the poke or swoon animation, sends the carrot
            // back to idle. This is how one-shot reactions return to the resting loop.
            default:
                _performIdle();
                break;
        }
    }

    /// <summary>
    /// Handles a leave request. Events for other characters are dropped; for CARROT the character
    /// leaves to DEFAULT_OFF_POSITION.
    /// </summary>
    private void _onEventCharacterLeave(WMEvent pEvent)
    {
        CHARACTER character = pEvent.data.getValue<CHARACTER>("character");

        if (character != CHARACTER.CARROT)
        {
            return;
        }

        leave(DEFAULT_OFF_POSITION);
    }

    /// <summary>
    /// Maps a requested SPINE_ANIM to a carrot state. Requests for other characters are ignored.
    /// </summary>
    private void _onEventRequestAnimation(WMEvent wmEvent)
    {
        CHARACTER target = wmEvent.data.getValue<CHARACTER>("character");

        if (target != CHARACTER.CARROT)
        {
            return;
        }

        // When "enter" is true, the entrance starts before the animation is chosen. Both happen
        // from the same event, so a request can bring the carrot on stage and start a voice line
        // in one step.
        if (wmEvent.data.getBool("enter"))
        {
            enter(DEFAULT_ON_POSITION);
        }

        SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM>("animation");

        // SPINE_ANIM values missing from this switch are silently ignored. Among them are poke,
        // idle_bounce and letter_c, which are reached only through _click and performLetterC.
        switch (animation)
        {
            case SPINE_ANIM.CarrotGameplayCharacter_VO_033	: _setStateCarrot(STATE_CARROT.VO_033	); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_039	: _setStateCarrot(STATE_CARROT.VO_039); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_080	: _setStateCarrot(STATE_CARROT.VO_080); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_082a	: _setStateCarrot(STATE_CARROT.VO_082a); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_082b	: _setStateCarrot(STATE_CARROT.VO_082b); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_068	: _setStateCarrot(STATE_CARROT.VO_068); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_034	: _setStateCarrot(STATE_CARROT.VO_034); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_035	: _setStateCarrot(STATE_CARROT.VO_035); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_036	: _setStateCarrot(STATE_CARROT.VO_036); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_040	: _setStateCarrot(STATE_CARROT.VO_040); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_041	: _setStateCarrot(STATE_CARROT.VO_041); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_038	: _setStateCarrot(STATE_CARROT.VO_038); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_070	: _setStateCarrot(STATE_CARROT.VO_070); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_071	: _setStateCarrot(STATE_CARROT.VO_071); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_072	: _setStateCarrot(STATE_CARROT.VO_072); break;
            case SPINE_ANIM.CarrotGameplayCharacter_Final_VO_60	: _setStateCarrot(STATE_CARROT.FINAL_VO_60); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_074	: _setStateCarrot(STATE_CARROT.VO_074); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_069	: _setStateCarrot(STATE_CARROT.VO_069); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_075	: _setStateCarrot(STATE_CARROT.VO_075); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_076	: _setStateCarrot(STATE_CARROT.VO_076); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_077	: _setStateCarrot(STATE_CARROT.VO_077); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_078	: _setStateCarrot(STATE_CARROT.VO_078); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_044	: _setStateCarrot(STATE_CARROT.VO_044); break;
            case SPINE_ANIM.CarrotGameplayCharacter_Dialog_4b: _setStateCarrot(STATE_CARROT.DIALOG_4B); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_088	: _setStateCarrot(STATE_CARROT.VO_088); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_089	: _setStateCarrot(STATE_CARROT.VO_089); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_090	: _setStateCarrot(STATE_CARROT.VO_090); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_015	: _setStateCarrot(STATE_CARROT.VO_015); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_157	: _setStateCarrot(STATE_CARROT.VO_157); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_162	: _setStateCarrot(STATE_CARROT.VO_162); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_184	: _setStateCarrot(STATE_CARROT.VO_184); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_185	: _setStateCarrot(STATE_CARROT.VO_185); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_195	: _setStateCarrot(STATE_CARROT.VO_195); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_189	: _setStateCarrot(STATE_CARROT.VO_189); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_191	: _setStateCarrot(STATE_CARROT.VO_191); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_190	: _setStateCarrot(STATE_CARROT.VO_190); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_192	: _setStateCarrot(STATE_CARROT.VO_192); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_197	: _setStateCarrot(STATE_CARROT.VO_197); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_196	: _setStateCarrot(STATE_CARROT.VO_196); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_198	: _setStateCarrot(STATE_CARROT.VO_198); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_199	: _setStateCarrot(STATE_CARROT.VO_199); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_194	: _setStateCarrot(STATE_CARROT.VO_194); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_204	: _setStateCarrot(STATE_CARROT.VO_204); break;
            case SPINE_ANIM.CarrotGameplayCharacter_VO_205	: _setStateCarrot(STATE_CARROT.VO_205); break;

            // Thinking goes through the public performThinking, so external callers and events
            // share one path.
            case SPINE_ANIM.CarrotGameplayCharacter_thinking:
                performThinking();
                break;

            case SPINE_ANIM.CarrotGameplayCharacter_swoon:
                _setStateCarrot(STATE_CARROT.SWOON);
                break;

            case SPINE_ANIM.CarrotGameplayCharacter_idle:
                _setStateCarrot(STATE_CARROT.IDLE);
                break;

            case SPINE_ANIM.CarrotGameplayCharacter_Dialog5_alt:
                _setStateCarrot(STATE_CARROT.Dialog5_alt);
                break;

            case SPINE_ANIM.CarrotGameplayCharacter_dance:
                _setStateCarrot(STATE_CARROT.DANCE);
                break;

            case SPINE_ANIM.CarrotGameplayCharacter_Final_VO_chopchopstart:
                _setStateCarrot(STATE_CARROT.CHOP_IDLE);
                break;
        }
    }

    /// <summary>
    /// The poke is attempted before the base click runs. Because _setStateCarrot rejects it outside
    /// idle, a click during a voice line still reaches base._click but does not interrupt the
    /// animation.
    /// </summary>
    protected override void _click()
    {
        _setStateCarrot(STATE_CARROT.POKE);
        base._click();
    }

    /// <summary>
    /// Press feedback is a 0.15 s quad-out shrink to 95% scale. Alpha is included at 1 so a press
    /// never leaves the carrot faded.
    /// </summary>
    protected override void _renderDown()
    {
        _tweener.tween(this, 0.15f, new Dictionary<string, float>
        {
            {"scale", 0.95f},
            {"alpha", 1f},
        },
            true, EASE.EASE_QUAD_OUT);
    }

    /// <summary>
    /// Restores scale 1 with the same timing and easing as _renderDown, then defers to _renderUp
    /// for the rest of the release handling.
    /// </summary>
    protected override void _renderReturnUp()
    {
        _tweener.tween(this, 0.15f, new Dictionary<string, float>
        {
            {"scale", 1},
            {"alpha", 1f},
        },
            true, EASE.EASE_QUAD_OUT);

        _renderUp();
    }

    /// <summary>
    /// Called by the queue when an activity starts. The id is cast back to the carrot activity
    /// enum, and only IDLE has an effect.
    /// </summary>
    private void _startActivity(ActivityQueue<CARROT_GAMEPLAY_ACITIVITY>.Activity activity)
    {
        CARROT_GAMEPLAY_ACITIVITY _activityId = (CARROT_GAMEPLAY_ACITIVITY)activity.id;

        switch (_activityId)
        {
            case CARROT_GAMEPLAY_ACITIVITY.IDLE:
                _performIdle();
                break;
        }
    }

    /// <summary>
    /// The single route into idle. It is used by the constructor, by the queue, and by the default
    /// completion case.
    /// </summary>
    private void _performIdle()
    {
        _setStateCarrot(STATE_CARROT.IDLE);
    }

    public void performThinking()
    {
        _setStateCarrot(STATE_CARROT.THINKING);
    }

    /// <summary>
    /// Places the carrot for the letter C animation. It is made visible, scale is reset to 1, x is
    /// set to 0 and y to pY, which defaults to 225. The LETTER_C state is applied last, so the
    /// animation starts from the new position and size.
    /// </summary>
    public void performLetterC(float pY = 225f)
    {
        visible = true;

        scale = 1;
        pos.x = 0;
        pos.y = pY;
        _setStateCarrot(STATE_CARROT.LETTER_C);
    }
    #endregion
}
