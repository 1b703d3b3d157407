/*
 * Plays a sing-along in which a sink washes one kitchen item per music clip, with eight clips
 * chained one after another. The constructor adds a hidden sink element and enters INIT, which
 * starts the plate clip and moves straight on to PLATE. Each clip's completion callback,
 * _handleMusicComplete, starts the next clip and sets the matching state, whose entry asks the
 * sink to wash that item. After the cup clip it enters PRIME_COMPLETE instead. A countdown in
 * _update feeds _handleTimerComplete, which washes the plate shortly after the sink appears and
 * moves PRIME_COMPLETE on to COMPLETE, where the world is sent to the next song.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptMusicSong07 : Script
{
    public ScriptMusicSong07(WorldMode pWorld) : base(pWorld)
    {
        _timer = 0;
        // Starting at NONE lets the INIT request at the end of the constructor pass the same-state
        // guard in _setScriptState.
        _scriptState = SONG_SCRIPT_STATE.NONE;
        _musicClip = SOUND.MUSIC_07_plate;

        // The sink is added hidden and rendered once; PLATE makes it visible and pops it in from
        // scale 0.
        _sink = _world.addElement<SingalongWashWash>(new SingalongWashWash("SingalongWashWash", 0, 50, 0, 0, 0, 0, 1f, 0, 0, 0));
        _sink.visible = false;
        _sink.render();
            
        _setScriptState(SONG_SCRIPT_STATE.INIT);
    }

    public override void dispose()
    {
        // _musicClip holds the clip most recently started in the chain, so this stops whichever
        // one is current.
        SoltaRa.instance.sound.stopClip(_musicClip);
        // Stops any running tween on the sink, such as the PRIME_COMPLETE alpha fade, before the
        // sink is flagged for deletion.
        _world.getTweener().stop(_sink);
        _sink.doDelete = true;

        base.dispose();

        _sink = null;
    }



    /// <summary>
    /// There is one state per washed item, in the order _handleMusicComplete chains the clips;
    /// PRIME_COMPLETE fades out and COMPLETE hands over to the next song.
    /// </summary>
    private enum SONG_SCRIPT_STATE
    {
        NONE,
        INIT,
        PLATE,
        POT,
        FORK,
        SPOON,
        KNIFE,
        JAR,
        PAN,
        CUP,
        PRIME_COMPLETE,
        COMPLETE
    }

    private SONG_SCRIPT_STATE _scriptState;
    /// <summary>
    /// The clip last started in the chain; _handleMusicComplete switches on it to choose the next
    /// clip.
    /// </summary>
    private SOUND _musicClip;
    private SingalongWashWash _sink;
    /// <summary>
    /// Seconds left until _handleTimerComplete fires; zero or less means no countdown is running.
    /// </summary>
    private float _timer;

    /// <summary>
    /// Runs a state's entry actions once; asking for the current state again does nothing, so a
    /// repeated request cannot restart a state.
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

                // Calls fadeOutMusic before starting the plate clip, whose completion callback
                // drives the rest of the chain.
                SoltaRa.instance.sound.fadeOutMusic(1);
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_plate, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                // INIT does no timed work of its own and passes straight to PLATE within the same
                // call.
                _setScriptState(SONG_SCRIPT_STATE.PLATE);
                break;
            }
            case SONG_SCRIPT_STATE.PLATE:
            {
                _sink.visible = true;
                _sink.scale = 0f;
                // Pops the sink in from scale 0; the 0.5 s timer set next then triggers the plate
                // wash in _handleTimerComplete.
                WMTweenUtils.easePopIn(_sink, _world.getTweener(), 0.35f, 0.28f, 0.4f, 0);
                
                _timer = 0.5f;

                break;
            }
            case SONG_SCRIPT_STATE.POT:
            {
                // Each item state is entered from _handleMusicComplete right after its clip
                // starts, so the wash begins together with that clip.
                _sink.performWashItem(SingalongWashWash.ITEM_SKIN.POT, true);

                break;
            }
            case SONG_SCRIPT_STATE.FORK:
            {
                _sink.performWashItem(SingalongWashWash.ITEM_SKIN.FORK, true);

                break;
            }
            case SONG_SCRIPT_STATE.SPOON:
            {
                _sink.performWashItem(SingalongWashWash.ITEM_SKIN.SPOON, true);

                break;
            }
            case SONG_SCRIPT_STATE.KNIFE:
            {
                _sink.performWashItem(SingalongWashWash.ITEM_SKIN.KNIFE, true);
                break;
            }
            case SONG_SCRIPT_STATE.JAR:
            {
                _sink.performWashItem(SingalongWashWash.ITEM_SKIN.JAR, true);
                break;
            }
            case SONG_SCRIPT_STATE.PAN:
            {
                _sink.performWashItem(SingalongWashWash.ITEM_SKIN.PAN, true);
                break;
            }
            case SONG_SCRIPT_STATE.CUP:
            {
                _sink.performWashItem(SingalongWashWash.ITEM_SKIN.CUP, true);
                break;
            }
            case SONG_SCRIPT_STATE.PRIME_COMPLETE:
            {

                // Fades the sink's alpha to 0 over 0.4 s; the 1 s timer then moves the script to
                // COMPLETE.
                _world.getTweener().tween(_sink, 0.4f, new Dictionary<string, float>() { { "alpha", 0 } }, true);

                ((WorldMusic)_world).leaveNotes();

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
    /// Counts the timer down by frame time and fires once when it crosses zero. For example, 0.5
    /// with frames of 0.2 goes to 0.3, 0.1 and -0.1, firing on the third frame. The negative value
    /// then stops the countdown until a state sets a new time.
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
    }

    protected override void _setScriptComplete()
    {
        // Logs a completion analytics event before the base completion runs.
        ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new Dictionary<string, string>() { { "Song Number", "6" } });

        base._setScriptComplete();
    }

    /// <summary>
    /// Chains the clips: each completion starts the next clip, registers this method again as its
    /// callback and enters the matching item state. The cup clip ends the chain by entering
    /// PRIME_COMPLETE.
    /// </summary>
    private void _handleMusicComplete(params object[] parameters)
    {
        switch (_musicClip)
        {
            case SOUND.MUSIC_07_plate:
            {
                // _musicClip is updated before the new clip starts, so dispose and the next
                // callback see the current clip.
                _musicClip = SOUND.MUSIC_07_pot;
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_pot, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                _setScriptState(SONG_SCRIPT_STATE.POT);
                break;
            }
            case SOUND.MUSIC_07_pot:
            {
                _musicClip = SOUND.MUSIC_07_fork;
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_fork, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                _setScriptState(SONG_SCRIPT_STATE.FORK);
                break;
            }
            case SOUND.MUSIC_07_fork:
            {
                _musicClip = SOUND.MUSIC_07_spoon;
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_spoon, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                _setScriptState(SONG_SCRIPT_STATE.SPOON);
                break;
            }
            case SOUND.MUSIC_07_spoon:
            {
                _musicClip = SOUND.MUSIC_07_knife;
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_knife, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                _setScriptState(SONG_SCRIPT_STATE.KNIFE);
                break;
            }
            case SOUND.MUSIC_07_knife:
            {
                _musicClip = SOUND.MUSIC_07_jar;
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_jar, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                _setScriptState(SONG_SCRIPT_STATE.JAR);
                break;
            }
            case SOUND.MUSIC_07_jar:
            {
                _musicClip = SOUND.MUSIC_07_pan;
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_pan, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                _setScriptState(SONG_SCRIPT_STATE.PAN);
                break;
            }
            case SOUND.MUSIC_07_pan:
            {
                _musicClip = SOUND.MUSIC_07_cup;
                SoltaRa.instance.sound.playClip(SOUND.MUSIC_07_cup, 1f, 1, true)
                    .onComplete(_handleMusicComplete);

                _setScriptState(SONG_SCRIPT_STATE.CUP);
                break;
            }
            case SOUND.MUSIC_07_cup:
            {
                _setScriptState(SONG_SCRIPT_STATE.PRIME_COMPLETE);
                break;
            }
        }
    }

    /// <summary>
    /// Only PLATE and PRIME_COMPLETE set a timer, so only they act here; in PLATE the wash happens
    /// 0.5 s after the pop-in starts.
    /// </summary>
    private void _handleTimerComplete()
    {
        switch (_scriptState)
        {
            case SONG_SCRIPT_STATE.PLATE: { _sink.performWashItem(SingalongWashWash.ITEM_SKIN.PLATE, true); break; }
            case SONG_SCRIPT_STATE.PRIME_COMPLETE: { _setScriptState(SONG_SCRIPT_STATE.COMPLETE); break; }
        }
    }
}
