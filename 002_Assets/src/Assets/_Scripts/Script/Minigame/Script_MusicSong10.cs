/*
 * Runs one music-minigame song as a state machine driven by clip-completion callbacks and a frame
 * timer. The constructor places five characters and enters INIT, which picks three distinct random
 * verses and starts the first. Each verse clip is followed by a shared refrain clip, and the
 * refrain's end starts the next verse. After the third verse the ending clip plays instead, and
 * its end primes completion. A one-second countdown in _update then moves to COMPLETE, which asks
 * the world for the next song. _currentClip is the shared state that picks each callback's branch
 * and which characters enter or leave.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptMusicSong10 : Script
{
	private enum SONG_SCRIPT_STATE
	{
		NONE,
		INIT,
		VERSE_1,
		VERSE_2,
		VERSE_3,
		PRIME_COMPLETE,
		COMPLETE
	}

	private SONG_SCRIPT_STATE _scriptState;
	/// <summary>
	/// Holds the clip last started; _handleClipComplete branches on it and dispose stops it.
	/// </summary>
	private SOUND _currentClip;
	private SOUND _verse1;
	private SOUND _verse2;
	private SOUND _verse3;
	/// <summary>
	/// _verseEnd follows every verse except the third, which is followed by _songEnd.
	/// </summary>
	private SOUND _verseEnd;
	private SOUND _songEnd;
	/// <summary>
	/// Counts down in seconds only while positive; only PRIME_COMPLETE sets it.
	/// </summary>
	private float _timer;
	/// <summary>
	/// Counts finished refrain clips: 1 selects VERSE_2 and 2 selects VERSE_3.
	/// </summary>
	private int _currentVerse;
	
	private CarrotCharacterMusic _carrotCharacter;
	private AppleCharacter _appleCharacter;
	private BroccoliCharacter _broccoliCharacter;
	private TomatoCharacter _tomatoCharacter;
	private CornCharacter _cornCharacter;
	
	/// <summary>
	/// Apple and corn stand 170 left and right of x 0 and hide 400 out on the same row.
	/// </summary>
	public static readonly Vector3 _APPLE_ON = new Vector3(-170f, ConstantsApp.STAGE_CENTER_Y - 30f, 0);
	public static readonly Vector3 _APPLE_OFF = new Vector3(-400f, ConstantsApp.STAGE_CENTER_Y - 30f, 0f);
	
	public static readonly Vector3 _TOMATO_ON = new Vector3(0f, ConstantsApp.STAGE_CENTER_Y - 30f, 0);
	/// <summary>
	/// The tomato hides by moving to y 440 at x 0 rather than sideways.
	/// </summary>
	public static readonly Vector3 _TOMATO_OFF = new Vector3(0f, 440f, 0f);
	
	public static readonly Vector3 _CORN_ON = new Vector3(170f, ConstantsApp.STAGE_CENTER_Y - 30f, 0);
	public static readonly Vector3 _CORN_OFF = new Vector3(400f, ConstantsApp.STAGE_CENTER_Y - 30f, 0f);
	
	public static readonly Vector3 _BROCCOLI_ON = new Vector3(70f, ConstantsApp.STAGE_CENTER_Y - 30f, 0);
	/// <summary>
	/// Broccoli's off x works out to 70 * -1.6 = -112.
	/// </summary>
	public static readonly Vector3 _BROCCOLI_OFF = new Vector3(70 * -1.6f, ConstantsApp.STAGE_CENTER_Y - 30f, 0f);
	
	/// <summary>
	/// Shared spots used when a verse features a single character.
	/// </summary>
	public static readonly Vector3 _SINGLE_CHAR_ON = new Vector3(ConstantsApp.STAGE_CENTER_X - 30f, 260f, 0f);
	public static readonly Vector3 _SINGLE_CHAR_OFF = new Vector3(950f, 260f, 0f);
	
	public ScriptMusicSong10( WorldMode pWorld ) : base(pWorld)
	{
		_timer = 0;
		_currentVerse = 0;
		_scriptState = ScriptMusicSong10.SONG_SCRIPT_STATE.NONE;
		
		_verseEnd = SOUND.MUSIC_10_zippity_dippity_do;
		_songEnd = SOUND.MUSIC_10_ending;
		
		// The carrot starts at STAGE_CENTER_X + 200 rather than at a named off spot; the other
		// four start at their _OFF positions.
		_carrotCharacter = _world.addElement<CarrotCharacterMusic>(
			new CarrotCharacterMusic(
				_world.getTweener(), "CarrotCharacterMusic",
				(ConstantsApp.STAGE_CENTER_X + 200),
				260f, -6, 
				0, 0, 0, 0.75f ));
		
		_cornCharacter = _world.addElement<CornCharacter>(
			new CornCharacter(
				_world.getTweener(), "CornCharacter",
				_CORN_OFF.x, _CORN_OFF.y, _CORN_OFF.z,
				0, 0, 0, 0.5f ));
		_appleCharacter = _world.addElement<AppleCharacter>(
			new AppleCharacter(
				_world.getTweener(), "AppleCharacter",
				_APPLE_OFF.x, _APPLE_OFF.y, _APPLE_OFF.z,
				0, 0, 0, 0.5f ));
		_broccoliCharacter = _world.addElement<BroccoliCharacter>(
			new BroccoliCharacter(
				_world.getTweener(), "BroccoliCharacter",
				_BROCCOLI_OFF.x, _BROCCOLI_OFF.y, _BROCCOLI_OFF.z,
				0, 0, 0, 0.5f ));
		_tomatoCharacter = _world.addElement<TomatoCharacter>(
			new TomatoCharacter(
				_world.getTweener(), "TomatoCharacter",
				_TOMATO_OFF.x, _TOMATO_OFF.y, _TOMATO_OFF.z,
				0, 0, 0, 0.5f ));
		
		_carrotCharacter.setAnimation(0, SPINE_ANIM.CarrotMusicCharacter_idle, 1, true, true);
		_cornCharacter.setAnimation(0, SPINE_ANIM.CornCharacter_idle, 1, true, true);
		_appleCharacter.setAnimation(0, SPINE_ANIM.AppleCharacter_idle, 1, true, true);
		_broccoliCharacter.setAnimation(0, SPINE_ANIM.BroccoliCharacter_idle, 1, true, true);
		_tomatoCharacter.setAnimation(0, SPINE_ANIM.TomatoCharacter_idle, 1, true, true);
		
		// Entering INIT last means every character exists before the first verse's character
		// action runs.
		_setScriptState(ScriptMusicSong10.SONG_SCRIPT_STATE.INIT);
	}
	
	/// <summary>
	/// Stops whichever clip _currentClip names and flags each character with doDelete, then runs
	/// the base dispose before dropping the references.
	/// </summary>
	override public void dispose()
	{
		SoltaRa.instance.sound.stopClip(_currentClip);
		_appleCharacter.doDelete = true;
		_broccoliCharacter.doDelete = true;
		_tomatoCharacter.doDelete = true;
		_cornCharacter.doDelete = true;
		_carrotCharacter.doDelete = true;
		
		base.dispose();
		
		_carrotCharacter = null;
		_appleCharacter = null;
		_broccoliCharacter = null;
		_tomatoCharacter = null;
		_cornCharacter = null;
	}
	
	private void _setScriptState(ScriptMusicSong10.SONG_SCRIPT_STATE state)
	{
		// Re-entering the current state is ignored, so entry actions such as starting a clip run
		// once per change.
		if(_scriptState == state)
		{
			return;
		}
		
		_scriptState = state;
		Debug.Log ("Setting Music Script State: " + _scriptState);
		switch(_scriptState)
		{
		case ScriptMusicSong10.SONG_SCRIPT_STATE.INIT:
			_setScriptQueueEvents();
			
			((WorldMusic)_world).enterNotesPattern1();
			
			_setRandomVerses();
			SoltaRa.instance.sound.fadeOutMusic(1f);
			SoltaRa.instance.sound.playClip(_verse1, 1f, 1f, true).onComplete(_handleClipComplete);
			// _currentClip must be set before entering VERSE_1, because that case reads it to
			// choose which characters enter.
			_currentClip = _verse1;
			
			_setScriptState(ScriptMusicSong10.SONG_SCRIPT_STATE.VERSE_1);
			break;
			
		case ScriptMusicSong10.SONG_SCRIPT_STATE.VERSE_1:
		{
			// VERSE_1 starts no clip itself, because INIT has already started it.
			_doCharacterAction(_currentClip);
			break;
		}
		case ScriptMusicSong10.SONG_SCRIPT_STATE.VERSE_2:
		{
			SoltaRa.instance.sound.playClip(_verse2, 1f, 1f, true).onComplete(_handleClipComplete);
			_currentClip = _verse2;
			_doCharacterAction(_currentClip);
			break;
		}
		case ScriptMusicSong10.SONG_SCRIPT_STATE.VERSE_3:
		{
			SoltaRa.instance.sound.playClip(_verse3, 1f, 1f, true).onComplete(_handleClipComplete);
			_currentClip = _verse3;
			_doCharacterAction(_currentClip);
			break;
		}
		
		case ScriptMusicSong10.SONG_SCRIPT_STATE.PRIME_COMPLETE:
		{
			((WorldMusic)_world).leaveNotes();
			// Leaves a one-second pause after the notes leave before COMPLETE.
			_timer = 1f;
			break;
		}
		
		case ScriptMusicSong10.SONG_SCRIPT_STATE.COMPLETE:
		{
			_setScriptQueueEvents();
			((WorldMusic)_world).goToNextSong();
			break;
		}
		}
	}
	
	protected override void _update(float dt)
	{
		base._update(dt);
		// With dt of 0.016 the one-second timer reaches zero on the 63rd frame. It fires only
		// once, because after that it stays at or below zero.
		if(_timer > 0f)
		{
			_timer -= dt;
			if(_timer <= 0f)
			{
				_handleTimerComplete();
			}
		}
	}
	
	protected override void _setScriptComplete ()
	{
		ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new Dictionary<string, string>() { { "Song Number", "9" } });
		base._setScriptComplete ();
	}
	
	private void _handleMusicComplete(params object[] parameters)
	{
		// Registered only on the ending clip, so it runs once, after the third verse.
		_setScriptState(ScriptMusicSong10.SONG_SCRIPT_STATE.PRIME_COMPLETE);
	}
	
	private void _handleClipComplete(params object[] parameters)
	{
		// The refrain advances the verse count. A finished verse is followed by the refrain, or by
		// the ending after the third verse.
		switch(_currentClip)
		{
		case SOUND.MUSIC_10_zippity_dippity_do:
		{
			// After the first refrain this becomes 1 and VERSE_2 starts; after the second it
			// becomes 2 and VERSE_3 starts.
			_currentVerse++;
			switch(_currentVerse)
			{
			case 1:
				_setScriptState(ScriptMusicSong10.SONG_SCRIPT_STATE.VERSE_2);
				break;
			case 2:
				_setScriptState(ScriptMusicSong10.SONG_SCRIPT_STATE.VERSE_3);
				break;
			
			}
		} break;
		
		default:
		{
			if (_currentClip == _verse3)
			{
				// The ending's callback is _handleMusicComplete rather than this handler, which
				// ends the clip chain.
				SoltaRa.instance.sound.playClip(_songEnd, 1f, 1f, true).onComplete(_handleMusicComplete);
				// Leaving is chosen from the verse just finished, so this call must come before
				// _currentClip is overwritten.
				_doCharacterLeave(_currentClip);
				_currentClip = _songEnd;
			}
			else
			{
				SoltaRa.instance.sound.playClip(_verseEnd, 1f, 1f, true).onComplete(_handleClipComplete);
				_doCharacterLeave(_currentClip);
				_currentClip = _verseEnd;
			}
			break;
		}
		}
	}
	
	private void _handleTimerComplete()
	{
		switch(_scriptState)
		{
		case ScriptMusicSong10.SONG_SCRIPT_STATE.PRIME_COMPLETE:
		{
			_setScriptState(ScriptMusicSong10.SONG_SCRIPT_STATE.COMPLETE);
			break;
		}
		}
	}
	
	private void _setRandomVerses()
	{
		// Establish Verses
		List<SOUND> verses = new List<SOUND>();
		
		verses.Add(SOUND.MUSIC_10_apples);
		verses.Add(SOUND.MUSIC_10_broccoli);
		verses.Add(SOUND.MUSIC_10_carrots);
		verses.Add(SOUND.MUSIC_10_cheese);
		verses.Add(SOUND.MUSIC_10_eggs);
		verses.Add(SOUND.MUSIC_10_hamburgers);
		verses.Add(SOUND.MUSIC_10_pie);
		verses.Add(SOUND.MUSIC_10_pizza);
		verses.Add(SOUND.MUSIC_10_tomatoes);
		
		// Each pick is removed before the next draw, so the three verses are distinct; the third
		// needs no removal because the list is then discarded.
		int index = SoltaRa.instance.random.getRandomInt(0, verses.Count - 1);
		_verse1 = verses[index];
		verses.RemoveAt(index);
		index = SoltaRa.instance.random.getRandomInt(0, verses.Count - 1);
		_verse2 = verses[index];
		verses.RemoveAt(index);
		index = SoltaRa.instance.random.getRandomInt(0, verses.Count - 1);
		_verse3 = verses[index];
		
		verses.Clear();
		verses = null;
	}
	
	private void _doCharacterAction(SOUND verse)
	{
		// Single-character verses bring that character to the shared _SINGLE_CHAR spots. Pair
		// verses use each character's own spots, with the carrot placed 70 left of
		// Character.DEFAULT_ON_POSITION.
		switch(verse)
		{
		case SOUND.MUSIC_10_apples:
		{
			_appleCharacter.enterAndHaveParty(_SINGLE_CHAR_OFF, _SINGLE_CHAR_ON);
			break;
		}
		case SOUND.MUSIC_10_broccoli:
		{
			_broccoliCharacter.enterAndHaveParty(_SINGLE_CHAR_OFF, _SINGLE_CHAR_ON);
			break;
		}
		case SOUND.MUSIC_10_carrots:
		{
			_carrotCharacter.enterAndHaveParty(_SINGLE_CHAR_OFF, _SINGLE_CHAR_ON);
			break;
		}
		case SOUND.MUSIC_10_cheese:
		{
			_appleCharacter.enterAndHaveParty(_APPLE_OFF, _APPLE_ON);
			_carrotCharacter.enterAndHaveParty(Character.DEFAULT_OFF_POSITION, new Vector3(Character.DEFAULT_ON_POSITION.x - 70f, Character.DEFAULT_ON_POSITION.y, Character.DEFAULT_ON_POSITION.z));
			break;
		}
		case SOUND.MUSIC_10_corn:
		{
			_cornCharacter.enterAndHaveParty(_SINGLE_CHAR_OFF, _SINGLE_CHAR_ON);
			break;
		}
		case SOUND.MUSIC_10_eggs:
		{
			_broccoliCharacter.enterAndHaveParty(_BROCCOLI_OFF, _BROCCOLI_ON);
			_cornCharacter.enterAndHaveParty(_CORN_OFF, _CORN_ON);
			break;
		}
		case SOUND.MUSIC_10_hamburgers:
		{
			_appleCharacter.enterAndHaveParty(_APPLE_OFF, _APPLE_ON);
			_tomatoCharacter.enterAndHaveParty(_TOMATO_OFF, _TOMATO_ON);
			break;
		}
		case SOUND.MUSIC_10_pie:
		{
			_tomatoCharacter.enterAndHaveParty(_TOMATO_OFF, _TOMATO_ON);
			_cornCharacter.enterAndHaveParty(_CORN_OFF, _CORN_ON);
			break;
		}
		case SOUND.MUSIC_10_pizza:
		{
			_appleCharacter.enterAndHaveParty(_APPLE_OFF, _APPLE_ON);
			_carrotCharacter.enterAndHaveParty(Character.DEFAULT_OFF_POSITION, new Vector3(Character.DEFAULT_ON_POSITION.x - 70f, Character.DEFAULT_ON_POSITION.y, Character.DEFAULT_ON_POSITION.z));
			break;
		}
		case SOUND.MUSIC_10_tomatoes:
		{
			_tomatoCharacter.enterAndHaveParty(_SINGLE_CHAR_OFF, _SINGLE_CHAR_ON);
			break;
		}
		default:
		{
			// invalid
			break;
		}
		}
	}
	
	private void _doCharacterLeave(SOUND verse)
	{
		// Each character exits to its own off spot, even one that entered from _SINGLE_CHAR_OFF;
		// the carrot exits to Character.DEFAULT_OFF_POSITION.
		switch(verse)
		{
		case SOUND.MUSIC_10_apples:
		{
			_appleCharacter.leave(_APPLE_OFF);
			break;
		}
		case SOUND.MUSIC_10_broccoli:
		{
			_broccoliCharacter.leave(_BROCCOLI_OFF);
			break;
		}
		case SOUND.MUSIC_10_carrots:
		{
			_carrotCharacter.leave(Character.DEFAULT_OFF_POSITION);
			break;
		}
		case SOUND.MUSIC_10_cheese:
		{
			_appleCharacter.leave(_APPLE_OFF);
			_carrotCharacter.leave(Character.DEFAULT_OFF_POSITION);
			break;
		}
		case SOUND.MUSIC_10_corn:
		{
			_cornCharacter.leave(_CORN_OFF);
			break;
		}
		case SOUND.MUSIC_10_eggs:
		{
			_broccoliCharacter.leave(_BROCCOLI_OFF);
			_cornCharacter.leave(_CORN_OFF);
			break;
		}
		case SOUND.MUSIC_10_hamburgers:
		{
			_appleCharacter.leave(_APPLE_OFF);
			_tomatoCharacter.leave(_TOMATO_OFF);
			break;
		}
		case SOUND.MUSIC_10_pie:
		{
			_tomatoCharacter.leave(_TOMATO_OFF);
			_cornCharacter.leave(_CORN_OFF);
			break;
		}
		case SOUND.MUSIC_10_pizza:
		{
			_appleCharacter.leave(_APPLE_OFF);
			_carrotCharacter.leave(Character.DEFAULT_OFF_POSITION);
			break;
		}
		case SOUND.MUSIC_10_tomatoes:
		{
			_tomatoCharacter.leave(_TOMATO_OFF);
			break;
		}
		default:
		{
			// invalid
			break;
		}
		}
	}
}
