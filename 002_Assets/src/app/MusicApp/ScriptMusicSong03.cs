/*
 * Runs song 3 of the music app: it adds the carrot character, then INIT shows the first note
 * pattern, fades out the current music, plays the song clip and moves straight to VERSE_1, where
 * the carrot dances. When the clip's completion callback fires, PRIME_COMPLETE sends the carrot
 * and notes off and starts a one-second timer that _update counts down; when it runs out, COMPLETE
 * moves the world to the next song.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptMusicSong03 : Script
{
	private enum SONG_SCRIPT_STATE
	{
		NONE,
		INIT,
		VERSE_1,
		PRIME_COMPLETE,
		COMPLETE
	}

	private ScriptMusicSong03.SONG_SCRIPT_STATE _scriptState;

	private WMSoundClip _musicClip;

	private CarrotCharacterMusic _carrotCharacter;

	private float _timer;

	public ScriptMusicSong03(WorldMode pWorld)
		: base(pWorld)
	{
		_timer = 0f;
		_scriptState = ScriptMusicSong03.SONG_SCRIPT_STATE.NONE;
		_carrotCharacter = _world.addElement(new CarrotCharacterMusic(_world.getTweener(), "CarrotCharacterMusic", ConstantsApp.STAGE_CENTER_X + 200f, 260f, -6f, 0f, 0f, 0f, 0.75f, 0f, 0f, 0f));
		_carrotCharacter.setAnimation(0, SPINE_ANIM.CarrotMusicCharacter_idle, 1f, true, true);
		_setScriptState(ScriptMusicSong03.SONG_SCRIPT_STATE.INIT);
	}

	public override void dispose()
	{
		_carrotCharacter.doDelete = true;
		// Stops the song so it doesn't keep playing when the script is disposed mid-song.
		SoltaRa.instance.sound.stopClip(SOUND.MUSIC_03);
		base.dispose();
		_musicClip = null;
		_carrotCharacter = null;
	}

	private void _setScriptState(ScriptMusicSong03.SONG_SCRIPT_STATE state)
	{
		// Setting the current state again does nothing, so a repeated callback or timer doesn't
		// rerun a state's actions.
		if (_scriptState != state)
		{
			_scriptState = state;
			UnityEngine.Debug.Log("Setting Music Script State: " + _scriptState);
			switch (_scriptState)
			{
			case ScriptMusicSong03.SONG_SCRIPT_STATE.INIT:
				_setScriptQueueEvents();
				(_world as WorldMusic).enterNotesPattern1();
				SoltaRa.instance.sound.fadeOutMusic(1f);
				// The clip doesn't loop (last argument false), so it ends and _handleMusicComplete
				// fires; the true argument stops other clips.
				_musicClip = SoltaRa.instance.sound.playClip(SOUND.MUSIC_03, 1f, 1f, true, false).onComplete(new WMSoundClip.SoundOverDelegate(_handleMusicComplete), new object[0]);
				// INIT is transient: this nested call runs VERSE_1 before the outer switch breaks.
				_setScriptState(ScriptMusicSong03.SONG_SCRIPT_STATE.VERSE_1);
				break;
			case ScriptMusicSong03.SONG_SCRIPT_STATE.VERSE_1:
				ConstantsEvent.requestAnimation(CHARACTER.CARROT_MUSIC, SPINE_ANIM.CarrotGameplayCharacter_dance, true);
				break;
			case ScriptMusicSong03.SONG_SCRIPT_STATE.PRIME_COMPLETE:
				_carrotCharacter.leave(Character.DEFAULT_OFF_POSITION);
				(_world as WorldMusic).leaveNotes();
				// One second for the leave animations before COMPLETE.
				_timer = 1f;
				break;
			case ScriptMusicSong03.SONG_SCRIPT_STATE.COMPLETE:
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
			// From 1 with dt 0.4 the timer reads 0.6, 0.2, then -0.2, so the third frame fires;
			// afterwards it stays at or below zero and never fires again.
			if (_timer <= 0f)
			{
				_handleTimerComplete();
			}
		}
	}

	protected override void _setScriptComplete()
	{
		ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new Dictionary<string, string>
		{
			{
				"Song Number",
				"3"
			}
		});
		base._setScriptComplete();
	}

	private void _handleMusicComplete(params object[] parameters)
	{
		_setScriptState(ScriptMusicSong03.SONG_SCRIPT_STATE.PRIME_COMPLETE);
	}

	private void _handleTimerComplete()
	{
		// The timer only serves PRIME_COMPLETE, so it is ignored in any other state.
		if (_scriptState == ScriptMusicSong03.SONG_SCRIPT_STATE.PRIME_COMPLETE)
		{
			_setScriptState(ScriptMusicSong03.SONG_SCRIPT_STATE.COMPLETE);
		}
	}
}
