/*
 * Drives a Spine-animated carrot character from one state field, where each state picks an
 * animation and, for spoken states, a matching voice line. The public queuePick methods push two
 * dialog lines and a caller's delegate onto an activity queue. The queue hands each activity to
 * _startActivity, and _handleAnimationComplete finishes the dialog or idle activity whose
 * animation just ended, which lets the queue move on. Global REQUEST_ANIMATION and CHARACTER_LEAVE
 * events aimed at the carrot can also set states or send it off stage. Most spoken states reached
 * through events leave the stage when their animation completes.
 */
using UnityEngine;

public class CarrotCharacterGamesPlant : Character 
{
	/// <summary>
	/// Kinds of queued work; _startActivity handles IDLE, DIALOG and DELEGATE, and NONE has no case
	/// there.
	/// </summary>
	public enum CARROT_GAMES_PLANT_ACTIVITY
	{
		NONE		= 0,
		IDLE,
		DIALOG,
		DELEGATE,
	}

	/// <summary>
	/// NONE is the default value 0; each VO_ state with a case in _setStateCarrot plays the sound
	/// and animation of the same name.
	/// </summary>
	private enum STATE_CARROT 
	{
		NONE = 0,

		VO_141,
		VO_142,
		VO_144,
		VO_145,
		VO_146,

		VO_140,

		FINAL_VO_21,

		VO_154,
		VO_152,
		VO_155,
		VO_156,
		VO_157,

		VO_151,

		VO_160,
		VO_161,
		VO_162,

		VO_158,

		VO_164,

		VO_169,

		VO_165,

		VO_168,

		VO_167,

		IDLE,
		POKE,
		CHOP_IDLE
	}
	
	/// <summary>
	/// Current state; _handleAnimationComplete reads it to decide whether a finished animation ends
	/// a queued activity or makes the carrot leave, so it must be set when the animation starts.
	/// </summary>
	private STATE_CARROT _stateCarrot;

    /// <summary>
    /// Off-stage target used by every leave call here: 315 units right of stage center, at y 260.
    /// </summary>
    public static readonly Vector3 DEFAULT_OFF_POSITION_PLANT	= new Vector3(ConstantsApp.STAGE_CENTER_X + 315, 260, 0);	
    private ActivityQueue<CARROT_GAMES_PLANT_ACTIVITY> _activityQueue;
    
    public CarrotCharacterGamesPlant(WMTweener tweener, string id = "CarrotCharacterGamesPlant", float x = 0, float y = 0, float z = 0,
                                     float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(tweener, ASSET.CarrotGameplayCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
		_activityQueue = new ActivityQueue<CARROT_GAMES_PLANT_ACTIVITY>( );
		// Every activity the queue starts is routed to _startActivity; dispose removes this
		// handler.
		_activityQueue.eventActivityStart += _startActivity;
		
		_stateCarrot = STATE_CARROT.NONE;
		
		// Starts the idle animation directly, not through the queue.
		idle();
    }

	protected override float _customHitWidth { get { return 200;} }
	
	protected override float _customHitHeight { get { return 400;} }

	protected override float _customHitOffsetX { get { return 0;} }

	/// <summary>
	/// The offset of -200 is half the 400 hit height.
	/// </summary>
	protected override float _customHitOffsetY { get { return -200;} }

	protected override VO_QUEUE_ID _queueId { get { return VO_QUEUE_ID.CHARACTER_CARROT; } }

	public override void dispose()
	{
		// Unhooks the handler before the queue is disposed, and clears the reference only after
		// base.dispose has run.
		_activityQueue.eventActivityStart -= _startActivity;
		_activityQueue.dispose();
		
		base.dispose();
		
		_activityQueue = null;
	}
	
	protected override void _addEventListeners()
	{
		base._addEventListeners();

		// These events are global, so both handlers first check that the event names the carrot.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
        SoltaRa.instance.dispatcher.addEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}

	
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}
	
	
	/// <summary>
	/// Records the new state and starts its animation; states with no case, such as NONE,
	/// CHOP_IDLE, or a VO_ state without a case, only change the stored value.
	/// </summary>
	private void _setStateCarrot(STATE_CARROT state)
	{
		// A poke is ignored while idle; from any other state, such as VO_151, the poke replaces
		// it.
		if (state == STATE_CARROT.POKE && _stateCarrot == STATE_CARROT.IDLE){
			return;
		}

		_stateCarrot = state;
		
		switch(_stateCarrot)
		{
		case STATE_CARROT.IDLE:
			setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_idle, 1, true, true);
			break;
		case STATE_CARROT.POKE:
			setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_poke, 1, false, true);
			// The poke voice is played separately here rather than through setAnimationAndVoice.
			ConstantsLocalization.playSound(SOUND.VO_007a);
			break;
		case STATE_CARROT.VO_140:
			setAnimationAndVoice(SOUND.VO_140, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_140, false);			
			break;
		case STATE_CARROT.VO_141:
			setAnimationAndVoice(SOUND.VO_141, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_141, false);			
			break;
		case STATE_CARROT.VO_142:
			setAnimationAndVoice(SOUND.VO_142, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_142, false);			
			break;
		case STATE_CARROT.VO_144:
			setAnimationAndVoice(SOUND.VO_144, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_144, false);			
			break;
		case STATE_CARROT.VO_145:
			setAnimationAndVoice(SOUND.VO_145, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_145, false);			
			break;
		case STATE_CARROT.VO_146:
			setAnimationAndVoice(SOUND.VO_146, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_146, false);			
			break;
		case STATE_CARROT.VO_154:
			setAnimationAndVoice(SOUND.VO_154, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_154, false);			
			break;
		case STATE_CARROT.VO_152:
			setAnimationAndVoice(SOUND.VO_152, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_152, false);			
			break;
		case STATE_CARROT.VO_155:
			setAnimationAndVoice(SOUND.VO_155, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_155, false);			
			break;
		case STATE_CARROT.VO_156:
			setAnimationAndVoice(SOUND.VO_156, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_156, false);			
			break;
		case STATE_CARROT.VO_157:
			setAnimationAndVoice(SOUND.VO_157, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_157, false);			
			break;
		case STATE_CARROT.VO_151:
			setAnimationAndVoice(SOUND.VO_151, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_151, false);			
			break;
		case STATE_CARROT.VO_160:
			setAnimationAndVoice(SOUND.VO_160, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_160, false);			
			break;
		case STATE_CARROT.VO_161:
			setAnimationAndVoice(SOUND.VO_161, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_161, false);			
			break;
		case STATE_CARROT.VO_158:
			setAnimationAndVoice(SOUND.VO_158, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_158, false);			
			break;
		case STATE_CARROT.VO_162:
			setAnimationAndVoice(SOUND.VO_162, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_162, false);			
			break;
		case STATE_CARROT.VO_164:
			setAnimationAndVoice(SOUND.VO_164, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_164, false);			
			break;
		case STATE_CARROT.VO_169:
			setAnimationAndVoice(SOUND.VO_169, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_169, false);			
			break;
		case STATE_CARROT.VO_165:
			setAnimationAndVoice(SOUND.VO_165, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_165, false);			
			break;
		case STATE_CARROT.VO_168:
			setAnimationAndVoice(SOUND.VO_168, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_168, false);			
			break;
		case STATE_CARROT.VO_167:
			setAnimationAndVoice(SOUND.VO_167, 0, SPINE_ANIM.CarrotGameplayCharacter_VO_167, false);			
			break;
		case STATE_CARROT.NONE:
			break;
			
		}
	}
	

	
	
	/// <summary>
	/// For the listed voices, hands off to _startVoiceAutomatic on the given track; any other voice
	/// does nothing here.
	/// </summary>
	protected override void _primeVoice(SOUND voice, int trackEntry = 0)
	{
		switch(voice)
		{
		case SOUND.VO_140:
		case SOUND.VO_141:
		case SOUND.VO_142:
		case SOUND.VO_144:
		case SOUND.VO_145:
		case SOUND.VO_146:
		case SOUND.VO_151:
		case SOUND.VO_152:
		case SOUND.VO_154:
		case SOUND.VO_155:
		case SOUND.VO_156:
		case SOUND.VO_158:
		case SOUND.VO_160:
		case SOUND.VO_161:
		case SOUND.VO_164:
		case SOUND.VO_165:
		case SOUND.VO_167:
		case SOUND.VO_168:
		case SOUND.VO_169:
			_startVoiceAutomatic(voice, trackEntry);
			break;

		}
	}
	
	
	protected override void _handleAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e){		
	}

	
	/// <summary>
	/// Uses the state set before the animation began. IDLE and the six dialog states finish the
	/// matching queued activity so the next one can start. The event-driven spoken states send the
	/// carrot off stage. POKE and NONE do nothing.
	/// </summary>
	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		switch(_stateCarrot)
		{
		case STATE_CARROT.IDLE:
			_activityQueue.finishActivity(CARROT_GAMES_PLANT_ACTIVITY.IDLE);
			break;
		case STATE_CARROT.VO_141:
		case STATE_CARROT.VO_142:
		case STATE_CARROT.VO_144:
		case STATE_CARROT.VO_145:
		case STATE_CARROT.VO_146:
		case STATE_CARROT.VO_140:
			_activityQueue.finishActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG);			
			break;
		
		case STATE_CARROT.VO_154:
		case STATE_CARROT.VO_152:
		case STATE_CARROT.VO_155:
		case STATE_CARROT.VO_156:
		case STATE_CARROT.VO_157:
		case STATE_CARROT.VO_151:
		case STATE_CARROT.VO_160:
		case STATE_CARROT.VO_161:
		case STATE_CARROT.VO_162:
		case STATE_CARROT.VO_158:
		case STATE_CARROT.VO_164:
		case STATE_CARROT.VO_169:
		case STATE_CARROT.VO_165:
		case STATE_CARROT.VO_168:
		case STATE_CARROT.VO_167:
			leave(DEFAULT_OFF_POSITION_PLANT);
			break;
		}
	}


	private void _onEventCharacterLeave(WMEvent pEvent)
	{
		// Events for any other character are ignored.
		if (pEvent.data.getValue<CHARACTER>("character") != CHARACTER.CARROT){return;}

		leave(DEFAULT_OFF_POSITION_PLANT);
	}


	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.CARROT){return;}
		// When the event carries enter set to true, the carrot moves to its on-stage position
		// before the animation is applied.
		if (wmEvent.data.getBool("enter"))
		{
			enter(DEFAULT_ON_POSITION);
		}

		SPINE_ANIM anim = wmEvent.data.getValue<SPINE_ANIM>("animation");

		// Only the idle and event-driven spoken animations map to states; the six dialog states
		// are reached only through _performDialog, and other animations are ignored.
		switch(anim)
		{
		case SPINE_ANIM.CarrotGameplayCharacter_idle:
			_setStateCarrot(STATE_CARROT.IDLE);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_157:
			_setStateCarrot(STATE_CARROT.VO_157);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_151:
			_setStateCarrot(STATE_CARROT.VO_151);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_164:
			_setStateCarrot(STATE_CARROT.VO_164);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_162:
			_setStateCarrot(STATE_CARROT.VO_162);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_156:
			_setStateCarrot(STATE_CARROT.VO_156);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_169:
			_setStateCarrot(STATE_CARROT.VO_169);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_161:
			_setStateCarrot(STATE_CARROT.VO_161);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_155:
			_setStateCarrot(STATE_CARROT.VO_155);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_168:
			_setStateCarrot(STATE_CARROT.VO_168);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_160:
			_setStateCarrot(STATE_CARROT.VO_160);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_154:
			_setStateCarrot(STATE_CARROT.VO_154);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_167:
			_setStateCarrot(STATE_CARROT.VO_167);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_158:
			_setStateCarrot(STATE_CARROT.VO_158);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_152:
			_setStateCarrot(STATE_CARROT.VO_152);
			break;
		case SPINE_ANIM.CarrotGameplayCharacter_VO_165:
			_setStateCarrot(STATE_CARROT.VO_165);
			break;
		}
	}
	
	protected override void _click()
	{
		// The state is set before the base click handling runs.
		_setStateCarrot(STATE_CARROT.POKE);
		base._click();
	}
	
	/// <summary>
	/// On press, the carrot shrinks to 0.95 scale over 0.15 seconds.
	/// </summary>
	protected override void _renderDown()
	{
		_tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>{
			{"scale", 0.95f},
			{"alpha", 1f}
		});
	}

	protected override void _renderReturnUp()
	{
		// On release, it returns to full scale over the same 0.15 seconds, then hands off to
		// _renderUp.
		_tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>{
			{"scale", 1f},
			{"alpha", 1f}
		});

		_renderUp();
	}

	/// <summary>
	/// Each activity's id must match its stored payload: DIALOG activities carry a sound, and
	/// DELEGATE activities carry a delegate, as queued by the queuePick methods.
	/// </summary>
	private void _startActivity(ActivityQueue<CARROT_GAMES_PLANT_ACTIVITY>.Activity activity)
	{		
		switch (activity.id)
		{
		case CARROT_GAMES_PLANT_ACTIVITY.IDLE:
			idle();
			break;
			
		case CARROT_GAMES_PLANT_ACTIVITY.DIALOG:
			ActivityQueue<CARROT_GAMES_PLANT_ACTIVITY>.ActivitySound soundActivity = activity as ActivityQueue<CARROT_GAMES_PLANT_ACTIVITY>.ActivitySound;
			_performDialog(soundActivity.sound);			
			break;
			
		case CARROT_GAMES_PLANT_ACTIVITY.DELEGATE:
			ActivityQueue<CARROT_GAMES_PLANT_ACTIVITY>.ActivityDelegate delegateActivity = activity as ActivityQueue<CARROT_GAMES_PLANT_ACTIVITY>.ActivityDelegate;
			// A delegate activity is not finished by any code here.
			delegateActivity.activityDelegate();
			break;
		}
	}
	
	/// <summary>
	/// Maps the six dialog sounds to their states; any other sound leaves the state unchanged.
	/// </summary>
	private void _performDialog(SOUND sound)
	{
		switch (sound)
		{
		case SOUND.VO_140:
			_setStateCarrot(STATE_CARROT.VO_140);
			break;
		
		case SOUND.VO_141:
			_setStateCarrot(STATE_CARROT.VO_141);
			break;
		
		case SOUND.VO_142:
			_setStateCarrot(STATE_CARROT.VO_142);
			break;
		
		case SOUND.VO_144:
			_setStateCarrot(STATE_CARROT.VO_144);
			break;
		
		case SOUND.VO_145:
			_setStateCarrot(STATE_CARROT.VO_145);
			break;
		
		case SOUND.VO_146:
			_setStateCarrot(STATE_CARROT.VO_146);
			break;
		}
	}


	/// <summary>
	/// Also used by the IDLE activity, so a queued idle restarts the idle animation.
	/// </summary>
	public void idle()
	{
		_setStateCarrot(STATE_CARROT.IDLE);
	}
	
	/// <summary>
	/// Queues VO_140, then VO_144, then the delegate. For example, when VO_140's animation
	/// completes, _handleAnimationComplete finishes that DIALOG activity and VO_144 starts; when
	/// VO_144 completes, the delegate runs.
	/// </summary>
	public void queuePickApples(EmptyDelegate actionDelegate)
	{
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_140);		
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_144);
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DELEGATE, actionDelegate);
	}
	
	/// <summary>
	/// Same order as queuePickApples, with VO_146 as the second line.
	/// </summary>
	public void queuePickTomatoes(EmptyDelegate actionDelegate)
	{
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_140);		
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_146);
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DELEGATE, actionDelegate);
	}
	
	/// <summary>
	/// Same order as queuePickApples, with VO_145 as the second line.
	/// </summary>
	public void queuePickBroccoli(EmptyDelegate actionDelegate)
	{
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_140);		
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_145);
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DELEGATE, actionDelegate);
	}
	
	/// <summary>
	/// Same order as queuePickApples, with VO_142 as the second line.
	/// </summary>
	public void queuePickCorn(EmptyDelegate actionDelegate)
	{
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_140);		
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_142);
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DELEGATE, actionDelegate);
	}
	
	/// <summary>
	/// Same order as queuePickApples, with VO_141 as the second line.
	/// </summary>
	public void queuePickCarrots(EmptyDelegate actionDelegate)
	{
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_140);		
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DIALOG, SOUND.VO_141);
		_activityQueue.queueActivity(CARROT_GAMES_PLANT_ACTIVITY.DELEGATE, actionDelegate);
	}
}
