/*
 * Drives the tomato character's Spine animations through a queue of activities. Dispatcher events
 * and the public sequence starters add activities to _activityQueue. The queue raises
 * eventActivityStart, and _startActivity routes each activity to a _perform method that sets a
 * state, plays an animation and, for jumps, tweens pos. When Spine reports an animation complete,
 * _handleAnimationComplete finishes the activity that animation belongs to, so each queued step is
 * paced by its animation ending. DANCE is set directly and is never finished through the queue.
 */
using UnityEngine;
using System.Collections.Generic;

// Location / Animation ########################################################
public class TomatoCharacter : Character {

	/// <summary>
	/// Animation states; _setStateTomato maps each one except NONE and POKE to a Spine animation on
	/// track 0.
	/// </summary>
	private enum STATE_TOMATO {
		NONE,
		IDLE,
		APPEAR,
		JUMP,
		JUMP_LEFT,
		HOORAY,
		POKE,
		ENTER_T,
		END_T,
		DANCE
	}

	/// <summary>
	/// Activity ids held by _activityQueue; JUMP, JUMP_LEFT and ENTER_T are queued with an x, y, z
	/// target.
	/// </summary>
	public enum TOMATO_ACTIVITY {
		NONE,
		IDLE,
		APPEAR,
		JUMP,
		HOORAY,
		JUMP_LEFT,
		HIDE,
		ENTER_T,
		END_T
	}

	// Private ############
	private STATE_TOMATO _stateTomato;
	private ActivityQueue<TOMATO_ACTIVITY> _activityQueue;

	// Constructor #####################
	public TomatoCharacter (
		WMTweener tweener,
		string id = "TomatoCharacter",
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
		// The handler is attached before any activity is queued, so no start notification is
		// missed.
		_activityQueue = new ActivityQueue<TOMATO_ACTIVITY>();
		_activityQueue.eventActivityStart += _startActivity;

		// Setting NONE first means the IDLE transition below starts the looping idle animation at
		// once.
		_stateTomato = STATE_TOMATO.NONE;
		_setStateTomato(STATE_TOMATO.IDLE);
	}

	// Get / Set #######################
	protected override float _shadowOffsetX {
		get { return 0f; }
	}

	protected override float _shadowOffsetY {
		get { return -20f; }
	}
	
	protected override VO_QUEUE_ID _queueId {
		get { return VO_QUEUE_ID.CHARACTER_TOMATO; }
	}
	
	
	// Public ##################################################
	public override void dispose() {
		// Stops any jump tween on pos before the queue and base are torn down.
		_tweener.stop(pos);
		_activityQueue.eventActivityStart -= _startActivity;
		_activityQueue.dispose();
		
		base.dispose();
		
		_activityQueue = null;
	}
	
	
	// Inherited ###############################################
	protected override void _addEventListeners() {
		base._addEventListeners();
		
		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}
	protected override void _removeEventListeners() {
		base._removeEventListeners();
		
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}
	
	
	// Animations ########################
	private void _setStateTomato(STATE_TOMATO state) {
		// POKE is accepted only from IDLE; from any other state the call returns and leaves the
		// state and animation unchanged.
		switch (state) {
			case STATE_TOMATO.POKE:
				if (_stateTomato != STATE_TOMATO.IDLE)
					return;
				break;
		}
		
		_stateTomato = state;
		
		switch (_stateTomato) {
			case STATE_TOMATO.IDLE:
				setAnimation(0, SPINE_ANIM.TomatoCharacter_idle, 1f, true);
				break;
			case STATE_TOMATO.APPEAR:
				// APPEAR makes the character visible, which undoes the hiding done by
				// startIntroSequence.
				visible = true;
				setAnimation(0, SPINE_ANIM.TomatoCharacter_appear, 1f, false);
				break;
			case STATE_TOMATO.HOORAY:
				setAnimation(0, SPINE_ANIM.TomatoCharacter_hooray, 1f, false);
				break;
			case STATE_TOMATO.JUMP:
				// Jump plays at 1.5 speed, and hop_left plays at 1.4 speed.
				setAnimation(0, SPINE_ANIM.TomatoCharacter_jump, 1.5f, false);
				break;
			case STATE_TOMATO.JUMP_LEFT:
				setAnimation(0, SPINE_ANIM.TomatoCharacter_hop_left, 1.4f, false);
				break;
			case STATE_TOMATO.ENTER_T:
				setAnimation(0, SPINE_ANIM.TomatoCharacter_letter_t_pull, 1f, false);
				break;
			case STATE_TOMATO.END_T:
				setAnimation(0, SPINE_ANIM.TomatoCharacter_letter_t_end, 1f, false);
				break;
			case STATE_TOMATO.DANCE:
				setAnimation(0, SPINE_ANIM.TomatoCharacter_dance, 1f, true);
				break;
		}
	}
	
	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop) {
		// Spine animation names are matched here, and each completion is reported for TOMATO
		// before the matching activity is finished.
		string anim = state.GetCurrent(trackIndex).animation.Name;
		ConstantsEvent.animationComplete(CHARACTER.TOMATO, anim);
		
		switch (anim) {
			case "appear":
				// The shadow is shown only once the appear animation has finished.
				_showShadow();
				
				_activityQueue.finishActivity(TOMATO_ACTIVITY.APPEAR);
				break;
			case "jump":
				_activityQueue.finishActivity(TOMATO_ACTIVITY.JUMP);
				break;
			case "idle":
				_activityQueue.finishActivity(TOMATO_ACTIVITY.IDLE);
				break;
			case "hooray":
				_activityQueue.finishActivity(TOMATO_ACTIVITY.HOORAY);
				break;
			case "hop_left":
				_activityQueue.finishActivity(TOMATO_ACTIVITY.JUMP_LEFT);
				break;
			case "letter_t_pull":
				_activityQueue.finishActivity(TOMATO_ACTIVITY.ENTER_T);
				break;
			case "letter_t_end":
				_activityQueue.finishActivity(TOMATO_ACTIVITY.END_T);
				break;
		}
	}
	
	
	// Events ##################################
	private void _onEventCharacterLeave(WMEvent pEvent) {
		// Ignores leave requests addressed to other characters.
		CHARACTER targetCharacter = pEvent.data.getValue<CHARACTER>("character");
		if (targetCharacter != CHARACTER.TOMATO)
			return;
		leave(DEFAULT_OFF_POSITION);
	}


	private void _onEventRequestAnimation(WMEvent wmEvent) {
		CHARACTER targetCharacter = wmEvent.data.getValue<CHARACTER>("character");
		if (targetCharacter != CHARACTER.TOMATO)
			return;

		// An optional "enter" flag moves the character on screen before the requested animation is
		// queued.
		if (wmEvent.data.getBool("enter"))
			enter(DEFAULT_ON_POSITION);
		
		SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM>("animation");
		switch (animation) {
			case SPINE_ANIM.TomatoCharacter_appear:
				// Appear is followed by five zig-zag jumps and then IDLE, all queued in one call.
				_activityQueue.queueActivity(TOMATO_ACTIVITY.APPEAR);
				_queueIntroJumps();
				break;
			case SPINE_ANIM.TomatoCharacter_hooray:
				_activityQueue.queueActivity(TOMATO_ACTIVITY.HOORAY);
				_activityQueue.queueActivity(TOMATO_ACTIVITY.IDLE);
				break;
			case SPINE_ANIM.TomatoCharacter_dance:
				// Dance bypasses the queue and loops. No completion case handles it, so it lasts
				// until another state replaces it.
				_setStateTomato(STATE_TOMATO.DANCE);
				break;
		}
	}
	
	
	// Activity Queue ##########################
	private void _startActivity(ActivityQueue<TOMATO_ACTIVITY>.Activity activity) {
		switch (activity.id) {
			case TOMATO_ACTIVITY.APPEAR:
				_performAppear();
				break;
			case TOMATO_ACTIVITY.IDLE:
				_performIdle();
				break;
			case TOMATO_ACTIVITY.HOORAY:
				_performHooray();
				break;
			case TOMATO_ACTIVITY.JUMP:
				// Movement activities are expected to be ActivityFloat3 instances that carry the
				// tween target.
				ActivityQueue<TOMATO_ACTIVITY>.ActivityFloat3 afj = activity as ActivityQueue<TOMATO_ACTIVITY>.ActivityFloat3;
				_performJump(afj.x, afj.y, afj.z);
				break;
			case TOMATO_ACTIVITY.JUMP_LEFT:
				afj = activity as ActivityQueue<TOMATO_ACTIVITY>.ActivityFloat3;
				_performJumpLeft(afj.x, afj.y, afj.z);
				break;
			case TOMATO_ACTIVITY.ENTER_T:
				ActivityQueue<TOMATO_ACTIVITY>.ActivityFloat3 afet = activity as ActivityQueue<TOMATO_ACTIVITY>.ActivityFloat3;
				_performEnterT(afet.x, afet.y, afet.z);
				break;
			case TOMATO_ACTIVITY.END_T:
				_performEndT();
				break;
		}
	}

	private void _performAppear()
	{
		_setStateTomato (STATE_TOMATO.APPEAR);
		ConstantsLocalization.playSound(SOUND.A_boing);
	}

	private void _performIdle()
	{
		_setStateTomato (STATE_TOMATO.IDLE);
	}

	private void _performHooray()
	{
		_setStateTomato(STATE_TOMATO.HOORAY);
	}

	private void _performJump(float x, float y, float z)
	{
		_setStateTomato(STATE_TOMATO.JUMP);

		// Jump high
		float anticBlock = 0.3f / timeScale;
		_tweener.tween(pos, 0.667f/timeScale-anticBlock, new Dictionary<string, float>(){ {"x", x}, {"y", y}, {"z", z} }, true, EASE.LINEAR, anticBlock, "pos");
		_tweener.timer(anticBlock, 0f).onComplete(_playJumpSound);
	}

	private void _performJumpLeft(float x, float y, float z)
	{
		_setStateTomato(STATE_TOMATO.JUMP_LEFT);

		// Jump high
		float anticBlock = 0.3f / timeScale;
		_tweener.tween(pos, 0.667f/timeScale-anticBlock, new Dictionary<string, float>(){ {"x", x}, {"y", y}, {"z", z} }, true, EASE.LINEAR, anticBlock, "pos");
		_tweener.timer(anticBlock, 0f).onComplete(_playJumpSound);
	}

	private void _performEnterT(float x, float y, float z)
	{
		_setStateTomato(STATE_TOMATO.ENTER_T);

		// Jump high
		float anticBlock = 0.318f / timeScale;
		_tweener.tween(pos, 0.773f/timeScale-anticBlock, new Dictionary<string, float>(){ {"x", x}, {"y", y}, {"z", z} }, true, EASE.LINEAR, anticBlock, "pos");
		_tweener.timer(anticBlock, 0f).onComplete(_playJumpSound);
	}

	private void _performEndT()
	{
		_setStateTomato(STATE_TOMATO.END_T);
	}
	
	public override void enterAndHaveParty(Vector3 from, Vector3 to)
	{
		base.enterAndHaveParty (from, to);
		// The base entry runs first, and then the looping dance replaces whatever animation was
		// set.
		_setStateTomato (STATE_TOMATO.DANCE);
	}
	
	
	// Special start ###############################
	protected override void _onEventRequestQueue(WMEvent wmEvent) {
		CHARACTER targetCharacter = wmEvent.data.getValue<CHARACTER>("character");
		QUEUE_EVENT_ID eventId = wmEvent.data.getValue<QUEUE_EVENT_ID>("queueEventId");
		// Only INTRO_EXCITED and INTRO_LEAVE addressed to TOMATO are handled; other ids are
		// ignored.
		if (targetCharacter == CHARACTER.TOMATO) {
			switch (eventId) {
			case QUEUE_EVENT_ID.INTRO_EXCITED:
				_primeExcitedJumps();
				break;
			case QUEUE_EVENT_ID.INTRO_LEAVE:
					_queueIntroLeaveJumps();
				break;
			}
			
		}
	}
	
	// Special Intro ###############################
	public void startIntroSequence()
	{
		// Hidden until an APPEAR activity sets visible back to true.
		visible = false;
	}
	
	private void _queueIntroJumps()
	{
		// Targets are computed from the position when the jumps are queued, not when each jump
		// starts.
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		// Make the zig zag
		x -= 50f;
		y += 30f;
		z -= 0.1f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x += 50f;
		y += 30f;
		z -= 0.1f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x -= 50f;
		y += 30f;
		z -= 0.1f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x -= 50f;
		y += 30f;
		z -= 0.1f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x += 25f;
		y += 30f;
		z -= 0.1f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		_activityQueue.queueActivity(TOMATO_ACTIVITY.IDLE);
	}
	
	private void _primeExcitedJumps() {
		_queueExcitedJumps();
	}
	
	private void _queueExcitedJumps()
	{
		// Five jumps wiggle x by +15, -15, +15, -15 and 0 relative to the start, with y and z
		// held, then return to idle.
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		x += 15f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x -= 30f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x += 30f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x -= 30f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		x += 15f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP, x, y, z);
		
		_activityQueue.queueActivity(TOMATO_ACTIVITY.IDLE);
	}
	
	private void _queueIntroLeaveJumps()
	{
		// Seven left hops of -100 each move the character 700 to the left. No IDLE is queued after
		// them.
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;

		x -= 100f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP_LEFT, x, y, z);
		 
		x -= 100f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP_LEFT, x, y, z);
		
		x -= 100f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP_LEFT, x, y, z);

		x -= 100f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.JUMP_LEFT, x, y, z);
	}
	
	// Special Guess The T #############################
	public void startGameGuessTSequence()
	{
		_queueGameGuessT();
	}
	
	private void _queueGameGuessT()
	{
		visible = true;
		scale = 1f;
		// Resets x to -600 before queuing, so three ENTER_T moves land at -400, -200 and 0. END_T
		// then plays in place.
		pos.x = -600f;
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;

		x += 200f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.ENTER_T, x, y, z);
		
		x += 200f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.ENTER_T, x, y, z);
		
		x += 200f;
		_activityQueue.queueActivity(TOMATO_ACTIVITY.ENTER_T, x, y, z);

		_activityQueue.queueActivity(TOMATO_ACTIVITY.END_T, x, y, z);
	}
	
	
}
