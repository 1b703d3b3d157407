/*
 * Reveals the tomato growing answer. A GrowSequence is added at (0, 30), and a TomatoPlant is
 * added into that sequence rather than into this answer; neither is hidden at construction.
 * handleCorrectAnswer queues voice clips, enters the sequence, runs its grow animation and grows
 * the tomato, then completes the question after 6 seconds. hide only calls leave on the sequence.
 */
using UnityEngine;

public class TomatoAnswerGrow:Answer
{
	#region MEMBERS
	private TomatoPlant _tomatoPlant;
	private GrowSequence _growSequence;
	#endregion


	public TomatoAnswerGrow (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "TomatoAnswerGrow", 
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
		_growSequence = addElement<GrowSequence> (new GrowSequence (_tweener, 0f, 30f, 0.02f));
		_tomatoPlant = _growSequence.addElement<TomatoPlant> (new TomatoPlant (_tweener, "TomatoPlant", 0f, 170f, -0.02f, 0f, 0f, 0f, 0.4f));
		render ();
	}

	public override void dispose ()
	{
		// Tweens on the plant are stopped before the base dispose, while the reference is still
		// set; once the fields are nulled, the plant can no longer be reached from here.
		_tweener.stop (_tomatoPlant);
		
		base.dispose ();
		
		_tomatoPlant = null;
		_growSequence = null;
	}

	public override void hide ()
	{
		stopVO ();

		_growSequence.leave ();
		
	}

	public override void stopVO ()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}

	public override void handleCorrectAnswer (bool wasCorrect)
	{
		stopVO();
		
		VOManager.instance.queueClip (SOUND.VO_028, VO_QUEUE_ID.DEFAULT);
		if (wasCorrect) VOManager.instance.queueClip (ConstantsVO.getRewardListVO (), VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip (SOUND.VO_095, VO_QUEUE_ID.DEFAULT);



		// Grow Sequence
		_growSequence.enter ();

		_growSequence.performGrow();

		_tomatoPlant.growTomato();

		float delay = 6f;
		if (delay >= 0f)
		{
			_tweener.timer (delay).onComplete (_completeQuestion); 
		}
	}
}
