/*
 * Runs the splash-screen variant of the tomato, which uses the same asset as TomatoCharacter and
 * its own activity queue. queueIntro hops it left and then starts an idle cycle. In that cycle,
 * every fourth idle completion queues a random jump or hooray followed by idle again, so the cycle
 * repeats for as long as the object lives. Completion callbacks finish the activity tied to each
 * animation. A tap on the idle tomato cuts straight to hooray, and the press tweens scale the
 * character down and back.
 */
using UnityEngine;

// Location / Animation ########################################################
public class TomatoCharacterSplash : Character {

	private enum STATE_TOMATO {
		NONE,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	}
	
	public enum TOMATO_SPLASH_ACTIVITY {
		NONE,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	}
	
	// Private ############
	private STATE_TOMATO _stateTomato;
	private ActivityQueue<TOMATO_SPLASH_ACTIVITY> _activityQueue;
	
	/// <summary>
	/// Counts idle animation completions; it is reset to 0 when the fourth one hands control to a
	/// random animation.
	/// </summary>
	private int _idleLoopCount;

	// Constructor #####################
	public TomatoCharacterSplash (
		WMTweener tweener,
		string id = "TomatoCharacterSplash",
		float x = 0,
		float y = 0,
		float z = 0,
		float rotX = 0,
		float rotY = 0,
		float rotZ = 0,
		float scale = 1,
		float scaleX = 0,
		float scaleY = 0,
		float scaleZ = 0
	) : base (
		tweener,
		ASSET.TomatoCharacter,
		id,
		x, y, z,
		rotX, rotY, rotZ,
		scale, scaleX, scaleY, scaleZ,
		true
	) {
		_layerMask = 5;
		
		_activityQueue = new ActivityQueue<TOMATO_SPLASH_ACTIVITY>();
		_activityQueue.eventActivityStart += _startActivity;
		
		_idleLoopCount = 0;
		
		_stateTomato = STATE_TOMATO.NONE;
		// The shadow is shown at once, and no animation is set until an activity starts.
		_showShadow();
	}

	// Get / Set #######################
	protected override float _customHitWidth {
		// Custom touch area of 350 by 300, shifted 75 down from the origin.
		get { return 350f; }
	}

	protected override float _customHitHeight {
		get { return 300f; }
	}

	protected override float _customHitOffsetX {
		get { return 0f; }
	}
	
	protected override float _customHitOffsetY {
		get { return -75f; }
	}

	protected override VO_QUEUE_ID _queueId {
		get { return VO_QUEUE_ID.DEFAULT; }
	}
	
	
	// Public ##################################################
	public override void dispose() {
		_tweener.stop(this);
		_tweener.stop(pos);
		_activityQueue.eventActivityStart -= _startActivity;
		_activityQueue.dispose();
		
		base.dispose();
		
		_activityQueue = null;
		
	}
	
	
	// Animations ########################
	private void _setStateTomato(STATE_TOMATO state) {
		_stateTomato = state;
		
		switch (_stateTomato) {
		case STATE_TOMATO.HOP:
			setAnimation(0, SPINE_ANIM.TomatoCharacter_hop_left, 1f, false);
			break;
		case STATE_TOMATO.IDLE:
			// Idle is non-looping here, so each pass raises a completion that
			// _handleAnimationComplete counts.
			setAnimation(0, SPINE_ANIM.TomatoCharacter_idle, 1f, false);
			break;
		case STATE_TOMATO.JUMP:
			setAnimation(0, SPINE_ANIM.TomatoCharacter_jump, 1f, false);
			break;
		case STATE_TOMATO.HOORAY:
			setAnimation(0, SPINE_ANIM.TomatoCharacter_hooray, 1f, false);
			break;
		}
	}
	
	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop) {
		string anim = state.GetCurrent(trackIndex).animation.Name;
		ConstantsEvent.animationComplete(CHARACTER.TOMATO, anim);
		
		switch (anim) {
		case "hop_left":
			_activityQueue.finishActivity(TOMATO_SPLASH_ACTIVITY.HOP);
			break;
		case "idle":
			_idleLoopCount++;
			// Trace: completions 1 to 3 replay idle; the 4th resets the count, finishes IDLE and
			// queues JUMP or HOORAY, then IDLE.
			if (_idleLoopCount >= 4) {
				_idleLoopCount = 0;
				_activityQueue.finishActivity(TOMATO_SPLASH_ACTIVITY.IDLE);
				_queueRandomAnimation();
			} else {
				_setStateTomato(STATE_TOMATO.IDLE);
			}
			break;
		case "jump":
			_activityQueue.finishActivity(TOMATO_SPLASH_ACTIVITY.JUMP);
			break;
		case "hooray":
			_activityQueue.finishActivity(TOMATO_SPLASH_ACTIVITY.HOORAY);
				// Requeues IDLE only when nothing else is running, covering the tap-triggered
				// hooray that had no queued follow-up.
				if (_activityQueue.currentActivity == null) {
					_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.IDLE);
				}
			break;
		}
	}
	
	
	// Activity Queue ##############################
	private void _startActivity(ActivityQueue<TOMATO_SPLASH_ACTIVITY>.Activity activity) {
		switch (activity.id) {
		case TOMATO_SPLASH_ACTIVITY.HOP:
			// HOP activities carry their target in an ActivityFloat3.
			ActivityQueue<TOMATO_SPLASH_ACTIVITY>.ActivityFloat3 a = activity as ActivityQueue<TOMATO_SPLASH_ACTIVITY>.ActivityFloat3;
			_performJump(a.x, a.y, a.z);
			break;
		case TOMATO_SPLASH_ACTIVITY.IDLE:
			_setStateTomato(STATE_TOMATO.IDLE);
			break;
		case TOMATO_SPLASH_ACTIVITY.JUMP:
			_setStateTomato(STATE_TOMATO.JUMP);
			break;
		case TOMATO_SPLASH_ACTIVITY.HOORAY:
			_setStateTomato(STATE_TOMATO.HOORAY);
			break;
		default:
			break;
		}
	}
		
	
	// Specialized performance calls ########################
	private void _performJump(float x, float y, float z)
	{
		_setStateTomato(STATE_TOMATO.HOP);
		_doJumpTween(x, y, z);
	}
	
	private void _doJumpTween(float x, float y, float z)
	{
		// Jump high
		float anticBlock = 0.3f / timeScale;
		_tweener.tween(pos, 0.667f/timeScale-anticBlock, new System.Collections.Generic.Dictionary<string, float>(){
			{"x", x}, {"y", y}, {"z", z} },
			true, EASE.LINEAR, anticBlock, "pos");
	}
	
	// Special Intro ##########################
	public void queueIntro()
	{
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		// Six hops of -80 each move the tomato 480 left before idle begins the repeating cycle.
		x -= 80f;
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 80f;
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 80f;
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 80f;
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.HOP, x, y, z);

		x -= 80f;
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 80f;
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.HOP, x, y, z);
		
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.IDLE);
	}

	private void _queueRandomAnimation() {
		// Picks JUMP or HOORAY at random and always follows it with IDLE, so the idle cycle starts
		// again.
		_activityQueue.queueActivity(SoltaRa.instance.random.getRandomObject<TOMATO_SPLASH_ACTIVITY>(TOMATO_SPLASH_ACTIVITY.JUMP, TOMATO_SPLASH_ACTIVITY.HOORAY));
		_activityQueue.queueActivity(TOMATO_SPLASH_ACTIVITY.IDLE);
	}


	// touch /////////////////////////
	protected override void _click() {
		// Only an idle tomato reacts: the IDLE activity is finished and hooray plays directly,
		// outside the queue.
		if (_stateTomato == STATE_TOMATO.IDLE) {
			_activityQueue.finishActivity(TOMATO_SPLASH_ACTIVITY.IDLE);
			_setStateTomato(STATE_TOMATO.HOORAY);
		}
		base._click();
	}
	
	protected override void _renderDown() {
		// Pressing shrinks the character to 0.95 over 0.15s.
		_tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>(){
			{"scale", 0.95f}, {"alpha", 1f} },
			true, EASE.EASE_QUAD_OUT);
	}
	
	protected override void _renderReturnUp() {
		_tweener.tween(this, 0.15f, new System.Collections.Generic.Dictionary<string, float>(){
			{"scale", 1f}, {"alpha", 1f} },
			true, EASE.EASE_QUAD_OUT);
		// Restores full scale, then runs the shared release handling.
		_renderUp();
	}
}
