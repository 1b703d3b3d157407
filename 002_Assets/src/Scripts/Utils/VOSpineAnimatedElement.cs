using UnityEngine;
using System;

public class VOSpineAnimatedElement : SpineAnimatedButton {

	// a clip that plays elsewhere (a song) and the part of it, in 0-1 clip time, that the animation follows
	private WMSoundClip _manualClip;
	private float _manualSoundStart;
	private float _manualSoundEnd;
	private int _manualTrackIndex;
	private Spine.TrackEntry _manualEntry;

	public VOSpineAnimatedElement(
		WMTweener tweener,
		ASSET asset=ASSET.NONE, 
		String id="VOSpineAnimatedElement",
		float x=0,
		float y=0,
		float z=0,
		float rotX=0,
		float rotY=0,
		float rotZ=0,
		float scale=1,
		float scaleX=0,
		float scaleY=0,
		float scaleZ=0
		) : 
	base (
		tweener,
		asset,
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
	) 
	{
	}

	override public void dispose()
	{
		_manualClip = null;
		_manualEntry = null;

		base.dispose ();
	}

	override public void update(float dt)
	{
		base.update (dt);

		if(_manualClip == null)
			return;

		//Stop following when the clip is over or the track plays something else
		if(_manualClip.disposed || _skeletonAnimation.state.GetCurrent(_manualTrackIndex) != _manualEntry) {
			_manualClip = null;
			_manualEntry = null;
			return;
		}

		//Follow the clip: the animation ends when the clip reaches pSoundEnd
		float progress = _manualSoundEnd > _manualSoundStart ? (_manualClip.time - _manualSoundStart) / (_manualSoundEnd - _manualSoundStart) : 1;
		setTime(Mathf.Clamp(progress, 0, 1), _manualTrackIndex);

		if(progress >= 1) {
			_manualClip = null;
			_manualEntry = null;
		}
	}

	//The queue of VOManager the voice plays on; every subclass names its own
	virtual protected VO_QUEUE_ID _queueId
	{
		get { return VO_QUEUE_ID.NONE; }
	}

	//Plays a talking animation and the voice-over that goes with it
	virtual public void setAnimationAndVoice(SOUND voice, int trackIndex, SPINE_ANIM animation, bool loop = false, bool setupPose = true)
	{
		setAnimation(trackIndex, animation, 1, loop, setupPose);
		_primeVoice(voice, trackIndex);
	}

	//Plays an animation in step with a clip that is already playing, from pSoundStart to pSoundEnd (0-1 clip time)
	virtual public void setAnimationAndVoiceManual(WMSoundClip pClip, float pSoundStart, float pSoundEnd, int pTrackIndex, SPINE_ANIM pAnimation, bool pLoop = false, bool pSetupPose = true)
	{
		setAnimation(pTrackIndex, pAnimation, 1, pLoop, pSetupPose);

		_manualClip = pClip;
		_manualSoundStart = pSoundStart;
		_manualSoundEnd = pSoundEnd;
		_manualTrackIndex = pTrackIndex;
		_manualEntry = _skeletonAnimation.state.GetCurrent(pTrackIndex);
	}

	//Decides when the voice starts: here with the animation; subclasses may leave some voices to animation events
	virtual protected void _primeVoice(SOUND voice, int trackEntry = 0)
	{
		_startVoiceAutomatic(voice, trackEntry);
	}

	//Starts the voice now on the element's queue, cutting off what it was saying
	protected void _startVoiceAutomatic(SOUND voice, int trackEntry)
	{
		VOManager.instance.clearQueueAndPlay(voice, _queueId);
	}
}
