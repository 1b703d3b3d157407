/*
 * Runs a splash-screen variant of the broccoli character that hops in and then keeps animating on
 * its own through an activity queue. queueIntro queues five hops and an IDLE. The queue reports
 * each start to _startActivity, which sets a state and its animation. _handleAnimationComplete
 * counts repeated plays before finishing an activity. After four idle plays it queues a random
 * jump or hooray followed by IDLE, so the loop continues without outside calls. Clicking while
 * idle cuts the idle short and plays hooray.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class BroccoliCharacterSplash : Character
{
	public enum BROCCOLI_SPLASH_ACTIVITY
	{
		NONE = 0,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	}

	private enum STATE_BROCCOLI
	{
		NONE = 0,
		HOP,
		IDLE,
		JUMP,
		HOORAY
	}

	
	private STATE_BROCCOLI					_stateBroccoli;
	private ActivityQueue<BROCCOLI_SPLASH_ACTIVITY>	_activityQueue;
		
	/// <summary>
	/// Count completed idle and jump plays; each resets to 0 when it reaches its limit of 4 or 3.
	/// </summary>
	private int								_idleLoopCount;
	private int								_jumpCount;
	
	
	public BroccoliCharacterSplash(WMTweener tweener, string id = "BroccoliCharacterSplash", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1.0f, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(tweener, ASSET.BroccoliCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
	{
		_layerMask = 5;

		_activityQueue = new ActivityQueue<BROCCOLI_SPLASH_ACTIVITY>();
		_activityQueue.eventActivityStart += _startActivity;

		_idleLoopCount = 0;
		_jumpCount = 0;

		_stateBroccoli = STATE_BROCCOLI.NONE;

		_showShadow();
	}
	
	
	
	/// <summary>
	/// Fixed hit box of 300 by 200 with a y offset of -275.
	/// </summary>
	protected override float	_customHitWidth { get { return (float)(300); } }
	protected override float	_customHitHeight { get { return (float)(200); } }
	protected override float	_customHitOffsetX { get { return (float)(0); } }
	protected override float	_customHitOffsetY { get { return (float)(-275); } }
		
	protected override VO_QUEUE_ID	_queueId { get { return VO_QUEUE_ID.DEFAULT; } }

	public override void dispose()
	{
		// Stops tweens on both the character (press scaling) and pos (hops) before the queue is
		// dropped.
		_tweener.stop(this);
		_tweener.stop(pos);
		
		_activityQueue.eventActivityStart -= _startActivity;
		_activityQueue.dispose();
		
		base.dispose();
		
		_activityQueue = null;
	}

	
	
	/// <summary>
	/// _handleAnimationComplete replays idle and jump by calling this method again, counting each
	/// play.
	/// </summary>
	private void _setStateBroccoli(STATE_BROCCOLI state)
	{	
		_stateBroccoli = state;
		
		switch (_stateBroccoli)
		{
			case STATE_BROCCOLI.HOP:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_hop_left, 1.0f, false, true);
				break;
	
			case STATE_BROCCOLI.IDLE:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_idle, 1f, false, true);
				break;
	
			case STATE_BROCCOLI.JUMP:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_jump, 1f, false, true);
				break;
	
			case STATE_BROCCOLI.HOORAY:
				setAnimation(0, SPINE_ANIM.BroccoliCharacter_hooray, 1f, false, true);
				break;
			
			case STATE_BROCCOLI.NONE:
				break;
		}
	}
	
	
	
	protected override void	_handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		string animationName = state.GetCurrent(trackIndex).animation.Name;
		ConstantsEvent.animationComplete(CHARACTER.BROCCOLI, animationName);

		switch (animationName)
		{
			case "hop_left":
				_activityQueue.finishActivity(BROCCOLI_SPLASH_ACTIVITY.HOP);
				break;
			
			case "idle":
				// Idle runs four plays. On the first to third completion it is restarted. On the
				// fourth the count resets, IDLE finishes, and a random activity plus a new IDLE is
				// queued.
				++_idleLoopCount;
				if (_idleLoopCount >= 4)
				{
					_idleLoopCount = 0;
					_activityQueue.finishActivity(BROCCOLI_SPLASH_ACTIVITY.IDLE);
					
					_queueRandomAnimation();
				}
				else
				{
					_setStateBroccoli(STATE_BROCCOLI.IDLE);
				}
				break;
			
			case "jump":
				++_jumpCount;
				// Jump plays three times in a row before JUMP finishes.
				if (_jumpCount >= 3)
				{
					_jumpCount = 0;
					_activityQueue.finishActivity(BROCCOLI_SPLASH_ACTIVITY.JUMP);
				}
				else
				{
					_setStateBroccoli(STATE_BROCCOLI.JUMP);
				}
				break;
			case "hooray":
				_activityQueue.finishActivity(BROCCOLI_SPLASH_ACTIVITY.HOORAY);
				// A hooray started by a click was not queued, so the queue can be empty once it
				// finishes. IDLE is queued in that case.
				if (_activityQueue.currentActivity == null)
				{
					_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.IDLE);
				}
				break;
		}
	}
	
	
	private void _startActivity(ActivityQueue<BROCCOLI_SPLASH_ACTIVITY>.Activity activity)
	{
		switch (activity.id)
		{
			case BROCCOLI_SPLASH_ACTIVITY.HOP:
				var hop = activity as ActivityQueue<BROCCOLI_SPLASH_ACTIVITY>.ActivityFloat3;
				// HOP plays hop_left and tweens to the queued target with the same timing as the
				// main character's jump, but with no sound.
				_performJump(hop.x, hop.y, hop.z);
				break;
			
			case BROCCOLI_SPLASH_ACTIVITY.IDLE:
				_setStateBroccoli(STATE_BROCCOLI.IDLE);
				break;
			case BROCCOLI_SPLASH_ACTIVITY.JUMP:
				_setStateBroccoli(STATE_BROCCOLI.JUMP);
				break;
			case BROCCOLI_SPLASH_ACTIVITY.HOORAY:
				_setStateBroccoli(STATE_BROCCOLI.HOORAY);
				break;
		}
	}
	
	private void	_performJump(float x, float y, float z)
	{
		_setStateBroccoli(STATE_BROCCOLI.HOP);
		_doJumpTween(x, y, z);
	}

	private void	_doJumpTween(float x, float y, float z)
	{
		float jumpTime = (0.3f/timeScale);
		_tweener.tween(pos, 0.667f/timeScale - jumpTime, new Dictionary<string, float> { { "x", x }, { "y", y }, { "z", z } }, true, EASE.LINEAR, jumpTime, "pos");
	}
	
	
	public void	queueIntro()
	{
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		// Five hops of 75 each carry the character 375 left of its start, then IDLE begins the
		// idle loop.
		x -= 75;
		_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 75;
		_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 75;
		_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 75;
		_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.HOP, x, y, z);
		
		x -= 75;
		_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.HOP, x, y, z);
		
		_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.IDLE);
	}
	
	private void _queueRandomAnimation()
	{
		// getRandomObject is given JUMP and HOORAY. IDLE is queued after whichever one is chosen,
		// so the idle loop resumes.
		_activityQueue.queueActivity(SoltaRa.instance.random.getRandomObject(BROCCOLI_SPLASH_ACTIVITY.JUMP, BROCCOLI_SPLASH_ACTIVITY.HOORAY));
		_activityQueue.queueActivity(BROCCOLI_SPLASH_ACTIVITY.IDLE);
	}
	
	
	protected override void _click() {
		// Only an idle character reacts: IDLE is finished and HOORAY is set directly, bypassing
		// the queue. base._click runs in every case.
		if (_stateBroccoli == STATE_BROCCOLI.IDLE)
		{
			_activityQueue.finishActivity(BROCCOLI_SPLASH_ACTIVITY.IDLE);
			
			_setStateBroccoli(STATE_BROCCOLI.HOORAY);
		}

		base._click();
	}
	
	protected override void _renderDown() {
		// Pressing shrinks the character to 0.95 over 0.15s; release tweens it back to 1 and then
		// calls _renderUp.
		_tweener.tween(this, 0.15f, new Dictionary<string, float> { { "scale", 0.95f }, { "alpha", 1f } }, true, EASE.EASE_QUAD_OUT);
	}

	
	protected override void _renderReturnUp() {
		_tweener.tween(this, 0.15f, new Dictionary<string, float> { { "scale", 1f }, { "alpha", 1f } }, true, EASE.EASE_QUAD_OUT);
		_renderUp();
	}
}
