/// <summary>
/// Plays song five as a garden sing-along. The constructor adds a hidden growing garden and ten
/// hidden veggie figures arranged in a ring around it, then enters INIT, which starts the clip and
/// immediately enters VERSE_1_1. In _update, each verse state waits for _musicClip.time to pass the
/// next constant. The first verse brings the figures in one at a time from index 0 to 9, and the
/// second sends indices 1 to 9 away in the same order. Index 0 then leaves and returns at full
/// scale on the garden. A separate _wiggleTimer jiggles the garden two seconds after each jiggle
/// ends, and the clip's end leads through a one-second _timer to COMPLETE.
/// </summary>
public class ScriptMusicSong05 : Script
{
	/// <summary>
	/// Clip-time thresholds, listed in the order _update tests them. Each must be larger than the
	/// one before it, because a state whose threshold has already passed advances on the very next
	/// frame.
	/// </summary>
	private const float _VERSE_1_1 =  0.000f; 
	private const float _VERSE_1_2 =  0.028f; 
	private const float _VERSE_1_3 =  0.057f; 
	private const float _VERSE_1_4 =  0.119f; 
	private const float _VERSE_1_5 =  0.147f; 
	private const float _VERSE_1_6 =  0.175f; 
	private const float _VERSE_1_7 =  0.234f; 
	private const float _VERSE_1_8 =  0.265f; 
	private const float _VERSE_1_9 =  0.296f; 
	private const float _VERSE_1_10 = 0.352f;

	/// <summary>
	/// The second-verse constants are numbered downward to match the state names, but their times
	/// still rise from _VERSE_2_10 to _VERSE_2_TWEEN_IN.
	/// </summary>
	private const float _VERSE_2_10 = 0.470f;
	private const float _VERSE_2_9 =  0.491f;
	private const float _VERSE_2_8 =  0.516f;
	private const float _VERSE_2_7 =  0.577f;
	private const float _VERSE_2_6 =  0.605f;
	private const float _VERSE_2_5 =  0.634f;
	private const float _VERSE_2_4 =  0.694f;
	private const float _VERSE_2_3 =  0.725f;
	private const float _VERSE_2_2 =  0.752f;
	private const float _VERSE_2_1 =  0.804f;
	private const float _VERSE_2_TWEEN_OUT = 0.848f;
	private const float _VERSE_2_TWEEN_IN =  0.876f;

	private SONG_SCRIPT_STATE _scriptState;

	private WMSoundClip _musicClip;
	private GrowSequence _garden;
	/// <summary>
	/// Ten figures indexed 0 to 9; both the enter order and the leave order follow these indices.
	/// </summary>
	private SingalongVeggies[] _veggies;

	private float _timer;
	/// <summary>
	/// Seconds until the garden's next jiggle. It stays at or below zero while a jiggle runs, and
	/// _resetWiggleTimer rearms it when that jiggle finishes.
	/// </summary>
	private float _wiggleTimer;
	
	public ScriptMusicSong05(WorldMode pWorld) : base(pWorld) 
	{
		_timer = 0.0f;
		_wiggleTimer = 0.0f;
		_scriptState = SONG_SCRIPT_STATE.NONE;

		_veggies = new SingalongVeggies[10];

		_garden = _world.addElement(new GrowSequence(_world.getTweener(), 0f, 35f, 0f));
		_veggies[0] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.TOMATO, _world.getTweener(), "SingalongVeggie", 0f, -180f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[1] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.BROCCOLI, _world.getTweener(), "SingalongVeggie", -140f, -140f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[2] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.CARROT, _world.getTweener(), "SingalongVeggie", -225f, -30f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[3] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.CORN, _world.getTweener(), "SingalongVeggie", -230f, 100f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[4] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.EGGPLANT, _world.getTweener(), "SingalongVeggie", -145f, 195f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[5] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.ONION, _world.getTweener(), "SingalongVeggie", 0f, 230f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[6] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.ORANGE, _world.getTweener(), "SingalongVeggie", 120f, 220f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[7] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.PEAR, _world.getTweener(), "SingalongVeggie", 200f, 115f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[8] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.PEPPER, _world.getTweener(), "SingalongVeggie", 215f, -10f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));
		_veggies[9] = _world.addElement(new SingalongVeggies(SingalongVeggies.VEGGIE.APPLE, _world.getTweener(), "SingalongVeggie", 140f, -130f, -1f, 0f, 0f, 0f, 0.6f, 0f, 0f, 0f));

		_garden.visible = false;
		_garden.render();

		// Every figure starts hidden and is rendered once before the song begins.
		for (int i = 0; i < _veggies.Length; ++i)
		{
			_veggies[i].visible = false;
			_veggies[i].render();
		}


		_setScriptState(SONG_SCRIPT_STATE.INIT);
	}
	
	public override void dispose()
	{
		SoltaRa.instance.sound.stopClip(SOUND.MUSIC_01);
		
		// Asks the tweener to stop the garden's tweens, including any jiggle started in _update,
		// before the garden is flagged for deletion.
		_world.getTweener().stop(_garden);
		_garden.doDelete = true;
		
		for (int i = 0; i < _veggies.Length; ++i)
		{
			_veggies[i].doDelete = true;
		}

		SoltaRa.instance.sound.stopClip(SOUND.MUSIC_05);

		base.dispose();

		_veggies = null;
		_garden = null;
	}
	
	private void _setScriptState(SONG_SCRIPT_STATE state)
	{
		if (_scriptState == state)
		{
			return;
		}

		_scriptState = state;

		// Logs only real changes, since a request for the current state returns above and logs
		// nothing.
		UnityEngine.Debug.Log("Setting Music Script State: " + _scriptState);

		switch (_scriptState)
		{
			case SONG_SCRIPT_STATE.INIT:
			{
                _setScriptQueueEvents();

                // The first jiggle comes two seconds after the song starts.
                _wiggleTimer = 2.0f;
				
				SoltaRa.instance.sound.fadeOutMusic(1f);
				// The clip is assigned before the first _update reads _musicClip.time.
				_musicClip = SoltaRa.instance.sound.playClip(SOUND.MUSIC_05, 1f, 1.0f, true, false).onComplete(_handleMusicComplete);

				_setScriptState(SONG_SCRIPT_STATE.VERSE_1_1);
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1_1:
			{
				// Scale is reset to zero so that the pop-in tween grows the garden from nothing.
				_garden.scale = 0f;
				_garden.performIdle();
				_garden.visible = true;
				WMTweenUtils.easePopIn(_garden, _world.getTweener(), 0.3f, 0.75f, 0.3f, 0f);
				_veggies[0].enter();
			}
			break;
			case SONG_SCRIPT_STATE.VERSE_1_2: _veggies[1].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_3: _veggies[2].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_4: _veggies[3].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_5: _veggies[4].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_6: _veggies[5].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_7: _veggies[6].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_8: _veggies[7].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_9: _veggies[8].enter(); break;
			case SONG_SCRIPT_STATE.VERSE_1_10: _veggies[9].enter(); break;

			// No action here: this state only waits for _VERSE_2_9. Index 0 leaves later, at
			// VERSE_2_TWEEN_OUT.
			case SONG_SCRIPT_STATE.VERSE_2_10: break;
			case SONG_SCRIPT_STATE.VERSE_2_9: _veggies[1].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_8: _veggies[2].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_7: _veggies[3].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_6: _veggies[4].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_5: _veggies[5].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_4: _veggies[6].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_3: _veggies[7].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_2: _veggies[8].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_1: _veggies[9].leave(); break;
			case SONG_SCRIPT_STATE.VERSE_2_TWEEN_OUT: _veggies[0].leave(); break;
			// Index 0 comes back at full scale at (0, 35), the point where the garden was placed,
			// instead of its ring position at (0, -180).
			case SONG_SCRIPT_STATE.VERSE_2_TWEEN_IN:
			{
				_veggies[0].scale = 1f;
				_veggies[0].x = 0f;
				_veggies[0].y = 35f;
				_veggies[0].enter(); 
			}
			break;
			// Only PRIME_COMPLETE arms _timer; one second later, _handleTimerComplete moves the
			// script to COMPLETE.
			case SONG_SCRIPT_STATE.PRIME_COMPLETE: _timer = 1f; break;
			case SONG_SCRIPT_STATE.COMPLETE: 
			{
                _setScriptQueueEvents();

				(_world as WorldMusic).showMusicNotes();
				(_world as WorldMusic).goToNextSong();
			}
			break;
		}
	}
	
	protected override void _update(float dt)
	{
		base._update(dt);

		// Example: armed at 2.0 with dt at 0.02, the jiggle starts around the hundredth frame. The
		// timer then stays non-positive until the jiggle's completion callback rearms it.
		if (_wiggleTimer > 0.0f)
		{
			_wiggleTimer -= dt;
			if (_wiggleTimer <= 0.0f)
			{
				WMTweenUtils.jiggleRotation(_garden, _world.getTweener(), 0.65f, 2f, 0f).onComplete(_resetWiggleTimer);
			}
		}

		if (_timer > 0.0f)
		{
			_timer -= dt;
			if (_timer <= 0.0f)
			{
				_handleTimerComplete();
			}
		}

		// Only the current state's threshold is checked, so at most one step happens per frame. If
		// the clip time jumps past several thresholds, the states catch up one per frame, and each
		// still runs its enter or leave.
		switch(_scriptState)
		{
			case SONG_SCRIPT_STATE.VERSE_1_1:  { if (_musicClip.time >= _VERSE_1_2)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_2);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_2:  { if (_musicClip.time >= _VERSE_1_3)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_3);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_3:  { if (_musicClip.time >= _VERSE_1_4)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_4);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_4:  { if (_musicClip.time >= _VERSE_1_5)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_5);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_5:  { if (_musicClip.time >= _VERSE_1_6)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_6);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_6:  { if (_musicClip.time >= _VERSE_1_7)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_7);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_7:  { if (_musicClip.time >= _VERSE_1_8)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_8);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_8:  { if (_musicClip.time >= _VERSE_1_9)  _setScriptState(SONG_SCRIPT_STATE.VERSE_1_9);  } break;
			case SONG_SCRIPT_STATE.VERSE_1_9:  { if (_musicClip.time >= _VERSE_1_10) _setScriptState(SONG_SCRIPT_STATE.VERSE_1_10); } break;
			case SONG_SCRIPT_STATE.VERSE_1_10: { if (_musicClip.time >= _VERSE_2_10) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_10); } break;

			case SONG_SCRIPT_STATE.VERSE_2_10: { if (_musicClip.time >= _VERSE_2_9) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_9); } break;
			case SONG_SCRIPT_STATE.VERSE_2_9:  { if (_musicClip.time >= _VERSE_2_8) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_8); } break;
			case SONG_SCRIPT_STATE.VERSE_2_8:  { if (_musicClip.time >= _VERSE_2_7) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_7); } break;
			case SONG_SCRIPT_STATE.VERSE_2_7:  { if (_musicClip.time >= _VERSE_2_6) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_6); } break;
			case SONG_SCRIPT_STATE.VERSE_2_6:  { if (_musicClip.time >= _VERSE_2_5) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_5); } break;
			case SONG_SCRIPT_STATE.VERSE_2_5:  { if (_musicClip.time >= _VERSE_2_4) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_4); } break;
			case SONG_SCRIPT_STATE.VERSE_2_4:  { if (_musicClip.time >= _VERSE_2_3) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_3); } break;
			case SONG_SCRIPT_STATE.VERSE_2_3:  { if (_musicClip.time >= _VERSE_2_2) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_2); } break;
			case SONG_SCRIPT_STATE.VERSE_2_2:  { if (_musicClip.time >= _VERSE_2_1) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_1); } break;
			case SONG_SCRIPT_STATE.VERSE_2_1:  { if (_musicClip.time >= _VERSE_2_TWEEN_OUT) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_TWEEN_OUT); } break;
			// VERSE_2_TWEEN_IN is the last state driven by the music time. The script rests there
			// until the clip's completion callback fires.
			case SONG_SCRIPT_STATE.VERSE_2_TWEEN_OUT:  { if (_musicClip.time >= _VERSE_2_TWEEN_IN) _setScriptState(SONG_SCRIPT_STATE.VERSE_2_TWEEN_IN); } break;
		}
	}

	private void _resetWiggleTimer(params object[] pParams)
	{
		// Rearms the jiggle for two seconds after the previous one ends, so a new jiggle waits for
		// the last one to finish.
		_wiggleTimer = 2.0f;
	}

	protected override void _setScriptComplete()
	{
		// Logs the completion event tagged with song number 5, then the base completion handling
		// runs.
		ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new System.Collections.Generic.Dictionary<string, string>{{"Song Number", "5"}});

		base._setScriptComplete();
	}

	private void _handleMusicComplete(params object[] parameters)
	{
		// The end of the clip moves the script to PRIME_COMPLETE from whichever state is current.
		_setScriptState(SONG_SCRIPT_STATE.PRIME_COMPLETE);
	}

	private void _handleTimerComplete()
	{
		// In any other state, an expiring timer passes with no effect.
		switch (_scriptState)
		{
			case SONG_SCRIPT_STATE.PRIME_COMPLETE: _setScriptState(SONG_SCRIPT_STATE.COMPLETE); break;
		}
	}
	
	private enum SONG_SCRIPT_STATE
	{
		NONE,
		INIT,
		VERSE_1_1,
		VERSE_1_2,
		VERSE_1_3,
		VERSE_1_4,
		VERSE_1_5,
		VERSE_1_6,
		VERSE_1_7,
		VERSE_1_8,
		VERSE_1_9,
		VERSE_1_10,
		VERSE_2_10,
		VERSE_2_9,
		VERSE_2_8,
		VERSE_2_7,
		VERSE_2_6,
		VERSE_2_5,
		VERSE_2_4,
		VERSE_2_3,
		VERSE_2_2,
		VERSE_2_1,
		VERSE_2_TWEEN_OUT,
		VERSE_2_TWEEN_IN,
		PRIME_COMPLETE,
		COMPLETE
	}
}
