/*
 * Runs the second music scene as a forward-only state machine timed against the second music clip.
 * The constructor adds the carrot, pan, knife and basket, hides the three props and enters INIT,
 * which starts the clip and continues to VERSE_1. _update moves to each next verse once the clip
 * time passes a stamp from _getVerseTimeStamp, which picks a French or default table by system
 * language. In verses 1, 3 and 5 the carrot sings a segment ending at that verse's END stamp,
 * while the other verses show a prop routine. The clip's completion callback and a one-second
 * countdown then lead to COMPLETE and the next song.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptMusicSong02 : Script
{
	private enum SONG_SCRIPT_STATE
	{
		NONE,
		INIT,
		VERSE_1,
		VERSE_2,
		VERSE_3,
		VERSE_4,
		VERSE_5,
		VERSE_6,
		VERSE_7,
		PRIME_COMPLETE,
		COMPLETE
	}

	/// <summary>
	/// Keys into the timestamp tables. END values mark where the carrot's sung segment stops, and
	/// START values mark where _update moves on.
	/// </summary>
	private enum SONG_VERSE
	{
		VERSE_1_START,
		VERSE_1_END,
		VERSE_2_START,
		VERSE_3_START,
		VERSE_3_END,
		VERSE_4_START,
		VERSE_5_START,
		VERSE_5_END,
		VERSE_6_START,
		VERSE_7_START
	}

	private ScriptMusicSong02.SONG_SCRIPT_STATE _scriptState;

	private WMSoundClip _musicClip;

	public static readonly Vector3 _CARROT_ON = new Vector3(0f, 200f, -2f);

	private CarrotCharacterMusic _carrotCharacter;

	private SingalongPan _singalongPan;

	private KnifeUtensil _singalongKnife;

	private Basket _basket;

	/// <summary>
	/// One-second countdown started in PRIME_COMPLETE; values at or below zero mean idle.
	/// </summary>
	private float _timer;

	public ScriptMusicSong02(WorldMode pWorld)
		: base(pWorld)
	{
		_timer = 0f;
		_scriptState = ScriptMusicSong02.SONG_SCRIPT_STATE.NONE;
		_carrotCharacter = _world.addElement(new CarrotCharacterMusic(_world.getTweener(), "CarrotCharacterMusic", ConstantsApp.STAGE_CENTER_X + 200f, 260f, -6f, 0f, 0f, 0f, 0.75f, 0f, 0f, 0f));
		_singalongPan = _world.addElement(new SingalongPan(_world.getTweener(), "SingalongBoat", 0f, 100f, -1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_singalongKnife = _world.addElement(new KnifeUtensil(_world.getTweener(), "Knife", 0f, 70f, -1f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		_basket = _world.addElement(new Basket(_world.getTweener(), "Basket", 0f, 100f, -1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		_carrotCharacter.setAnimation(0, SPINE_ANIM.CarrotMusicCharacter_idle, 1f, true, true);
		_singalongPan.visible = false;
		_singalongKnife.visible = false;
		_basket.visible = false;
		_singalongPan.render();
		_singalongKnife.render();
		_basket.render();
		// INIT is entered last, after all four elements exist, since VERSE_1 uses the carrot right
		// away.
		_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.INIT);
	}

	public override void dispose()
	{
		_carrotCharacter.doDelete = true;
		_singalongPan.doDelete = true;
		_singalongKnife.doDelete = true;
		_basket.doDelete = true;
		SoltaRa.instance.sound.stopClip(SOUND.MUSIC_02);
		base.dispose();
		_musicClip = null;
		_carrotCharacter = null;
		_singalongKnife = null;
		_singalongPan = null;
		_basket = null;
	}

	/// <summary>
	/// The equality guard makes repeated requests from _update or the callbacks no-ops, so each
	/// state's actions run once on entry.
	/// </summary>
	private void _setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE state)
	{
		if (_scriptState != state)
		{
			_scriptState = state;
			UnityEngine.Debug.Log("Setting Music Script State: " + _scriptState);
			switch (_scriptState)
			{
			case ScriptMusicSong02.SONG_SCRIPT_STATE.INIT:
				_setScriptQueueEvents();
				(_world as WorldMusic).enterNotesPattern1();
				SoltaRa.instance.sound.fadeOutMusic(1f);
				// _musicClip must be set before the nested VERSE_1 call, which passes it and its
				// current time to the carrot.
				_musicClip = SoltaRa.instance.sound.playClip(SOUND.MUSIC_02, 1f, 1f, true, false).onComplete(new WMSoundClip.SoundOverDelegate(_handleMusicComplete), new object[0]);
				_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_1);
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_1:
				_carrotCharacter.enter(_CARROT_ON);
				// Passes the clip, its current time as the start and VERSE_1_END as the end. In
				// the default table that end is 0.16177887, just before VERSE_2_START at
				// 0.16580987, where the pan enters.
				_carrotCharacter.setAnimationAndVoiceManual(_musicClip, _musicClip.time, _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_1_END), 0, SPINE_ANIM.CarrotMusicCharacter_MUSIC_02_a, false, true);
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_2:
				_singalongPan.enter(0.3f, 50f);
				_singalongPan.performToggle();
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_3:
				_singalongPan.leave();
				_carrotCharacter.enter(_CARROT_ON);
				_carrotCharacter.setAnimationAndVoiceManual(_musicClip, _musicClip.time, _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_3_END), 0, SPINE_ANIM.CarrotMusicCharacter_MUSIC_02_c, false, true);
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_4:
				_singalongKnife.enter(0.9f, 120f);
				_singalongKnife.performToggle();
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_5:
				_singalongKnife.leaveScale();
				_carrotCharacter.enter(_CARROT_ON);
				_carrotCharacter.setAnimationAndVoiceManual(_musicClip, _musicClip.time, _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_5_END), 0, SPINE_ANIM.CarrotMusicCharacter_MUSIC_02_e, false, true);
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_6:
				// The basket's y is set before it scales in.
				_basket.y = 50f;
				_basket.enterScaleIn(0.25f);
				_basket.performChopVeggies();
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_7:
				_basket.leaveScaleOut();
				// Brings back the pan used in VERSE_2, this time for a different routine.
				_singalongPan.enter(0.3f, 50f);
				_singalongPan.performCookVeggies();
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.PRIME_COMPLETE:
				// Only the pan is sent off here; the carrot, knife and basket are left as they
				// are.
				_singalongPan.leave();
				(_world as WorldMusic).leaveNotes();
				// Starts the one-second pause that _handleTimerComplete turns into COMPLETE.
				_timer = 1f;
				break;
			case ScriptMusicSong02.SONG_SCRIPT_STATE.COMPLETE:
				_setScriptQueueEvents();
				(_world as WorldMusic).goToNextSong();
				break;
			}
		}
	}

	protected override void _update(float dt)
	{
		base._update(dt);
		if (_timer > 0f)
		{
			_timer -= dt;
			if (_timer <= 0f)
			{
				_handleTimerComplete();
			}
		}
		// Strict greater-than means a clip time equal to a stamp waits one more frame. At most one
		// step happens per frame, and VERSE_7 ends only through _handleMusicComplete.
		switch (_scriptState)
		{
		case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_1:
			if (_musicClip.time > _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_2_START))
			{
				_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_2);
			}
			break;
		case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_2:
			if (_musicClip.time > _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_3_START))
			{
				_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_3);
			}
			break;
		case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_3:
			if (_musicClip.time > _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_4_START))
			{
				_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_4);
			}
			break;
		case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_4:
			if (_musicClip.time > _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_5_START))
			{
				_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_5);
			}
			break;
		case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_5:
			if (_musicClip.time > _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_6_START))
			{
				_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_6);
			}
			break;
		case ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_6:
			if (_musicClip.time > _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE.VERSE_7_START))
			{
				_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.VERSE_7);
			}
			break;
		}
	}

	protected override void _setScriptComplete()
	{
		// Fades the music before logging song number 2 and running the base completion.
		SoltaRa.instance.sound.fadeOutMusic(1f);
		ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new Dictionary<string, string>
		{
			{
				"Song Number",
				"2"
			}
		});
		base._setScriptComplete();
	}

	private void _handleMusicComplete(params object[] parameters)
	{
		_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.PRIME_COMPLETE);
	}

	private void _handleTimerComplete()
	{
		// Timer expiry only matters while waiting in PRIME_COMPLETE.
		if (_scriptState == ScriptMusicSong02.SONG_SCRIPT_STATE.PRIME_COMPLETE)
		{
			_setScriptState(ScriptMusicSong02.SONG_SCRIPT_STATE.COMPLETE);
		}
	}

	/// <summary>
	/// Reads Application.systemLanguage on every call, so each table must keep its stamps ascending
	/// and each END below the following START. Example: in French, VERSE_5_END is 0.8055013 and
	/// VERSE_6_START is 0.80595726, so the carrot's segment ends just before the basket appears.
	/// Any value not listed returns 0.
	/// </summary>
	private float _getVerseTimeStamp(ScriptMusicSong02.SONG_VERSE verse)
	{
		if (Application.systemLanguage == SystemLanguage.French)
		{
			switch (verse)
			{
			case ScriptMusicSong02.SONG_VERSE.VERSE_1_START:
				return 0f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_1_END:
				return 0.1524005f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_2_START:
				return 0.16430525f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_3_START:
				return 0.3299785f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_3_END:
				return 0.481467f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_4_START:
				return 0.48695523f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_5_START:
				return 0.6466842f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_5_END:
				return 0.8055013f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_6_START:
				return 0.80595726f;
			case ScriptMusicSong02.SONG_VERSE.VERSE_7_START:
				return 0.92265975f;
			}
			return 0f;
		}
		// Default table, used for every language other than French.
		switch (verse)
		{
		case ScriptMusicSong02.SONG_VERSE.VERSE_1_START:
			return 0f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_1_END:
			return 0.16177887f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_2_START:
			return 0.16580987f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_3_START:
			return 0.3292044f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_3_END:
			return 0.48680538f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_4_START:
			return 0.49090165f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_5_START:
			return 0.6469033f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_5_END:
			return 0.8079967f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_6_START:
			return 0.8102815f;
		case ScriptMusicSong02.SONG_VERSE.VERSE_7_START:
			return 0.9283231f;
		}
		return 0f;
	}
}
