/*
 * Stages a garden song on a single music clip: a grow sequence holding an apple tree, plus four
 * vegetable and fruit characters that enter, dance and leave. The constructor adds all elements
 * hidden and enters INIT, which starts the clip and moves straight on to VERSE_1. Each frame,
 * _update advances at most one verse by comparing the clip's time with the verse start constants.
 * A separate countdown drives jiggles, seeds and the final hand-off through _handleTimerComplete.
 * The clip's completion callback enters PRIME_COMPLETE from whichever verse is current, and its
 * timer leads to COMPLETE, which sends the world to the next song.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptMusicSong08 : Script
{
    public ScriptMusicSong08(WorldMode pWorld) : base(pWorld)
    {
        _timer = 0;
        _scriptState = SONG_SCRIPT_STATE.NONE;

        // The garden and the four characters are added to the world directly, each sharing the
        // world's tweener.
        _garden = _world.addElement(new GrowSequence(_world.getTweener(), 0, 0, 0.1f));
        
        _tomatoChar = _world.addElement(new TomatoCharacter(_world.getTweener(), "TomatoCharacter", 0, 0, -0.1f, 0, 0, 0, 0.5f, 0, 0, 0));
        _cornChar = _world.addElement(new CornCharacter(_world.getTweener(), "CornCharacter", 0, 0, -0.1f, 0, 0, 0, 0.5f, 0, 0, 0));
        _broccoliChar = _world.addElement(new BroccoliCharacter(_world.getTweener(), "BroccoliCharacter", 0, 0, 0, 0, 0, 0, 0.5f, 0, 0, 0));
        _appleChar = _world.addElement(new AppleCharacter(_world.getTweener(), "AppleCharacter", 0, 0, 0, 0, 0, 0, 0.5f, 0, 0, 0));

        // The apple tree is added to the garden rather than to the world, and VERSE_4 grows it
        // together with the garden.
        _appleTree = (AppleTree)_garden.addElement(new AppleTree(_world.getTweener(), "AppleTree", -10f, 165, 0, 0, 0, 0, 0.38f, 0, 0, 0));

        // Elements start hidden and are rendered once before INIT runs.
        _garden.visible = false;
        _tomatoChar.visible = false;
        _cornChar.visible = false;
        _broccoliChar.visible = false;
        _appleChar.visible = false;
        _appleTree.visible = false;


        _garden.render();
        _tomatoChar.render();
        _cornChar.render();
        _broccoliChar.render();
        _appleChar.render();
        _appleTree.render();


        _setScriptState(SONG_SCRIPT_STATE.INIT);
    }

    public override void dispose()
    {
        // MUSIC_08 is the only clip this class plays, so stopping it by id covers the playing
        // music; tweens are stopped only on the garden.
        SoltaRa.instance.sound.stopClip(SOUND.MUSIC_08);
       _world.getTweener().stop(_garden);
        _garden.doDelete = true;
        _tomatoChar.doDelete = true;
        _cornChar.doDelete = true;
        _broccoliChar.doDelete = true;
        _appleChar.doDelete = true;

        base.dispose();

        _garden = null;
        _tomatoChar = null;
        _cornChar = null;
        _broccoliChar = null;
        _appleChar = null;
        _appleTree = null;
        _musicClip = null;
    }


    /// <summary>
    /// Screen positions relative to the stage centre. LEFT_OFF is where corn and apple enter from
    /// and leave to, and the ON positions are where the characters stand. In VERSE_5 the _2 pair
    /// gives broccoli and apple their own spots, so all four characters stand apart.
    /// </summary>
    public static readonly Vector3 SCREEN_LEFT_OFF_POS = new Vector3(ConstantsApp.STAGE_CENTER_X - 1080, 260, 0);
    public static readonly Vector3 SCREEN_LEFT_ON_POS = new Vector3(ConstantsApp.STAGE_CENTER_X - 590, 260, 0);
    public static readonly Vector3 SCREEN_RIGHT_ON_POS = new Vector3(ConstantsApp.STAGE_CENTER_X - 290, 260, 0);  
    public static readonly Vector3 SCREEN_LEFT_ON_POS_2 = new Vector3(ConstantsApp.STAGE_CENTER_X - 695, 160, 0);
    public static readonly Vector3 SCREEN_RIGHT_ON_POS_2 = new Vector3(ConstantsApp.STAGE_CENTER_X - 170, 200, 0);  


    /// <summary>
    /// Clip time thresholds for each verse, checked in rising order by _update. INIT enters VERSE_1
    /// directly rather than waiting for a threshold.
    /// </summary>
    private const float _VERSE_1_START = 0;
    private const float _VERSE_2_START = 0.193f;
    private const float _VERSE_3_START = 0.370f;
    private const float _VERSE_4_START = 0.560f;
    private const float _VERSE_5_START = 0.739f;


    private enum SONG_SCRIPT_STATE
    {
        NONE,
        INIT,
        VERSE_1,
        VERSE_2,
        VERSE_3,
        VERSE_4,
        VERSE_5,
        PRIME_COMPLETE,
        COMPLETE
    }


    private SONG_SCRIPT_STATE _scriptState;
    /// <summary>
    /// The clip returned from playClip; _update reads its time to choose the verse.
    /// </summary>
    private WMSoundClip _musicClip;
    private GrowSequence _garden;
    private TomatoCharacter _tomatoChar;
    private CornCharacter _cornChar;
    private BroccoliCharacter _broccoliChar;
    private AppleCharacter _appleChar;
    private AppleTree _appleTree;
    /// <summary>
    /// Countdown in seconds for _handleTimerComplete; zero or less means idle.
    /// </summary>
    private float _timer;

    /// <summary>
    /// Runs a state's entry actions once; a request for the current state is ignored.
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

                    SoltaRa.instance.sound.fadeOutMusic(1);
                    _musicClip = SoltaRa.instance.sound.playClip(SOUND.MUSIC_08, 1f, 1, true)
                        .onComplete(_handleMusicComplete);

                    // INIT moves straight to VERSE_1 in the same call, so the garden and the first
                    // two characters enter as the clip starts.
                    _setScriptState(SONG_SCRIPT_STATE.VERSE_1);
                    break;
                }
            case SONG_SCRIPT_STATE.VERSE_1:
                {
                    _garden.enter();
                    _tomatoChar.enterAndHaveParty(Character.DEFAULT_OFF_POSITION, SCREEN_RIGHT_ON_POS);
                    _cornChar.enterAndHaveParty(SCREEN_LEFT_OFF_POS, SCREEN_LEFT_ON_POS);
                    // After 2 s the timer makes the garden jiggle, and the jiggle then repeats
                    // every 1.5 s for as long as VERSE_1 lasts.
                    _timer = 2f;
                    break;
                }

            case SONG_SCRIPT_STATE.VERSE_2:
                {
                    // Cancels VERSE_1's jiggle loop; the 3.3 s timer set below then triggers
                    // performSeeds once and stops.
                    _timer = 0;
                    _tomatoChar.leave(Character.DEFAULT_OFF_POSITION);
                    _cornChar.leave(SCREEN_LEFT_OFF_POS);

                    ((WorldMusic)_world).enterNotesPattern1();
                    _garden.performRake(1.5f);
                    _timer = 3.3f;
                    break;
                }

            case SONG_SCRIPT_STATE.VERSE_3:
                {
                    ((WorldMusic)_world).leaveNotes();

                    _broccoliChar.enterAndHaveParty(Character.DEFAULT_OFF_POSITION, SCREEN_RIGHT_ON_POS);
                    _appleChar.enterAndHaveParty(SCREEN_LEFT_OFF_POS, SCREEN_LEFT_ON_POS);
                    // Restarts the jiggle loop for this verse, with the first jiggle after 1.5 s.
                    _timer = 1.5f;
                    break;
                }

            case SONG_SCRIPT_STATE.VERSE_4:
                {
                    // Clears the VERSE_3 jiggle loop; _handleTimerComplete has no VERSE_4 case, so
                    // the garden does not jiggle while it grows.
                    _timer = 0;
                    _broccoliChar.leave(Character.DEFAULT_OFF_POSITION);
                    _appleChar.leave(SCREEN_LEFT_OFF_POS);

                    ((WorldMusic)_world).enterNotesPattern1();
                    _garden.performGrow();
                    _appleTree.growApple();

                    break;
                }

            case SONG_SCRIPT_STATE.VERSE_5:
                {
                    ((WorldMusic)_world).leaveNotes();

                    _tomatoChar.enterAndHaveParty(Character.DEFAULT_OFF_POSITION, SCREEN_RIGHT_ON_POS);
                    // Re-applies the -0.1 depth given to tomato and corn in the constructor, after
                    // their enter call.
                    _tomatoChar.z = -0.1f;
                    _cornChar.enterAndHaveParty(SCREEN_LEFT_OFF_POS, SCREEN_LEFT_ON_POS);
                    _cornChar.z = -0.1f;
                    _broccoliChar.enterAndHaveParty(Character.DEFAULT_OFF_POSITION, SCREEN_RIGHT_ON_POS_2);
                    _appleChar.enterAndHaveParty(SCREEN_LEFT_OFF_POS, SCREEN_LEFT_ON_POS_2);

                    _timer = 1.5f;
                    break;
                }
            case SONG_SCRIPT_STATE.PRIME_COMPLETE:
                {
                    // Pops the garden out and sends every character off screen; the 1.5 s timer
                    // replaces any pending jiggle countdown and leads to COMPLETE.
                    WMTweenUtils.easePopOut(_garden, _world.getTweener(), 0.3f, 0);
                    _tomatoChar.leave(Character.DEFAULT_OFF_POSITION);
                    _cornChar.leave(SCREEN_LEFT_OFF_POS);
                    _broccoliChar.leave(Character.DEFAULT_OFF_POSITION);
                    _appleChar.leave(SCREEN_LEFT_OFF_POS);
                    _timer = 1.5f;
                    break;
                }
            case SONG_SCRIPT_STATE.COMPLETE:
                {
                    _setScriptQueueEvents();
                    ((WorldMusic)_world).goToNextSong();

                    break;
                }
        }
    }

    /// <summary>
    /// Runs the countdown, then checks the threshold of the current state only, so at most one
    /// verse advance happens per frame. For example, in VERSE_1 a clip time of 0.2 passes 0.193 and
    /// enters VERSE_2, and VERSE_3's threshold is checked from the next frame on.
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

            case SONG_SCRIPT_STATE.VERSE_1:
                {
                    if (_musicClip.time >= _VERSE_2_START) { _setScriptState(SONG_SCRIPT_STATE.VERSE_2); }
                    break;
                }
            case SONG_SCRIPT_STATE.VERSE_2:
                {
                    if (_musicClip.time >= _VERSE_3_START) { _setScriptState(SONG_SCRIPT_STATE.VERSE_3); }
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
            // VERSE_5 has no threshold; it lasts until the clip's completion callback enters
            // PRIME_COMPLETE, and no case here matches the later states.
            case SONG_SCRIPT_STATE.VERSE_5:
                {
                    break;
                }
        }
    }

    protected override void _setScriptComplete()
    {
        // Logs the analytics completion event before the base completion runs.
        ConstantsApp.requestAnalytics().LogEvent("MusicComplete", new Dictionary<string, string>() { { "Song Number", "9" } });

        base._setScriptComplete();
    }

    /// <summary>
    /// Called when the clip ends, whatever verse is current, so any verse not yet reached is
    /// skipped.
    /// </summary>
    private void _handleMusicComplete(params object[] parameters)
    {
        _setScriptState(SONG_SCRIPT_STATE.PRIME_COMPLETE);
    }

    /// <summary>
    /// Acts on the state that is current when the countdown expires. VERSE_1, VERSE_3 and VERSE_5
    /// re-arm 1.5 s to keep the garden jiggling, VERSE_2 sows seeds once, and VERSE_4 has no case.
    /// </summary>
    private void _handleTimerComplete()
    {
        switch (_scriptState)
        {
            case SONG_SCRIPT_STATE.VERSE_1:
                {
                    WMTweenUtils.jiggleRotation(_garden, _world.getTweener(), 0.75f, 1, 0);
                    _timer = 1.5f;
                    break;
                }
            case SONG_SCRIPT_STATE.VERSE_2:
                {
                    _timer = 0;
                    _garden.performSeeds();
                    break;
                }
            case SONG_SCRIPT_STATE.VERSE_3:
                {
                    WMTweenUtils.jiggleRotation(_garden, _world.getTweener(), 0.75f, 1, 0);
                    _timer = 1.5f;
                    break;
                }
            case SONG_SCRIPT_STATE.VERSE_5:
                {
                    WMTweenUtils.jiggleRotation(_garden, _world.getTweener(), 0.75f, 1, 0);
                    _timer = 1.5f;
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
