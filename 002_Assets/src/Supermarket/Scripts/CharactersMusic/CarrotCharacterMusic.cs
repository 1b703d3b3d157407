/*
 * Drives the carrot character in the music scene by reacting to global events and to Spine
 * animation completions. Only REQUEST_ANIMATION and CHARACTER_LEAVE events that name
 * CHARACTER.CARROT_MUSIC are acted on. A music clip started through performMusic records a
 * matching state. When a MUSIC_02 a, c or e animation (or its _fr variant) completes, the carrot
 * asks to leave through ConstantsEvent.characterLeave, and _onEventCharacterLeave moves it to
 * DEFAULT_OFF_POSITION.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarrotCharacterMusic : Character
{
	public CarrotCharacterMusic(WMTweener tweener, string id = "CarrotCharacterMusic", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
		base(tweener, ASSET.CarrotMusicCharacter, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateCarrot = STATE_CARROT.NONE;
	}


	/// <summary>
	/// Gives this character its own voice queue id, where CarrotCharacterSplash uses DEFAULT.
	/// </summary>
	protected override VO_QUEUE_ID _queueId	{ get { return VO_QUEUE_ID.CHARACTER_CARROT_MUSIC; } }


	public override void dispose()
	{
		_tweener.stop(this);

		base.dispose();
	}


	protected override void _addEventListeners()
	{
		base._addEventListeners();

		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}


	protected override void _removeEventListeners()
	{
		base._removeEventListeners();

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.CHARACTER_LEAVE, _onEventCharacterLeave);
	}


	#region STATE
	private STATE_CARROT _stateCarrot;


	public enum STATE_CARROT
	{
		NONE = 0,

		ENTERING,
		IDLE,
		LEAVING,

		MUSIC_02_A,
		MUSIC_02_C,
		MUSIC_02_E,
		MUSIC_02_G,

		DANCE
	};


	/// <summary>
	/// Stores the state, but only DANCE changes the animation: a looping dance on track 0. The
	/// other states are recorded with no visual change.
	/// </summary>
	public void _setStateCarrot(STATE_CARROT state)
	{
		_stateCarrot = state;

		switch (_stateCarrot)
		{
			case STATE_CARROT.ENTERING:
				break;
			case STATE_CARROT.IDLE:
				break;
			case STATE_CARROT.LEAVING:
				break;

			case STATE_CARROT.DANCE:
				setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_dance, 1.0f, true);
				break;
		}
	}
	#endregion


	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		// The dispatcher is the global SoltaRa instance, so events meant for other characters must
		// be dropped here.
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.CARROT_MUSIC)
			return;

		// With the enter flag, the carrot first moves toward DEFAULT_ON_POSITION, and the
		// requested animation is then handled as usual.
		if (wmEvent.data.getBool("enter"))
			enter(DEFAULT_ON_POSITION);

		SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM>("animation");
		// Only the dance request is acted on; any other animation value in the event is ignored by
		// this class.
		switch (animation)
		{
			case SPINE_ANIM.CarrotGameplayCharacter_dance:
				_setStateCarrot(STATE_CARROT.DANCE);
				break;
		}
	}


	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		string name = state.GetCurrent(trackIndex).animation.Name;

		// Completion is broadcast for every animation name, before the base handler runs and
		// before any leave is triggered.
		ConstantsEvent.animationComplete(CHARACTER.CARROT_MUSIC, name);

		base._handleAnimationComplete(state, trackIndex, loop);

		// MUSIC_02_g and the dance are not listed, so finishing them keeps the carrot on stage.
		switch (name)
		{
			case "MUSIC_02_a":
			case "MUSIC_02_a_fr":
			case "MUSIC_02_c":
			case "MUSIC_02_c_fr":
			case "MUSIC_02_e":
			case "MUSIC_02_e_fr":
				ConstantsEvent.characterLeave(CHARACTER.CARROT_MUSIC);
				break;
		}
	}

	public override void setAnimationAndVoice(SOUND voice, int trackIndex, SPINE_ANIM animation, bool loop = false, bool setupPose = true)
	{
		base.setAnimationAndVoice(voice, trackIndex, animation, loop, setupPose);
	}

	public override void setAnimationAndVoiceManual(WMSoundClip pClip, float pSoundStart, float pSoundEnd, int pTrackIndex, SPINE_ANIM pAnimation, bool pLoop = false, bool pSetupPose = true)
	{
		base.setAnimationAndVoiceManual(pClip, pSoundStart, pSoundEnd, pTrackIndex, pAnimation, pLoop, pSetupPose);

		// The state is set after the base call has started the clip and voice. Animations outside
		// the four MUSIC_02 clips leave the state unchanged.
		switch (pAnimation)
		{
			case SPINE_ANIM.CarrotMusicCharacter_MUSIC_02_a:
				_setStateCarrot(STATE_CARROT.MUSIC_02_A);
				break;
			case SPINE_ANIM.CarrotMusicCharacter_MUSIC_02_c:
				_setStateCarrot(STATE_CARROT.MUSIC_02_C);
				break;
			case SPINE_ANIM.CarrotMusicCharacter_MUSIC_02_e:
				_setStateCarrot(STATE_CARROT.MUSIC_02_E);
				break;
			case SPINE_ANIM.CarrotMusicCharacter_MUSIC_02_g:
				_setStateCarrot(STATE_CARROT.MUSIC_02_G);
				break;
		}
	}


	private void _onEventCharacterLeave(WMEvent pEvent)
	{
		if (pEvent.data.getValue<CHARACTER>("character") != CHARACTER.CARROT_MUSIC)
			return;

		// Reached for CHARACTER_LEAVE events naming this carrot, including those raised after a
		// MUSIC_02 a, c or e animation completes.
		leave(DEFAULT_OFF_POSITION);
	}


	protected override void _renderDown()
	{
		// Shrinks to 95% scale over 0.15s; _renderReturnUp tweens back to 1.0 and then calls
		// _renderUp.
		_tweener.tween(this, 0.15f, new Dictionary<string, float> { { "scale", 0.95f }, { "alpha", 1 } }, true, EASE.EASE_QUAD_OUT, 0);
	}


	protected override void _renderReturnUp()
	{
		_tweener.tween(this, 0.15f, new Dictionary<string, float> { { "scale", 1.00f }, { "alpha", 1 } }, true, EASE.EASE_QUAD_OUT, 0);

		_renderUp();
	}


	public void performMusic(WMSoundClip pClip, float pSoundStart, float pSoundEnd, SPINE_ANIM pAnimation)
	{
		// Always uses track 0 with the default no-loop and setup-pose arguments, so the state
		// mapping in setAnimationAndVoiceManual applies.
		setAnimationAndVoiceManual(pClip, pSoundStart, pSoundEnd, 0, pAnimation);
	}
}
