/*
 * Drives the carrot character through a scripted intro: a chain of hops, voiced dialog lines, food
 * picking and exit hops, run as activities on an ActivityQueue. Queued activities reach
 * _startActivity through the queue's start event, which turns each one into a state change, a jump
 * tween or a callback. When the matching Spine animation completes, _handleAnimationComplete
 * finishes that activity, and for dialog lines it also queues the next one. _stateCarrot records
 * the current pose state and gates pokes, which only play their voice while idle.
 * startIntroSequence begins the chain, and a final callback dispatches FLOW.SKIP_HIT after the
 * exit hops.
 */
using UnityEngine;

public class CarrotCharacterIntro : Character
{
    #region CarrotCharacter Private Members

    /// <summary>
    /// Current pose state, set only through _setStateCarrot; the only logic that reads it is the
    /// poke guard, which drops a POKE unless this is IDLE.
    /// </summary>
    private STATE_CARROT _stateCarrot = STATE_CARROT.NONE;

    //-----------

    private ActivityQueue<CARROT_INTRO_ACTIVITY> _activityQueue = null;

    #endregion

    /// <summary>
    /// Activity ids queued on _activityQueue and dispatched by _startActivity; the JUMP ids carry a
    /// target position, DIALOG carries a SOUND and DELEGATE carries a callback.
    /// </summary>
    public enum CARROT_INTRO_ACTIVITY
    {
        NONE = 0,
        IDLE,
        WAIT,
        DELEGATE,
        APPEAR,
        JUMP,
        HIDE,
        DIALOG,
        JUMP_1,
        JUMP_2,
        JUMP_3,
        JUMP_4,
        PICK_APPLE,
        PICK_BROCCOLI,
        PICK_TOMATO,
        PICK_CORN,
        APPLE_VO,
        BROCCOLI_VO,
        TOMATO_VO,
        CORN_VO,
    }

    /// <summary>
    /// Pose states applied by _setStateCarrot; each maps to one Spine animation on track 0, except
    /// POKE (voice only), ACTING (resets timeScale) and NONE (nothing).
    /// </summary>
    private enum STATE_CARROT
    {
        NONE = 0,
        IDLE,
        ACTING,

        POKE,

        JUMP,
        JUMP_1,
        JUMP_2,
        JUMP_3,
        JUMP_4,
        PICK_APPLE,
        PICK_BROCCOLI,
        PICK_CORN,
        PICK_TOMATO,
        APPLE_VO,
        BROCCOLI_VO,
        TOMATO_VO,
        CORN_VO,
    }

    #region Constructor / Destructor

    /// <summary>
    /// Builds the character from the CarrotIntroCharacter asset, wires the activity queue, then
    /// enters IDLE so the looping idle animation plays from the start and pokes are accepted.
    /// </summary>
    public CarrotCharacterIntro(WMTweener tweener, string id = "CarrotCharacterIntro", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) 
        : base(tweener, ASSET.CarrotIntroCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true) // NOTE : use underscored assets
    {
        _activityQueue = new ActivityQueue<CARROT_INTRO_ACTIVITY>();
        _activityQueue.eventActivityStart += _startActivity;

        // Reset before the IDLE call; that call also asks the new, empty queue to finish an IDLE
        // activity.
        _stateCarrot = STATE_CARROT.NONE;

        _setStateCarrot(STATE_CARROT.IDLE);

        _showShadow();
    }

    /// <summary>
    /// Tap hit area is 200 wide and 400 high, offset by -200 on y.
    /// </summary>
    protected override float _customHitWidth { get { return 200f; } }
    protected override float _customHitHeight { get { return 400f; } }
    protected override float _customHitOffsetX { get { return 0f; } }
    protected override float _customHitOffsetY { get { return -200f; } }

    /// <summary>
    /// Shadow is offset by -20 on y from the character.
    /// </summary>
    protected override float _shadowOffsetX { get { return 0f; } }
    protected override float _shadowOffsetY { get { return -20f; } }

    /// <summary>
    /// Voice lines from this character go through the CHARACTER_CARROT voice queue.
    /// </summary>
    protected override VO_QUEUE_ID _queueId { get { return VO_QUEUE_ID.CHARACTER_CARROT; } }

    public override void dispose()
    {
        // The start handler is detached before the queue is disposed, and the field is cleared
        // only after base.dispose has run.
        _activityQueue.eventActivityStart -= _startActivity;

        _activityQueue.dispose();

        base.dispose();

        _activityQueue = null;
    }

    #endregion

    #region Public Methods

    protected override void _addEventListeners() // After Construction!!
    {
        base._addEventListeners();

        // Both handlers filter on the event's character value, so they react only to requests
        // aimed at CHARACTER.CARROT.
        SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
        SoltaRa.instance.dispatcher.addEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
    }

    protected override void _removeEventListeners()
    {
        base._removeEventListeners();

        // Removes the same two handlers added in _addEventListeners; the two methods must be kept
        // in step.
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
    }

    /// <summary>
    /// Records the new state and applies its animation or sound. Hop, pick and VO states play a
    /// one-shot animation whose completion is what _handleAnimationComplete uses to finish the
    /// matching activity, so a state here without a matching completion case would leave its
    /// activity unfinished.
    /// </summary>
    private void _setStateCarrot(STATE_CARROT state)
    {
		// Only override an idle animation with poke state
		if (state == STATE_CARROT.POKE && _stateCarrot != STATE_CARROT.IDLE)
			return;
		
        // Example: while a hop plays, the state is JUMP, so a tap does nothing. After an IDLE
        // activity, a tap sets POKE and plays VO_007a. Further taps are then ignored until the
        // next IDLE, because the state is no longer IDLE.
        _stateCarrot = state;

        switch(_stateCarrot)
        {
            case STATE_CARROT.IDLE:
            {
                // This is the only place the IDLE activity is finished: the idle animation loops,
                // and its completion case does not touch the queue.
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.IDLE);

                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_idle, 1.0f, true);
            }
            break;

            case STATE_CARROT.JUMP:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_hop);
            }
            break;

            case STATE_CARROT.JUMP_1:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_hop_01);
            }
            break;

            case STATE_CARROT.JUMP_2:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_hop_02);
            }
            break;

            case STATE_CARROT.JUMP_3:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_hop_03);
            }
            break;

            case STATE_CARROT.JUMP_4:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_hop_04);
            }
            break;

            case STATE_CARROT.PICK_APPLE:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_pick_apple);
            }
            break;

            case STATE_CARROT.PICK_BROCCOLI:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_pick_broccoli);
            }
            break;

            case STATE_CARROT.PICK_TOMATO:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_pick_tomato);
            }
            break;

            case STATE_CARROT.PICK_CORN:
            {
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_pick_corn);
            }
            break;

            case STATE_CARROT.APPLE_VO:
            {
                // Voice and animation start together; VO_022 is among the voices _primeVoice
                // starts automatically, and completion of the VO_022 animation finishes APPLE_VO.
                setAnimationAndVoice(SOUND.VO_022, 0, SPINE_ANIM.CarrotIntroCharacter_VO_022);
            }
            break;

            case STATE_CARROT.BROCCOLI_VO:
            {
                setAnimationAndVoice(SOUND.VO_024, 0, SPINE_ANIM.CarrotIntroCharacter_VO_024);
            }
            break;

            case STATE_CARROT.TOMATO_VO:
            {
                setAnimationAndVoice(SOUND.VO_028, 0, SPINE_ANIM.CarrotIntroCharacter_VO_028);
            }
            break;

            case STATE_CARROT.CORN_VO:
            {
                // VO_025 is paired with CORN_VO; completion of VO_025 or any of its suffixed names
                // finishes the CORN_VO activity.
                setAnimationAndVoice(SOUND.VO_025, 0, SPINE_ANIM.CarrotIntroCharacter_VO_025);
            }
            break;

            case STATE_CARROT.POKE: 
            {
				// A poke only plays a voice: the animation is not changed, and the state stays
				// POKE until the next IDLE.
				ConstantsLocalization.playSound(SOUND.VO_007a);
            }
            break;

			case STATE_CARROT.ACTING:
			{
				// Dialog lines and external animation requests pass through ACTING, which resets
				// playback speed to normal; _doJumpTween divides by timeScale, so later jumps run
				// at their base 0.335 s.
				timeScale = 1f;
			}
			break;

			case STATE_CARROT.NONE:
			{
				// Intentional
			}
			break;
        }
    }    

    /// <summary>
    /// Decides, per voice, whether the base class starts it automatically when primed; the carrot's
    /// dialog and food lines are all listed, so they start with their animation.
    /// </summary>
    protected override void _primeVoice(SOUND voice, int trackEntry = 0)
    {
        switch (voice)
        {           
            case SOUND.VO_005a:
            case SOUND.VO_005b:
            case SOUND.VO_005c:
            case SOUND.VO_005d:
            case SOUND.VO_006:
            case SOUND.VO_007a:
            case SOUND.VO_008:
            case SOUND.VO_009:


            case SOUND.VO_022:
            case SOUND.VO_024:
            case SOUND.VO_025:
            case SOUND.VO_028:

            case SOUND.VO_025_uk:
            {
                _startVoiceAutomatic(voice, trackEntry);                    
            }
            break;

            default: // NOTE : leave other voices to be triggered by animation events!
            {
            }
            break;
        }
    }

    protected override void _handleAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        string eventName = e.Data.Name;

        switch (eventName)
        {
            default:
                break;
        }
    }	

	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{		
        // The name is read from the track's current entry, so it is the animation whose completion
        // is being handled; cases below match both the plain name and its suffixed variants for
        // the same step.
        string animationName = state.GetCurrent(trackIndex).animation.Name;

        // Broadcast for every completion, before the switch, so listeners hear of every carrot
        // animation ending, idle loops included.
        ConstantsEvent.animationComplete(CHARACTER.CARROT, animationName);

        switch (animationName)
		{
            case "idle":
            {
                // NOTE : not in linear queue!                
            }
            break;

            //-----------

            case "VO_005a":
            case "VO_005a_fr":
            {
                // Dialog chain: each line's completion finishes its DIALOG activity and queues the
                // next, so VO_005a leads to b, c and d in turn without any of them being queued up
                // front.
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);

                _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_005b);
            }
            break;

            case "VO_005b":
            case "VO_005b_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);

                _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_005c);
            }
            break;

            case "VO_005c":
            case "VO_005c_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);

                _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_005d);
            }
            break;

            case "VO_005d":
            case "VO_005d_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);

                // After VO_005d, a callback sends INTRO_EXCITED to the four food characters, and
                // then VO_007a is queued behind it.
                _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DELEGATE, () =>
                {
					ConstantsEvent.requestQueueEvent(CHARACTER.APPLE, QUEUE_EVENT_ID.INTRO_EXCITED);
					ConstantsEvent.requestQueueEvent(CHARACTER.BROCCOLI, QUEUE_EVENT_ID.INTRO_EXCITED);
					ConstantsEvent.requestQueueEvent(CHARACTER.TOMATO, QUEUE_EVENT_ID.INTRO_EXCITED);
					ConstantsEvent.requestQueueEvent(CHARACTER.CORN, QUEUE_EVENT_ID.INTRO_EXCITED);
                });

                _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_007a);
            }
            break;

            case "VO_007a":
            case "VO_007a_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);

                // WAIT plays the transition animation; the dialog resumes only when that animation
                // completes.
                _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.WAIT);
            }
            break;

            case "transition":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.WAIT);

                // Resume dialog
                _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_006);
            }
            break;

            case "VO_006":
            case "VO_006_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);

                // VO_006 is the hand-off: its completion queues the whole food-picking sequence in
                // one go, unlike the dialog lines above, which queue one step at a time.
                _queueIntroPickFoods();
            }
            break;
            
            case "VO_008":
            case "VO_008_fr":
            {
                // VO_008 and VO_009 are both queued up front by _queueIntroPickFoods, so their
                // completion only finishes the activity and queues nothing.
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);
            }
            break;
            
            case "VO_009":
            case "VO_009_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.DIALOG);
            } 
            break;

            //-----------

            case "hop":
            {
                // Each hop animation finishes the activity of the same number; the position tween
                // from _doJumpTween runs separately and is not waited on.
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.JUMP);
            }
            break;

            case "hop_01":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.JUMP_1);
            }
            break;

            case "hop_02":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.JUMP_2);
            }
            break;

            case "hop_03":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.JUMP_3);
            }
            break;

            case "hop_04":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.JUMP_4);
            }
            break;

            case "pick_apple":
            {
                // Pick animations finish the pick activity; the plant's own pick animation,
                // requested in the _performPick methods, is not waited on.
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.PICK_APPLE);
            }
            break;

            case "pick_broccoli":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.PICK_BROCCOLI);
            }
            break;

            case "pick_tomato":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.PICK_TOMATO);
            }
            break;

            case "pick_corn":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.PICK_CORN);
            }
            break;

            case "VO_022":
            case "VO_022_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.APPLE_VO);
            }
            break;

            case "VO_024":
            case "VO_024_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.BROCCOLI_VO);
            }
            break;

            case "VO_025":
            // VO_025_uk also completes CORN_VO, matching the VO_025_uk case in _primeVoice.
            case "VO_025_uk":
            case "VO_025_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.CORN_VO);
            } 
            break;

            case "VO_028":
            case "VO_028_fr":
            {
                _activityQueue.finishActivity(CARROT_INTRO_ACTIVITY.TOMATO_VO);
            }          
            break;  
		}       
	}

    //-----------------------------------------------------

    // EVENTS

    private void _onEventCharacterLeave(WMEvent pEvent)
    {
        // Events not addressed to the carrot are ignored; otherwise the carrot leaves toward
        // Character.DEFAULT_OFF_POSITION.
        CHARACTER cCharacter = pEvent.data.getValue<CHARACTER>("character");
        if (cCharacter != CHARACTER.CARROT)
            return;

        leave(Character.DEFAULT_OFF_POSITION);
    }

    private void _onEventRequestAnimation(WMEvent wmEvent)
    {
        CHARACTER cCharacter = wmEvent.data.getValue<CHARACTER>("character");
        if (cCharacter != CHARACTER.CARROT)
            return;

        // An optional enter flag moves the carrot on to DEFAULT_ON_POSITION before the state
        // switches to ACTING, which resets timeScale.
        if (wmEvent.data.getBool("enter") == true)
        {
            enter(DEFAULT_ON_POSITION);
        }

        _setStateCarrot(STATE_CARROT.ACTING);
        SPINE_ANIM cAnimation = wmEvent.data.getValue<SPINE_ANIM>("animation");
        switch (cAnimation)
        {
        }
    }

    //-----------------------------------------------------

    protected override void _click()
    {
        // The state change comes first so the poke voice plays only when idle; base._click runs
        // either way.
        _setStateCarrot(STATE_CARROT.POKE);

        base._click();
    }

    //-----

    protected override void _renderDown()
    {
        // Press feedback: shrinks to 95% over 0.15 s with quad-out easing, keeping alpha at 1.
        _tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>{ { "scale", 0.95f }, { "alpha", 1f } }, true, EASE.EASE_QUAD_OUT);
    }
    
    //-----

    protected override void _renderReturnUp()
    {
        // Restores scale 1 with the same timing as _renderDown, then hands on to _renderUp.
        _tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>{ { "scale", 1f }, { "alpha", 1f } }, true, EASE.EASE_QUAD_OUT);


        _renderUp();
    }

    //-----------------------------------------------------

    private void _startActivity(ActivityQueue<CARROT_INTRO_ACTIVITY>.Activity activity)
    {
        // Called through the queue's start event as each activity begins. The cast must match the
        // overload used when queuing: JUMP ids are read as ActivityFloat3, DIALOG as ActivitySound
        // and DELEGATE as ActivityDelegate.
        switch (activity.id)
        {
            case CARROT_INTRO_ACTIVITY.IDLE:
            {
                _performIdle();
            }
            break;

            //-----------

            case CARROT_INTRO_ACTIVITY.WAIT:
            {
                // WAIT starts the transition animation directly, without changing _stateCarrot;
                // its completion is what resumes the dialog.
                setAnimation(0, SPINE_ANIM.CarrotIntroCharacter_transition);
            }
            break;

            //-----------

            case CARROT_INTRO_ACTIVITY.JUMP:
            {
                ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3 activityFloat3 = activity as ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3;
                _performJump(activityFloat3.x, activityFloat3.y, activityFloat3.z);
            }
            break;

            case CARROT_INTRO_ACTIVITY.JUMP_1:
            {
                ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3 activityFloat3 = activity as ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3;
                _performJump1(activityFloat3.x, activityFloat3.y, activityFloat3.z);
            }
            break;

            case CARROT_INTRO_ACTIVITY.JUMP_2:
            {
                ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3 activityFloat3 = activity as ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3;
                _performJump2(activityFloat3.x, activityFloat3.y, activityFloat3.z);
            }
            break;

            case CARROT_INTRO_ACTIVITY.JUMP_3:
            {
                ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3 activityFloat3 = activity as ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3;
                _performJump3(activityFloat3.x, activityFloat3.y, activityFloat3.z);
            }
            break;

            case CARROT_INTRO_ACTIVITY.JUMP_4:
            {
                ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3 activityFloat3 = activity as ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityFloat3;
                _performJump4(activityFloat3.x, activityFloat3.y, activityFloat3.z);
            }
            break;

            case CARROT_INTRO_ACTIVITY.PICK_APPLE:
            {
                _performPickApple();
            }
            break;

            case CARROT_INTRO_ACTIVITY.PICK_BROCCOLI:
            {
                _performPickBroccoli();
            }
            break;

            case CARROT_INTRO_ACTIVITY.PICK_CORN:
            {
                _performPickCorn();
            }
            break;

            case CARROT_INTRO_ACTIVITY.PICK_TOMATO:
            {
                _performPickTomato();
            }
            break;

            //-----------

            case CARROT_INTRO_ACTIVITY.APPLE_VO:
            {
                _setStateCarrot(STATE_CARROT.APPLE_VO);
            }
            break;

            case CARROT_INTRO_ACTIVITY.BROCCOLI_VO:
            {
                _setStateCarrot(STATE_CARROT.BROCCOLI_VO);
            }
            break;

            case CARROT_INTRO_ACTIVITY.TOMATO_VO:
            {
                _setStateCarrot(STATE_CARROT.TOMATO_VO);
            }
            break;

            case CARROT_INTRO_ACTIVITY.CORN_VO:
            {
                _setStateCarrot(STATE_CARROT.CORN_VO);
            }
            break;

            //-----------

            case CARROT_INTRO_ACTIVITY.DIALOG:
            {
                ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivitySound activitySound = activity as ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivitySound;
                _performDialog(activitySound.sound);
            }
            break;

            case CARROT_INTRO_ACTIVITY.DELEGATE:
            {
                ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityDelegate activityDelegate = activity as ActivityQueue<CARROT_INTRO_ACTIVITY>.ActivityDelegate;
                // Runs the stored callback as the activity starts.
                activityDelegate.activityDelegate();
            }
            break;

            //------------

            case CARROT_INTRO_ACTIVITY.NONE: // Intentional fall through
            default:
                break;
        }
    }    

    #endregion

    //-----------------------------------------------------

    #region Action Performers

    private void _performIdle()
    {
        // Entering IDLE also finishes the IDLE activity inside _setStateCarrot.
        _setStateCarrot(STATE_CARROT.IDLE);
    }

    private void _performPickApple()
    {
        _setStateCarrot(STATE_CARROT.PICK_APPLE);

        // The carrot and apple tree pick animations start together; only the carrot's pick_apple
        // completion finishes the activity.
        ConstantsEvent.requestAnimation(CHARACTER.APPLE_TREE, SPINE_ANIM.AppleTree_pick);
    }

    private void _performPickBroccoli()
    {
        _setStateCarrot(STATE_CARROT.PICK_BROCCOLI);

        ConstantsEvent.requestAnimation(CHARACTER.BROCCOLI_PLANT, SPINE_ANIM.BroccoliPlant_pick);
    }

    private void _performPickCorn()
    {
        _setStateCarrot(STATE_CARROT.PICK_CORN);

        ConstantsEvent.requestAnimation(CHARACTER.CORN_STALK, SPINE_ANIM.CornStalk_pick);
    }

    private void _performPickTomato()
    {
        _setStateCarrot(STATE_CARROT.PICK_TOMATO);

        ConstantsEvent.requestAnimation(CHARACTER.TOMATO_PLANT, SPINE_ANIM.TomatoPlant_pick);
    }

    private void _performJump(float x, float y, float z)
    {
        // The five jump performers differ only in the hop animation; the position tween is the
        // same in each.
        _setStateCarrot(STATE_CARROT.JUMP);

        _doJumpTween(x, y, z);
    }

    private void _performJump1(float x, float y, float z)
    {
        _setStateCarrot(STATE_CARROT.JUMP_1);

        _doJumpTween(x, y, z);
    }

    private void _performJump2(float x, float y, float z)
    {
        _setStateCarrot(STATE_CARROT.JUMP_2);

        _doJumpTween(x, y, z);
    }

    private void _performJump3(float x, float y, float z)
    {
        _setStateCarrot(STATE_CARROT.JUMP_3);

        _doJumpTween(x, y, z);
    }

    private void _performJump4(float x, float y, float z)
    {
        _setStateCarrot(STATE_CARROT.JUMP_4);

        _doJumpTween(x, y, z);
    }

    //-----

    private void _performDialog(SOUND sound)
    {
        // ACTING comes first so timeScale is reset before the voiced animation starts; a sound not
        // listed below starts no animation.
        _setStateCarrot(STATE_CARROT.ACTING);

        switch (sound)
        {
            case SOUND.VO_005a:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_005a);
            }
            break;

            case SOUND.VO_005b:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_005b);
            }
            break;

            case SOUND.VO_005c:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_005c);
            }
            break;

            case SOUND.VO_005d:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_005d);
            }
            break;

            case SOUND.VO_007a:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_007a);
            }
            break;

            case SOUND.VO_006:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_006);
            }
            break;

            case SOUND.VO_008:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_008);
            }
            break;

            case SOUND.VO_009:
            {
                setAnimationAndVoice(sound, 0, SPINE_ANIM.CarrotIntroCharacter_VO_009);
            }
            break;
        }
    }

    #endregion

    //-----------------------------------------------------

    private void _doJumpTween(float x, float y, float z)
    {
        // With a delay of 0, the timer fires at once, so the jump sound plays as the move begins.
        // Tween length is 0.335 / timeScale, for example 0.335 s at timeScale 1 or about 0.168 s
        // at 2.
        float delayDuration = 0f / timeScale;

        const float jumpDuration = 0.335f;

        // Moves pos linearly to the given x, y and z, which are absolute targets, not offsets.
        _tweener.tween(pos, (jumpDuration / timeScale) - delayDuration, new System.Collections.Generic.Dictionary<string, float>{ { "x", x }, { "y", y }, { "z", z } }, true, EASE.LINEAR, delayDuration, "pos");

        _tweener.timer(delayDuration, 0f).onComplete(_playJumpSound);
    }

    //-----------------------------------------------------

    #region Public Methods for Intro Queuing

    public void startIntroSequence()
    {
        // Entry point for the intro; after the first dialog line, each later step is queued by an
        // animation completion.
        _queueIntroJumps1();
    }

    #endregion

    #region Intro Queuing

    private void _queueIntroJumps1()
    {
        // Hops are relative to where the carrot stands now: from x = 0, the three JUMPs land at
        // -50, -100 and -150, with y and z unchanged.
        float x = pos.x;
        float y = pos.y;
        float z = pos.z;

        //-----

        x -= 50f;
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP, x, y, z);

        //-----

        x -= 50f;
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP, x, y, z);

        //-----

        x -= 50f;
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP, x, y, z);

        //-----

        // NOTE : Start VO for rest of sequence here...

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_005a);
    }

    /// <summary>
    /// Queued in one call once VO_006 completes. Targets here are absolute: each food visit is a
    /// hop to a fixed point, a callback starting that food character's hooray, the carrot's pick
    /// animation, and then its voice line.
    /// </summary>
    private void _queueIntroPickFoods()
    {
        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP, 160f, 25f, 0.2f);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DELEGATE, () =>
        {
			ConstantsEvent.requestAnimation(CHARACTER.APPLE, SPINE_ANIM.AppleCharacter_hooray);
        });

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.PICK_APPLE);
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.APPLE_VO);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP_1, 200f, 110f, z);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DELEGATE, () =>
        {
			ConstantsEvent.requestAnimation(CHARACTER.BROCCOLI, SPINE_ANIM.BroccoliCharacter_hooray);
        });

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.PICK_BROCCOLI);
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.BROCCOLI_VO);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP_2, 45f, 45f, z);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DELEGATE, () =>
        {
			ConstantsEvent.requestAnimation(CHARACTER.TOMATO, SPINE_ANIM.TomatoCharacter_hooray);
        });

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.PICK_TOMATO);
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.TOMATO_VO);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP_3, -150f, 120f, -0.15f);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DELEGATE, () =>
        {
			ConstantsEvent.requestAnimation(CHARACTER.CORN, SPINE_ANIM.CornCharacter_hooray);
        });

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.PICK_CORN);
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.CORN_VO);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP_4, -295f, 90f, -0.15f);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_008);
        // Both closing lines are queued back to back; their completion cases only finish the
        // activity.
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DIALOG, SOUND.VO_009);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DELEGATE, () =>
        {
			ConstantsEvent.requestQueueEvent(CHARACTER.APPLE, QUEUE_EVENT_ID.INTRO_LEAVE);
			ConstantsEvent.requestQueueEvent(CHARACTER.BROCCOLI, QUEUE_EVENT_ID.INTRO_LEAVE);
			ConstantsEvent.requestQueueEvent(CHARACTER.TOMATO, QUEUE_EVENT_ID.INTRO_LEAVE);
			ConstantsEvent.requestQueueEvent(CHARACTER.CORN, QUEUE_EVENT_ID.INTRO_LEAVE);
        });

        //-----

        float x = -295f;
        float y = 90f;

        //-----

        x -= 100f;
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP_4, x, y, z);

        //-----

        x -= 100f;
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP_4, x, y, z);

        //-----

        x -= 100f;
        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.JUMP_4, x, y, z);

        //-----

        _activityQueue.queueActivity(CARROT_INTRO_ACTIVITY.DELEGATE, () =>
        {
			// The last activity in the intro queue; it dispatches FLOW.SKIP_HIT.
			ConstantsEvent.dispatchFlowEvent(FLOW.SKIP_HIT);
        });
    }

    #endregion
}
