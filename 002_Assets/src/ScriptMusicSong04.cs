/// <summary>
/// Runs song four's cooking scene as a small state machine. The constructor builds a hidden
/// container holding a stove, a pot and three vegetables, then enters INIT, which starts the music
/// clip and drops straight into VERSE_1a. During the first verse, _timer steps the scene from
/// VERSE_1a to VERSE_1f: the stove heats the pot and corn, broccoli and carrot go in. Meanwhile
/// _update compares _musicClip.time with the verse constants to switch to VERSE_2 and VERSE_3,
/// which stir the pot. When the clip finishes, PRIME_COMPLETE pops the scene out, and one second
/// later COMPLETE asks the world for the next song.
/// </summary>
public class ScriptMusicSong04 : Script
{
	private const float _VERSE_1_START = 0.0f;
	/// <summary>
	/// Thresholds on _musicClip.time that _update reads. Once the time reaches _VERSE_2_START,
	/// VERSE_2 takes over and cuts short any first-verse step still waiting on _timer.
	/// </summary>
	private const float _VERSE_2_START = 0.28009036f;
	private const float _VERSE_3_START = 0.560219f;

	private SONG_SCRIPT_STATE _scriptState;

	private WMSoundClip _musicClip;
	private Element _container;
	private PotCookware _pot;
	private CarrotFood _carrot;
	private BroccoliFood _broccoli;
	private CornFood _corn;
	private Stove _stove;

	/// <summary>
	/// Seconds left before _handleTimerComplete runs; zero or below means no timer is armed. Each
	/// state that needs a delay assigns a fresh value, so any overshoot from the previous frame is
	/// dropped.
	/// </summary>
	private float _timer;
	
	public ScriptMusicSong04(WorldMode pWorld) : base(pWorld) 
	{
		_timer = 0.0f;
		_scriptState = SONG_SCRIPT_STATE.NONE;

		_container = _world.addElement(new Element(ASSET.NONE, "Container", 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f));

		_stove = _container.addElement(new Stove(_world.getTweener(), "Stove", 5.0f, 60.0f, -1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f, 1.0f));
		_pot = _container.addElement(new PotCookware(null, _world.getTweener(), "Pot", 0.0f, 0.0f, -2.0f, 0.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f, 1.0f));
		_corn = _container.addElement(new CornFood(_world.getTweener(), "Corn", 0.0f, -20.0f, -2.0f, 0.0f, 0.0f, 0.0f, 0.5f, 1.0f, 1.0f, 1.0f));
		_broccoli = _container.addElement(new BroccoliFood(_world.getTweener(), "Broccoli", 0.0f, -20.0f, -2.0f, 0.0f, 0.0f, 0.0f, 0.5f, 1.0f, 1.0f, 1.0f));
		_carrot = _container.addElement(new CarrotFood(_world.getTweener(), "Carrot", 0.0f, -20.0f, -2.0f, 0.0f, 0.0f, 0.0f, 0.5f, 1.0f, 1.0f, 1.0f));

		_corn.visible = false;
		_broccoli.visible = false;
		_carrot.visible = false;

		_container.visible = false;
		// Hidden and at scale zero, the scene stays out of view until VERSE_1a pops the container
		// in from this scale.
		_container.scale = 0.0f;

		_container.render();
		_pot.render();
		_stove.render();

		_setScriptState(SONG_SCRIPT_STATE.INIT);
	}
	
	public override void dispose()
	{
		_container.doDelete = true;

		// The song clip is stopped here so it does not outlive the script, and fields are nulled
		// only after base.dispose has run.
		SoltaRa.instance.sound.stopClip(SOUND.MUSIC_04);

		base.dispose();

		_container = null;
		_stove = null;
		_pot = null;
		_corn = null;
		_carrot = null;
		_broccoli = null;
	}
	
	private void _setScriptState(SONG_SCRIPT_STATE state)
	{
		if (_scriptState == state)
		{
			return;
		}

		_scriptState = state;
		
		switch (_scriptState)
		{
			case SONG_SCRIPT_STATE.INIT:
			{
                _setScriptQueueEvents();

				(_world as WorldMusic).enterNotesPattern2();

				SoltaRa.instance.sound.fadeOutMusic(1f);
				// _musicClip is assigned here, before the first _update, because _update reads its
				// time in every first-verse state.
				_musicClip = SoltaRa.instance.sound.playClip(SOUND.MUSIC_04, 1f, 1.0f, true, false).onComplete(_handleMusicComplete);

				// This nested call runs VERSE_1a to completion inside INIT, so the script never
				// rests in INIT.
				_setScriptState(SONG_SCRIPT_STATE.VERSE_1a);
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1a:
			{
				_pot.enterAppear(0f, -5f, 1f);
				_pot.z = -2;
				_pot.idle(PotCookware.POT_SKIN.WATER);
				_stove.switchToOff();
				_stove.visible = true;
				_container.visible = true;
				WMTweenUtils.easePopIn(_container, _world.getTweener(), 0.25f, 0.5f, 0.4f, 0f);
				// Timer chain: 1a waits 1 s, 1b and 1c wait 0.25 s each, and 1d and 1e wait 0.5 s
				// each. VERSE_1f is therefore reached about 2.5 s after INIT, unless the music
				// reaches _VERSE_2_START first.
				_timer = 1f;
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1b:
			{
				_stove.switchToLow();
				_pot.simmer(PotCookware.POT_SKIN.WATER);
				_timer = 0.25f;
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1c:
			{
				_stove.switchToHigh();
				_pot.boil(PotCookware.POT_SKIN.WATER);
				_timer = 0.25f;
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1d:
			{
				_corn.enterSplashRecipe(0f, - 60f);
				_timer = 0.5f;
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1e:
			{
				_broccoli.enterSplashRecipe(0f, -60f);
				_timer = 0.5f;
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1f:
			{
				// No timer is armed here, so from VERSE_1f only the music time can move the script
				// on to VERSE_2.
				_carrot.enterSplashRecipe(0f, -60f);
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_2:
			{
				_pot.startStirLeft(PotCookware.POT_SKIN.WATER);
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_3:
			{
				_pot.startStirRight(PotCookware.POT_SKIN.WATER);
			}
			break;
			case SONG_SCRIPT_STATE.PRIME_COMPLETE:
			{
				_pot.idle(PotCookware.POT_SKIN.WATER);

				WMTweenUtils.easePopOut(_container, _world.getTweener(), 0.25f, 0f);

				(_world as WorldMusic).leaveNotes();

				// After one second, _handleTimerComplete moves PRIME_COMPLETE to COMPLETE.
				_timer = 1f;
			}
			break;
			case SONG_SCRIPT_STATE.COMPLETE:
			{
                _setScriptQueueEvents();

				(_world as WorldMusic).goToNextSong();
			}
			break;
		}
	}
	
	protected override void _update(float dt)
	{
		base._update(dt);
		
		if (_timer > 0.0f)
		{
			// Example: with _timer at 0.25 and dt at 0.016, the timer fires on the sixteenth
			// frame, when it reaches about -0.006.
			_timer -= dt;
			if (_timer <= 0.0f)
			{
				_handleTimerComplete();
			}
		}

		// Only the current state's threshold is tested, so at most one verse change happens per
		// frame. If the time is already past both constants, VERSE_2 comes in one frame and
		// VERSE_3 in the next.
		switch(_scriptState)
		{
			case SONG_SCRIPT_STATE.VERSE_1a:
			case SONG_SCRIPT_STATE.VERSE_1b:
			case SONG_SCRIPT_STATE.VERSE_1c:
			case SONG_SCRIPT_STATE.VERSE_1d:
			case SONG_SCRIPT_STATE.VERSE_1e:
			case SONG_SCRIPT_STATE.VERSE_1f:
			{
				if (_musicClip.time >= _VERSE_2_START)
				{
					_setScriptState(SONG_SCRIPT_STATE.VERSE_2);
				}
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_2:
			{
				if (_musicClip.time >= _VERSE_3_START)
				{
					_setScriptState(SONG_SCRIPT_STATE.VERSE_3); 
				}
			}
			break;
		}
	}

	protected override void _setScriptComplete()
	{
		// Logs the completion event tagged with song number 4 before the base completion handling
		// runs.
		ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new System.Collections.Generic.Dictionary<string, string>{{"Song Number", "4"}});

		base._setScriptComplete();
	}

	private void _handleMusicComplete(params object[] parameters)
	{
		// The end of the clip forces PRIME_COMPLETE from whatever state is current, even partway
		// through the first verse.
		_setScriptState(SONG_SCRIPT_STATE.PRIME_COMPLETE);
	}

	private void _handleTimerComplete()
	{
		// States with no case here, such as VERSE_2, ignore an expiring timer. This covers a
		// first-verse timer that was still running when the music time moved the script to
		// VERSE_2.
		switch (_scriptState)
		{
			case SONG_SCRIPT_STATE.VERSE_1a: _setScriptState(SONG_SCRIPT_STATE.VERSE_1b); break;
			case SONG_SCRIPT_STATE.VERSE_1b: _setScriptState(SONG_SCRIPT_STATE.VERSE_1c); break;
			case SONG_SCRIPT_STATE.VERSE_1c: _setScriptState(SONG_SCRIPT_STATE.VERSE_1d); break;
			case SONG_SCRIPT_STATE.VERSE_1d: _setScriptState(SONG_SCRIPT_STATE.VERSE_1e); break;
			case SONG_SCRIPT_STATE.VERSE_1e: _setScriptState(SONG_SCRIPT_STATE.VERSE_1f); break;
			case SONG_SCRIPT_STATE.PRIME_COMPLETE: _setScriptState(SONG_SCRIPT_STATE.COMPLETE); break;
		}
	}
	
	private enum SONG_SCRIPT_STATE
	{
		NONE,
		INIT,
		VERSE_1a,
		VERSE_1b,
		VERSE_1c,
		VERSE_1d,
		VERSE_1e,
		VERSE_1f,
		VERSE_2,
		VERSE_3,
		PRIME_COMPLETE,
		COMPLETE
	}
}
