/*
 * Plays a timed apple-cutting clue. giveClue queues a voice line, switches the world hardware to
 * the cutting board and arms the first countdown. update counts `_timer` down by dt. When it
 * reaches zero, the step stored in `_timerResponse` runs, and each step arms the next one through
 * `_setTimerResponse`: the apple enters, then the knife enters, then both slice, then the seeds
 * show. hide stops the voice queue and sends the apple and knife out.
 */
using UnityEngine;

public class AppleClueSeeds : Clue 
{
	private AppleFood _apple;
	private KnifeUtensil _knife;
	private TimerResponse _timerResponse;
	/// <summary>
	/// Seconds left before `_timerResponse` runs; zero means no step is pending.
	/// </summary>
	private float _timer;
	
	public AppleClueSeeds(WorldGamesGuess world, WMTweener tweener, string id = "AppleClueSeeds", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Both start hidden at slightly different z depths, so the knife sits just in front of the
		// apple.
		_apple = this.addElement<AppleFood>(new AppleFood(_tweener, "Apple", 0f, 0f, -2.19f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		_knife = this.addElement<KnifeUtensil>(new KnifeUtensil(_tweener, "Knife", 0f, 0f, -2.21f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		_apple.visible = false;
		_knife.visible = false;
		
		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		_apple = null;
		_knife = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_apple.leaveScaleDown();
		_knife.leaveScale();
	}
	
	public override void stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue()
	{
		this.giveClueVO();
		
		_setStateHardwareCuttingBoard();
		// Timeline from this call: apple enters at 0.25s, knife at 0.75s, slice at 1.25s, seeds at
		// 2.25s, and the chain ends at 6.25s.
		_setTimerResponse(TimerResponse.APPLE, 0.25f);
	}
	
	public override void giveClueVO() 
	{
		VOManager.instance.queueClip(SOUND.VO_209, VO_QUEUE_ID.DEFAULT);
	}
	
	public override void update(float dt) 
	{
		base.update(dt);
		
		// Only a positive timer counts down, so a step fires once, and nothing more happens until
		// `_setTimerResponse` arms the timer again.
		if(_timer > 0)
		{
			_timer -= dt;
			
			if(_timer <= 0)
			{
				// A frame whose dt overshoots would leave a negative value, so this clamps it back
				// to the idle zero.
				_timer = 0;
				
				switch(_timerResponse)
				{
					case TimerResponse.APPLE:
					{
						_tellAppleToEnter();
						break;
					}
					
					case TimerResponse.KNIFE:
					{
						_tellKnifeToEnter();
						break;
					}
					
					case TimerResponse.SLICE:
					{
						_tellKnifeToSlice();
						break;
					}
					
					case TimerResponse.SEEDS:
					{
						_tellAppleToPerformSeeds();
						break;
					}
				}
			}
		}
	}
	
	private void _setStateHardwareCuttingBoard(params object[] parameters)
	{
		_world.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);
	}
	
	private void _tellAppleToEnter()
	{
		_apple.enterBounceScale(0f, 0f, _apple.z, 1f);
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
		_apple.slice(0f);
		_setTimerResponse(TimerResponse.SEEDS, 1f);
	}
	
	private void _tellAppleToPerformSeeds()
	{
		_apple.performShowSeeds();
		// COMPLETE has no case in the update switch, so when this last timer expires nothing runs
		// and the sequence stops.
		_setTimerResponse(TimerResponse.COMPLETE, 4f);
	}
	
	private void _setTimerResponse(TimerResponse timerResponse, float duration)
	{
		_timerResponse = timerResponse;
		_timer = duration;
	}
	
	
	private enum TimerResponse
	{
		/// <summary>
		/// NONE is the enum's zero value, so `_timerResponse` holds NONE until giveClue first arms
		/// the timer.
		/// </summary>
		NONE = 0,
		APPLE,
		KNIFE,
		SLICE,
		SEEDS,
		COMPLETE
	}
}
