/*
 * Stages a cooking song on a single clip: a stove and pot appear, four foods splash into the pot,
 * salt and pepper shakers pop in and out, and the pot is stirred. The constructor adds all
 * elements hidden and enters INIT, which starts the clip; VERSE_1 begins only when _update sees
 * the clip time pass its threshold. Each verse state's entry starts one action and sets a timer
 * whose expiry, in _handleTimerComplete, performs a follow-up. In VERSE_4 the timer instead steps
 * a separate shaker state through several stages. The clip's completion callback enters
 * PRIME_COMPLETE, which fades the cookware out and, after a 1 s timer, moves to COMPLETE and the
 * next song.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptMusicSong09 : Script
{
    public ScriptMusicSong09(WorldMode pWorld) : base(pWorld)
    {
        _timer = 0;
        _scriptState = SONG_SCRIPT_STATE.NONE;
        // _shakerState only matters during VERSE_4, where it sequences the salt and pepper shaker.
        _shakerState = SHAKER_STATE.NONE;

        _stove = _world.addElement<Stove>(new Stove(_world.getTweener(), "Stove", 0, 75f, 1f, 0, 0, 0, 0.45f, 1, 1, 1));
        _pot = _world.addElement<PotCookware>(new PotCookware(null, _world.getTweener(), "Pot", 0, 40, -0.1f, 0, 0, 0, 0.55f, 1, 1, 1));
        _apple = _world.addElement<AppleFood>(new AppleFood(_world.getTweener(), "Apple", 0, 0, -0.1f, 0, 0, 0, 0.3f, 1, 1, 1));
        _tomato = _world.addElement<TomatoFood>(new TomatoFood(_world.getTweener(), "Tomato", 0, 0, -0.1f, 0, 0, 0, 0.3f, 1, 1, 1));
        _corn = _world.addElement<CornFood>(new CornFood(_world.getTweener(), "Corn", 0, 0, -0.1f, 0, 0, 0, 0.3f, 1, 1, 1));
        _broccoli = _world.addElement<BroccoliFood>(new BroccoliFood(_world.getTweener(), "Broccoli", 0, 0, -0.1f, 0, 0, 0, 0.3f, 1, 1, 1));
        _shaker = _world.addElement<Shakers>(new Shakers(_world.getTweener(), "Shaker", 20, -65, -1, 0, 0, 0, 0.15f, 0, 0, 0));

        // Elements start hidden and are rendered once before INIT runs.
        _stove.visible = false;
        _pot.visible = false;
        _apple.visible = false;
        _tomato.visible = false;
        _corn.visible = false;
        _broccoli.visible = false;
        _shaker.visible = false;

        _stove.render();
        _pot.render();
        _apple.render();
        _tomato.render();
        _corn.render();
        _broccoli.render();
        _shaker.render();

        _setScriptState(SONG_SCRIPT_STATE.INIT);
    }

    public override void dispose()

    {

        SoltaRa.instance.sound.stopClip(SOUND.MUSIC_09);
        // Stops only the tweens named in PRIME_COMPLETE, pot_alpha and stove_alpha, before the
        // elements are flagged for deletion.
        _world.getTweener().stop(_pot, "pot_alpha");
        _world.getTweener().stop(_stove, "stove_alpha");
        _stove.doDelete = true;
        _pot.doDelete = true;
        _apple.doDelete = true;
        _tomato.doDelete = true;
        _corn.doDelete = true;
        _broccoli.doDelete = true;
        _shaker.doDelete = true;

        base.dispose();

        _stove = null;
        _pot = null;
        _apple = null;
        _tomato = null;
        _corn = null;
        _broccoli = null;
        _shaker = null;
        _musicClip = null;
    }


    /// <summary>
    /// Clip time thresholds for each verse, compared in rising order by _update; here VERSE_1 also
    /// waits for its own threshold.
    /// </summary>
    private const float _VERSE_1_START = 0.023f;
    private const float _VERSE_2_START = 0.182f;
    private const float _VERSE_3_START = 0.370f;
    private const float _VERSE_4_START = 0.553f;
    private const float _VERSE_5_START = 0.729f;


    private enum SONG_SCRIPT_STATE
    {
        NONE = 0,
        INIT,
        VERSE_1,
        VERSE_2,
        VERSE_3,
        VERSE_4,
        VERSE_5,
        PRIME_COMPLETE,
        COMPLETE
    }

    /// <summary>
    /// Sub-steps of VERSE_4: salt shown, salt hidden, pepper shown, pepper hidden.
    /// </summary>
    private enum SHAKER_STATE
    {
        NONE = 0,
        SALT_SHAKE,
        SALT_OUT,
        PEPPER_SHAKE,
        PEPPER_OUT
    }


    private SONG_SCRIPT_STATE _scriptState;
    private SHAKER_STATE _shakerState;
    /// <summary>
    /// Set when INIT starts the clip; _update reads its time to advance the verses.
    /// </summary>
    private WMSoundClip _musicClip;
    private Stove _stove;
    private PotCookware _pot;
    private AppleFood _apple;
    private TomatoFood _tomato;
    private CornFood _corn;
    private BroccoliFood _broccoli;
    private Shakers _shaker;
    private float _timer;

    /// <summary>
    /// Runs a state's entry actions once; asking for the current state again is ignored.
    /// </summary>
    private void _setScriptState(SONG_SCRIPT_STATE state)
    {
        if (_scriptState == state) { return; }

        _scriptState = state;
        Debug.Log("Setting Music Script State: " + _scriptState);

        switch (_scriptState)
        {
            case SONG_SCRIPT_STATE.INIT:
            {
                _setScriptQueueEvents();
                ((WorldMusic) _world).enterNotesPattern2();

                SoltaRa.instance.sound.fadeOutMusic(1);
                // INIT stays current after this; the move to VERSE_1 waits for the clip time check
                // in _update.
                _musicClip = SoltaRa.instance.sound.playClip(SOUND.MUSIC_09, 1f, 1, true)
                    .onComplete(_handleMusicComplete);
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_1:
            {
                _stove.visible = true;
                _stove.scale = 0f;
                // Pops the stove in from scale 0 and drops the pot in; after the 1 s timer the
                // stove switches to low and the pot simmers.
                WMTweenUtils.easePopIn(_stove, _world.getTweener(), 0.2f, 0.45f, 0.3f, 0);

                _pot.enterDrop(-5, 35, -0.1f, 0.55f, true);
                _timer = 1f;
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_2:
            {
                // The apple splashes in now and the tomato follows when the 1.75 s timer ends;
                // VERSE_3 repeats this pattern with corn and then broccoli.
                _apple.enterSplashMusic09(-5, -60f);
                _timer = 1.75f;
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_3:
            {
                _corn.enterSplashMusic09(-5, -60f);
                _timer = 1.75f;
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_4:
            {
                // Starts the shaker sequence, with each step run by _handleTimerComplete. Salt is
                // shown for 1.5 s and hidden, then after 0.75 s the pepper is shown for 1.5 s and
                // hidden, about 3.75 s in total.
                _shakerState = SHAKER_STATE.SALT_SHAKE;
                _shaker.performSaltShake();
                _shaker.visible = true;
                WMTweenUtils.easePopIn(_shaker, _world.getTweener(), 0.1f, 0.15f, 0.4f, 0);
                _timer = 1.5f;
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_5:
                {
                    // VERSE_5 sets no timer and has no threshold; it lasts until the clip's
                    // completion callback enters PRIME_COMPLETE.
                    _pot.startStirRight(PotCookware.POT_SKIN.WATER);
                    break;
                }
            case SONG_SCRIPT_STATE.PRIME_COMPLETE: 
            {
                // Stops the pot's sound, then fades the pot and stove out over 0.35 s under tween
                // names that dispose can stop; the 1 s timer then leads to COMPLETE.
                _pot.stopSFX();
                _world.getTweener().tween(_pot, 0.35f, new Dictionary<string, float>() { { "alpha", 0 } }, true, EASE.EASE, 0, "pot_alpha");
                _world.getTweener().tween(_stove, 0.35f, new Dictionary<string, float>() { { "alpha", 0 } }, true, EASE.EASE, 0, "stove_alpha");
                ((WorldMusic) _world).leaveNotes();

                _timer = 1;
                break;
            }
            case SONG_SCRIPT_STATE.COMPLETE:
            {
                _setScriptQueueEvents();
                ((WorldMusic)_world).showMusicNotes();
                ((WorldMusic)_world).goToNextSong();
                break;
            }
        }
    }

    /// <summary>
    /// Runs the countdown, then checks only the current state's threshold, so verses advance at
    /// most one per frame. For example, a clip time of 0.19 in VERSE_1 passes 0.182 and enters
    /// VERSE_2.
    /// </summary>
    protected override void _update(float dt)
    {
        base._update(dt);

        if (_timer > 0)
        {
            _timer -= dt;
            if (_timer <= 0)
            {
                _handleTimerComplete();
            }
        }

        switch (_scriptState)
        {
            case SONG_SCRIPT_STATE.INIT:
            {
                // Only INIT checks for a null clip; the later states read it without a check and
                // rely on INIT having assigned it.
                if (_musicClip != null && _musicClip.time >= _VERSE_1_START) { _setScriptState(SONG_SCRIPT_STATE.VERSE_1); }
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_1:
            {
                if (_musicClip.time >= _VERSE_2_START) { _setScriptState(SONG_SCRIPT_STATE.VERSE_2); }
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_2:
            {
                if (_musicClip.time >= _VERSE_3_START) { _setScriptState(SONG_SCRIPT_STATE.VERSE_3);}
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_3:
            {
                if (_musicClip.time >= _VERSE_4_START) { _setScriptState(SONG_SCRIPT_STATE.VERSE_4); }
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_4:
            {
                if (_musicClip.time >= _VERSE_5_START) { _setScriptState(SONG_SCRIPT_STATE.VERSE_5); }
                break;
            }
        }
    }

    /// <summary>
    /// Logs the analytics completion event before the base completion runs.
    /// </summary>
    protected override void _setScriptComplete()
    {
        ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new Dictionary<string, string>() { { "Song Number", "8" } });

        base._setScriptComplete();
    }

    /// <summary>
    /// Enters PRIME_COMPLETE whenever the clip ends, from any verse.
    /// </summary>
    private void _handleMusicComplete(params object[] parameters)
    {
        _setScriptState(SONG_SCRIPT_STATE.PRIME_COMPLETE);
    }

    /// <summary>
    /// Acts on the state that is current at expiry, so a timer armed in one verse that runs out
    /// after the next verse has begun does that new verse's action or nothing. For instance, a
    /// VERSE_4 shaker step still pending when VERSE_5 starts is dropped.
    /// </summary>
    private void _handleTimerComplete()
    {
        switch (_scriptState)
        {
            case SONG_SCRIPT_STATE.VERSE_1:
            {
                _stove.switchToLow();
                _pot.simmer(PotCookware.POT_SKIN.WATER);
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_2:
            {
                _tomato.enterSplashMusic09(-5, -60f);
                break;
            }
            case SONG_SCRIPT_STATE.VERSE_3:
            {
                _broccoli.enterSplashMusic09(-5, -60f);

                break;
            }
            case SONG_SCRIPT_STATE.VERSE_4:
            {
                // Each shaker step sets the next step and, except the last, a new timer;
                // PEPPER_SHAKE sets none, so the sequence ends at PEPPER_OUT.
                switch (_shakerState)
                {
                    case SHAKER_STATE.SALT_SHAKE:
                    {
                        WMTweenUtils.easePopOut(_shaker, _world.getTweener(), 0, 0);
                        _shakerState = SHAKER_STATE.SALT_OUT;

                        _timer = 0.75f;
                        break;
                    }
                    case SHAKER_STATE.SALT_OUT:
                    {
                        _shaker.performPepperShake();
                        WMTweenUtils.easePopIn(_shaker, _world.getTweener(), 0.1f, 0.15f, 0.4f, 0);
                        _shakerState = SHAKER_STATE.PEPPER_SHAKE;

                        _timer = 1.5f;
                        break;
                    }
                    case SHAKER_STATE.PEPPER_SHAKE:
                    {
                        WMTweenUtils.easePopOut(_shaker, _world.getTweener(), 0, 0);
                        _shakerState = SHAKER_STATE.PEPPER_OUT;

                        break;
                    }
                }
                break;
            }
            case SONG_SCRIPT_STATE.PRIME_COMPLETE:
            {
                _setScriptState(SONG_SCRIPT_STATE.COMPLETE);
                break;
            }
        }
    }
}
