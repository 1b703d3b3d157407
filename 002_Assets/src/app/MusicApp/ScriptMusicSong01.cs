/*
 * Drives one musical scene as a state machine timed against playback of the first music clip. The
 * constructor builds and hides the grow props, places five characters at their off-stage positions
 * and enters INIT, which starts the clip and passes straight into VERSE_1. Each frame _update
 * compares the clip's time with the verse start constants and steps forward one verse at a time.
 * The clip's completion callback moves to PRIME_COMPLETE, and a one-second countdown then reaches
 * COMPLETE, which asks the music world for the next song. dispose flags each element it added to
 * the world for deletion and stops the clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptMusicSong01 : Script
{
	/// <summary>
	/// States only move forward in declaration order, and INIT hands on to VERSE_1 within the same
	/// call.
	/// </summary>
	private enum SONG_SCRIPT_STATE
	{
		NONE,
		INIT,
		VERSE_1,
		VERSE_2,
		VERSE_3,
		VERSE_4,
		PRIME_COMPLETE,
		COMPLETE
	}

	private const float _VERSE_1_START = 0f;

	/// <summary>
	/// These thresholds must stay ascending, since _update only checks the next verse's start from
	/// the current state. A lower value would be passed at once on entering the previous verse.
	/// </summary>
	private const float _VERSE_2_START = 0.24f;

	private const float _VERSE_3_START = 0.496f;

	private const float _VERSE_4_START = 0.738f;

	private ScriptMusicSong01.SONG_SCRIPT_STATE _scriptState;

	private WMSoundClip _musicClip;

	private GrowSequence _growSequence;

	private CornStalk _cornStalk;

	private CornFood _cornFood;

	/// <summary>
	/// Each ON/OFF pair shares y and z, so enterAndHaveParty and leave move a character only
	/// horizontally. Every OFF x sits 200 units past -STAGE_CENTER_X.
	/// </summary>
	public static readonly Vector3 _APPLE_ON = new Vector3(-ConstantsApp.STAGE_CENTER_X + 425f, 175f, -5f);

	public static readonly Vector3 _APPLE_OFF = new Vector3(-ConstantsApp.STAGE_CENTER_X - 200f, 175f, -5f);

	public static readonly Vector3 _TOMATO_ON = new Vector3(-ConstantsApp.STAGE_CENTER_X + 180f, 175f, -5f);

	public static readonly Vector3 _TOMATO_OFF = new Vector3(-ConstantsApp.STAGE_CENTER_X - 200f, 175f, -5f);

	public static readonly Vector3 _CORN_ON = new Vector3(-ConstantsApp.STAGE_CENTER_X + 315f, 145f, -4f);

	public static readonly Vector3 _CORN_OFF = new Vector3(-ConstantsApp.STAGE_CENTER_X - 200f, 145f, -4f);

	public static readonly Vector3 _BROCCOLI_ON = new Vector3(-ConstantsApp.STAGE_CENTER_X + 50f, 160f, -4f);

	public static readonly Vector3 _BROCCOLI_OFF = new Vector3(-ConstantsApp.STAGE_CENTER_X - 200f, 160f, -4f);

	private CarrotCharacterMusic _carrotCharacter;

	private AppleCharacter _appleCharacter;

	private BroccoliCharacter _broccoliCharacter;

	private TomatoCharacter _tomatoCharacter;

	private CornCharacter _cornCharacter;

	/// <summary>
	/// Counts down the pause between PRIME_COMPLETE and COMPLETE; zero or below means idle.
	/// </summary>
	private float _timer;

	public ScriptMusicSong01(WorldMode pWorld)
		: base(pWorld)
	{
		_timer = 0f;
		_scriptState = ScriptMusicSong01.SONG_SCRIPT_STATE.NONE;
		_growSequence = new GrowSequence(_world.getTweener(), 0f, 0f, 0f);
		// The stalk goes into the grow sequence's element list rather than the world's.
		_cornStalk = new CornStalk(_world.getTweener(), "CornStalk", 0f, 170f, -0.02f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f);
		_cornFood = new CornFood(_world.getTweener(), "Corn", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 1f);
		_world.addElement(_growSequence);
		_growSequence.addElement(_cornStalk);
		_world.addElement(_cornFood);
		// Props stay hidden until the verse states call their enter or perform methods.
		_growSequence.visible = false;
		_cornStalk.visible = false;
		_cornFood.visible = false;
		_carrotCharacter = _world.addElement(new CarrotCharacterMusic(_world.getTweener(), "CarrotCharacterMusic", ConstantsApp.STAGE_CENTER_X + 200f, 260f, -6f, 0f, 0f, 0f, 0.75f, 0f, 0f, 0f));
		// Characters are created at their OFF positions, which are the same positions VERSE_4
		// passes as the start of their entrance.
		_cornCharacter = _world.addElement(new CornCharacter(_world.getTweener(), "CornCharacter", _CORN_OFF.x, _CORN_OFF.y, _CORN_OFF.z, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f));
		_appleCharacter = _world.addElement(new AppleCharacter(_world.getTweener(), "AppleCharacter", _APPLE_OFF.x, _APPLE_OFF.y, _APPLE_OFF.z, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f));
		_broccoliCharacter = _world.addElement(new BroccoliCharacter(_world.getTweener(), "BroccoliCharacter", _BROCCOLI_OFF.x, _BROCCOLI_OFF.y, _BROCCOLI_OFF.z, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f));
		_tomatoCharacter = _world.addElement(new TomatoCharacter(_world.getTweener(), "TomatoCharacter", _TOMATO_OFF.x, _TOMATO_OFF.y, _TOMATO_OFF.z, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f));
		_carrotCharacter.setAnimation(0, SPINE_ANIM.CarrotMusicCharacter_idle, 1f, true, true);
		_cornCharacter.setAnimation(0, SPINE_ANIM.CornCharacter_idle, 1f, true, true);
		_appleCharacter.setAnimation(0, SPINE_ANIM.AppleCharacter_idle, 1f, true, true);
		_broccoliCharacter.setAnimation(0, SPINE_ANIM.BroccoliCharacter_idle, 1f, true, true);
		_tomatoCharacter.setAnimation(0, SPINE_ANIM.TomatoCharacter_idle, 1f, true, true);
		// Entered last, because INIT uses the grow sequence and the world's notes, and it
		// immediately chains into VERSE_1.
		_setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE.INIT);
	}

	public override void dispose()
	{
		_growSequence.doDelete = true;
		_cornFood.doDelete = true;
		_appleCharacter.doDelete = true;
		_broccoliCharacter.doDelete = true;
		_tomatoCharacter.doDelete = true;
		_cornCharacter.doDelete = true;
		_carrotCharacter.doDelete = true;
		SoltaRa.instance.sound.stopClip(SOUND.MUSIC_01);
		base.dispose();
		_musicClip = null;
		_growSequence = null;
		_cornStalk = null;
		_cornFood = null;
		_appleCharacter = null;
		_broccoliCharacter = null;
		_tomatoCharacter = null;
		_cornCharacter = null;
		_carrotCharacter = null;
	}

	/// <summary>
	/// The equality guard turns a repeated request into a no-op, so the per-frame checks and
	/// callbacks cannot rerun a state's actions. Each state's actions run once, at the moment of
	/// the change.
	/// </summary>
	private void _setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE state)
	{
		if (_scriptState != state)
		{
			_scriptState = state;
			UnityEngine.Debug.Log("Setting Music Script State: " + _scriptState);
			switch (_scriptState)
			{
			case ScriptMusicSong01.SONG_SCRIPT_STATE.INIT:
				_setScriptQueueEvents();
				(_world as WorldMusic).enterNotesPattern1();
				SoltaRa.instance.sound.fadeOutMusic(1f);
				// The clip handle is kept because _update reads its time every frame, and its
				// completion callback is the only way out of VERSE_4.
				_musicClip = SoltaRa.instance.sound.playClip(SOUND.MUSIC_01, 1f, 1f, true, false).onComplete(new WMSoundClip.SoundOverDelegate(_handleMusicComplete), new object[0]);
				// This is a nested call made after the outer switch has matched INIT, so VERSE_1's
				// actions happen inside this same call.
				_setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_1);
				break;
			case ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_1:
				_growSequence.enter();
				_growSequence.performSeeds();
				break;
			case ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_2:
				_growSequence.performGrow();
				_cornStalk.growCorn();
				break;
			case ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_3:
				_growSequence.leave();
				_cornFood.enterScaleUp(0f, 0f, 0f, 1f);
				_cornFood.performPlate();
				break;
			case ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_4:
				_cornFood.leaveScaleDown();
				_carrotCharacter.enterAndHaveParty(Character.DEFAULT_OFF_POSITION, Character.DEFAULT_ON_POSITION);
				_appleCharacter.enterAndHaveParty(_APPLE_OFF, _APPLE_ON);
				_tomatoCharacter.enterAndHaveParty(_TOMATO_OFF, _TOMATO_ON);
				_cornCharacter.enterAndHaveParty(_CORN_OFF, _CORN_ON);
				_broccoliCharacter.enterAndHaveParty(_BROCCOLI_OFF, _BROCCOLI_ON);
				break;
			case ScriptMusicSong01.SONG_SCRIPT_STATE.PRIME_COMPLETE:
				_carrotCharacter.leave(Character.DEFAULT_OFF_POSITION);
				_appleCharacter.leave(_APPLE_OFF);
				_broccoliCharacter.leave(_BROCCOLI_OFF);
				_tomatoCharacter.leave(_TOMATO_OFF);
				_cornCharacter.leave(_CORN_OFF);
				(_world as WorldMusic).leaveNotes();
				// Starts a one-second pause; _update counts it down and _handleTimerComplete then
				// moves to COMPLETE.
				_timer = 1f;
				break;
			case ScriptMusicSong01.SONG_SCRIPT_STATE.COMPLETE:
				_setScriptQueueEvents();
				(_world as WorldMusic).goToNextSong();
				break;
			}
		}
	}

	protected override void _update(float dt)
	{
		base._update(dt);
		// Example: with dt of 0.4, the timer goes 1, 0.6, 0.2, -0.2 and fires on the third frame.
		// It fires only once, because the value then stays below zero.
		if (_timer > 0f)
		{
			_timer -= dt;
			if (_timer <= 0f)
			{
				_handleTimerComplete();
			}
		}
		// At most one state step happens per frame; if the clip time jumps past two thresholds,
		// the second step follows on the next frame. VERSE_4 has no check here and ends only
		// through _handleMusicComplete.
		switch (_scriptState)
		{
		case ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_1:
			if (_musicClip.time >= _VERSE_2_START)
			{
				_setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_2);
			}
			break;
		case ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_2:
			if (_musicClip.time >= _VERSE_3_START)
			{
				_setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_3);
			}
			break;
		case ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_3:
			if (_musicClip.time >= _VERSE_4_START)
			{
				_setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE.VERSE_4);
			}
			break;
		}
	}

	protected override void _setScriptComplete()
	{
		// Reports completion with song number 1 before the base completion runs.
		ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new Dictionary<string, string>
		{
			{
				"Song Number",
				"1"
			}
		});
		base._setScriptComplete();
	}

	private void _handleMusicComplete(params object[] parameters)
	{
		_setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE.PRIME_COMPLETE);
	}

	/// <summary>
	/// The timer is ignored outside PRIME_COMPLETE.
	/// </summary>
	private void _handleTimerComplete()
	{
		if (_scriptState == ScriptMusicSong01.SONG_SCRIPT_STATE.PRIME_COMPLETE)
		{
			_setScriptState(ScriptMusicSong01.SONG_SCRIPT_STATE.COMPLETE);
		}
	}
}
