/*
 * Reveals the chicken answer. A Chicken element is created hidden at (-10, 255).
 * handleCorrectAnswer queues voice clips, brings it in at scale 0.25, starts its standing
 * animation and schedules _completeQuestion after 7 seconds. hide stops the voice queue and scales
 * the chicken out.
 */
using UnityEngine;

public class EggAnswerChicken:Answer
{
	#region CONST
	private const float _CHICKEN_SCALE = 0.25f;
	private const float _CHICKEN_X = -10f;
	private const float _CHICKEN_Y = 255f;
	#endregion


	#region MEMBERS
	private Chicken _chicken;
	#endregion


	public EggAnswerChicken (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "EggAnswerChicken", 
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
		world,
		tweener,
		id,
		x,
		y,
    	z,
    	rotX,
    	rotY,
    	rotZ,
    	scale,
    	scaleX,
    	scaleY,
    	scaleZ
	){
		_chicken = addElement<Chicken> (new Chicken (_tweener, "Chicken", _CHICKEN_X, _CHICKEN_Y));
		_chicken.visible = false;
		render ();
	}

	public override void dispose ()
	{
		base.dispose ();
		_chicken = null;
	}

	public override void hide ()
	{
		stopVO ();

		_chicken.leaveScaleOut ();
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		VOManager.instance.queueClip (SOUND.VO_030, VO_QUEUE_ID.DEFAULT);
		// The reward clip is queued only for a correct answer; either way, the fixed clips on each
		// side of it keep their order.
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_128, VO_QUEUE_ID.DEFAULT);




		_chicken.enterAppear (_CHICKEN_SCALE);
		_chicken.performStand ();

		// With the delay fixed at 7, the check below is always met and the completion timer is
		// always started.
		float delay = 7f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
