/*
 * Runs the music mode of the world. On init it fades out the current music, builds a nine-slot
 * playlist with the player's saved choice first and the rest in random order, and queues the
 * script for the first song. Next and previous events and goToNextSong move a wrapping index
 * through the playlist, and every song change goes through _playSongAt. Alongside this, four
 * MusicNote elements are placed by the enterNotesPattern methods, and update animates them again
 * each time _noteTimer runs out, until leaveNotes clears the pattern.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMusic : WorldMode
{
    private enum WORLD_MUSIC_STATE
    {
        NONE = 0,
        SONG_SELECTION,
        SONG_PLAYING
    }
    public enum PLAY_BACK_STATE
    {
        SHUFFLE = 0,
        REPEAT
    }
    private enum MUSIC_NOTE_PATTERN
    {
        NONE = 0,
        PATTERN_1,
        PATTERN_2
    }

    /// <summary>
    /// Playlist length; slot 0 holds the saved selection and slots 1 to 8 are drawn from the
    /// remaining types.
    /// </summary>
    private const int _NUMBER_OF_SONGS = 9;
    /// <summary>
    /// Size of _musicNotes and of the pattern-2 location table; pattern 1 moves only the first
    /// three notes.
    /// </summary>
    private const int _NUMBER_OF_NOTES = 4;
    /// <summary>
    /// Size of the six-point ring used by pattern 1; indices into it are always taken modulo this
    /// value.
    /// </summary>
    private const int _NUMBER_OF_NOTE_LOCATIONS_PATTERN_1 = 6;

    private ScreenMenuMusic.MUSIC_TYPE[] _playList;
    private int _currentIndex;
    private MUSIC_NOTE_PATTERN _notePattern;
    private MusicNote[] _musicNotes;
    private Vector2 [] _musicNoteLocationsPattern1;
    private Vector2 [] _musicNoteLocationsPattern2;
    /// <summary>
    /// Seconds left before the next note move; values at or below zero stop update from moving the
    /// notes.
    /// </summary>
    private float _noteTimer;
    /// <summary>
    /// Pattern-1 ring position of note 0; it is stored already wrapped, so update's increment stays
    /// small.
    /// </summary>
    private int _noteLocationIndex;

    public WorldMusic() {}
    public MusicNote[] musicNotes { get { return(_musicNotes); } }

    protected override SCRIPT _defaultScript
    {
        get
        {
            return(SCRIPT.SCRIPT_MUSIC_MENU_START);
        }
    }
    /// <summary>
    /// Stops the running tweens on every note before the base dispose and before the arrays are
    /// dropped. This assumes _initWorld has filled _musicNotes.
    /// </summary>
    public override void dispose()
    {
        for(int i=0; i<_NUMBER_OF_NOTES; ++i)
        {
            _tween.stop(_musicNotes[i]);
        }
        
        base.dispose();
        _musicNotes = null;
        _playList = null;
        _musicNoteLocationsPattern1 = null;
        _musicNoteLocationsPattern2 = null;
    }
    protected override void _initWorld()
    {
        base._initWorld();

        //
        // Start Music Fading out
        //
        SoltaRa.instance.sound.fadeOutMusic(1.0f);

        // Playback starts at slot 0, which _populatePlayList fills with the saved selection.
        _currentIndex = 0;
        _notePattern = MUSIC_NOTE_PATTERN.NONE;
        _playList = new ScreenMenuMusic.MUSIC_TYPE[_NUMBER_OF_SONGS];

        // Six points around the centre, listed clockwise from the left-upper point; pattern 1
        // places the three notes on every other point.
        _musicNoteLocationsPattern1 = new Vector2[_NUMBER_OF_NOTE_LOCATIONS_PATTERN_1];
        _musicNoteLocationsPattern1[0] = new Vector2(-250.0f, 100.0f);
        _musicNoteLocationsPattern1[1] = new Vector2(00.0f, 150.0f);
        _musicNoteLocationsPattern1[2] = new Vector2(250.0f, 100.0f);
        _musicNoteLocationsPattern1[3] = new Vector2(250.0f, -100.0f);
        _musicNoteLocationsPattern1[4] = new Vector2(00.0f, -150.0f);
        _musicNoteLocationsPattern1[5] = new Vector2(-250.0f, -100.0f);

        // Four corner points; enterNotesPattern2 puts note i on point i, and _swapBottomNotes
        // trades notes 1 and 2 between points 1 and 2.
        _musicNoteLocationsPattern2 = new Vector2[_NUMBER_OF_NOTES];
        _musicNoteLocationsPattern2[0] = new Vector2(-250.0f, -100.0f);
        _musicNoteLocationsPattern2[1] = new Vector2(-250.0f, 100.0f);
        _musicNoteLocationsPattern2[2] = new Vector2(250.0f, 100.0f);
        _musicNoteLocationsPattern2[3] = new Vector2(250.0f, -100.0f);

        _musicNotes = new MusicNote[_NUMBER_OF_NOTES];
        _musicNotes[0] = _elementManager.addElement<MusicNote>(new MusicNote(_tween,"Music Note",0.0f, 0.0f));
        _musicNotes[0].setSkin("music_note_1");
        _musicNotes[1] = _elementManager.addElement<MusicNote>(new MusicNote(_tween,"Music Note",0.0f, 0.0f));
        _musicNotes[1].setSkin("music_note_2");
        _musicNotes[2] = _elementManager.addElement<MusicNote>(new MusicNote(_tween,"Music Note",0.0f, 0.0f,-10.1f));
        _musicNotes[2].setSkin("music_note_3");
        _musicNotes[3] = _elementManager.addElement<MusicNote>(new MusicNote(_tween,"Music Note",0.0f, 0.0f));
        _musicNotes[3].setSkin("music_note_1");

        // The saved selection is stored as an int and cast back to the menu's enum.
        ScreenMenuMusic.MUSIC_TYPE selectedMusicType = (ScreenMenuMusic.MUSIC_TYPE) SoltaRa.instance.getInt (CLOUD.INT_SELECTED_MUSIC);
        _populatePlayList(selectedMusicType);

        _playSongAt(_currentIndex);
    }
    protected override void _addEventListeners()
    {
        base._addEventListeners();
        SoltaRa.instance.dispatcher.addEventListener (EVENT.MUSIC_NEXT, _onEventMusicNext);
        SoltaRa.instance.dispatcher.addEventListener (EVENT.MUSIC_PAUSE, _onEventMusicPause);
        SoltaRa.instance.dispatcher.addEventListener (EVENT.MUSIC_PLAY, _onEventMusicPlay);
        SoltaRa.instance.dispatcher.addEventListener (EVENT.MUSIC_PREVIOUS, _onEventMusicPrevious);
    }
    protected override void _removeEventListeners()
    {
        base._removeEventListeners();
        SoltaRa.instance.dispatcher.removeEventListener (EVENT.MUSIC_NEXT, _onEventMusicNext);
        SoltaRa.instance.dispatcher.removeEventListener (EVENT.MUSIC_PAUSE, _onEventMusicPause);
        SoltaRa.instance.dispatcher.removeEventListener (EVENT.MUSIC_PLAY, _onEventMusicPlay);
        SoltaRa.instance.dispatcher.removeEventListener (EVENT.MUSIC_PREVIOUS, _onEventMusicPrevious);
    }

    //
    // Event Handlers
    //
    private void _onEventMusicPlay(WMEvent wmEvent)
    {
    }
    private void _onEventMusicPause(WMEvent wmEvent)
    {
    }
    /// <summary>
    /// Advances one slot and wraps from the end to slot 0. For example, index 8 becomes 9, which
    /// equals the length, so it resets to 0.
    /// </summary>
    private void _onEventMusicNext(WMEvent wmEvent)
    {
        _currentIndex++;
        if(_currentIndex == _playList.Length)
        {
            _currentIndex = 0;
        }
        _playSongAt(_currentIndex);
    }
    /// <summary>
    /// Steps back one slot and wraps from slot 0 to the last slot, index 8 for a nine-song list.
    /// </summary>
    private void _onEventMusicPrevious(WMEvent wmEvent)
    {
        _currentIndex--;
        if(_currentIndex == -1)
        {
            _currentIndex = _playList.Length -1;
        }
        _playSongAt(_currentIndex);
    }

    //
    // Play List
    //
    private void _populatePlayList(ScreenMenuMusic.MUSIC_TYPE selectedMusicType)
    {
        // Starts from every value of the enum with NONE removed, so only real songs can be drawn.
        ScreenMenuMusic.MUSIC_TYPE[] musicTypes = WMUtils.getEnumArray<ScreenMenuMusic.MUSIC_TYPE>();
        List<ScreenMenuMusic.MUSIC_TYPE> songList = new List<ScreenMenuMusic.MUSIC_TYPE>(musicTypes);
        songList.Remove(ScreenMenuMusic.MUSIC_TYPE.NONE);
        
        //
        // Move selected song to Top of the Play List
        //
        _playList[0] = selectedMusicType;
        // Removing the selection first keeps it from appearing a second time later in the list.
        songList.Remove(selectedMusicType);

        int selectedSongType;
        // Each pass draws a random index into what is left of songList and then removes that
        // entry, so every song is used at most once. The list shrinks by one on each pass.
        for(int i=1; i<_NUMBER_OF_SONGS; ++i)
        {
            selectedSongType = SoltaRa.instance.random.getRandomInt(0, songList.Count-1);
            _playList[i] = songList[selectedSongType];
            songList.RemoveAt(selectedSongType);
        }
    }

    public void goToNextSong()
    {
        // The playback mode is read from saved data on every call, so a change takes effect at the
        // next song.
        PLAY_BACK_STATE state = (PLAY_BACK_STATE) SoltaRa.instance.getInt (CLOUD.INT_PLAY_BACK_STATE);
        switch(state)
        {
            // REPEAT replays the current slot without moving the index.
            case PLAY_BACK_STATE.REPEAT:
                _playSongAt(_currentIndex);
                break;

            // SHUFFLE takes the next slot of the list, which was already shuffled when it was
            // built, and wraps from the end to 0 the same way the next event does.
            case PLAY_BACK_STATE.SHUFFLE:
                _currentIndex++;
                if(_currentIndex == _playList.Length)
                {
                    _currentIndex = 0;
                }
                _playSongAt(_currentIndex);
                break;
        }
    }

    /// <summary>
    /// Maps the playlist entry to its song script and queues it. The running script is then marked
    /// complete. If the entry matches no case, only the completion runs.
    /// </summary>
    private void _playSongAt(int index)
    {
        switch(_playList[index])
        {
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_01:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_01);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_02:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_02);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_03:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_03);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_04:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_04);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_05:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_05);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_07:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_07);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_08:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_08);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_09:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_09);
                break;
            case ScreenMenuMusic.MUSIC_TYPE.MUSIC_10:
                queueScript(SCRIPT.SCRIPT_MUSIC_SONG_10);
                break;
        }
        _script.setScriptComplete();
    }
    /// <summary>
    /// Puts notes 0, 1 and 2 two ring points apart. For example, pIndex 5 gives indices 5, (7 % 6)
    /// = 1 and (9 % 6) = 3. With pInstant the notes jump there; otherwise they tween there over 2
    /// seconds.
    /// </summary>
    private void _moveMusicNotesTo(int pIndex, bool pInstant)
    {
        int index1 = pIndex%_NUMBER_OF_NOTE_LOCATIONS_PATTERN_1;
        int index2 = (pIndex+2)%_NUMBER_OF_NOTE_LOCATIONS_PATTERN_1;
        int index3 = (pIndex+4)%_NUMBER_OF_NOTE_LOCATIONS_PATTERN_1;
        _noteLocationIndex = index1;

        if (pInstant)
        {
            _musicNotes[0].x = _musicNoteLocationsPattern1[index1].x;
            _musicNotes[0].y = _musicNoteLocationsPattern1[index1].y;     

            _musicNotes[1].x = _musicNoteLocationsPattern1[index2].x;
            _musicNotes[1].y = _musicNoteLocationsPattern1[index2].y;  

            _musicNotes[2].x = _musicNoteLocationsPattern1[index3].x;
            _musicNotes[2].y = _musicNoteLocationsPattern1[index3].y;   
        }
        else
        {
            _tween.tween(_musicNotes[0],2.0f,
                         new Dictionary<string, float>{{"x", _musicNoteLocationsPattern1[index1].x}, 
                                                       {"y", _musicNoteLocationsPattern1[index1].y},
                         },true,EASE.EASE_QUAD);

            _tween.tween(_musicNotes[1],2.0f,
                         new Dictionary<string, float>{{"x", _musicNoteLocationsPattern1[index2].x}, 
                                                       {"y", _musicNoteLocationsPattern1[index2].y},
                         },true,EASE.EASE_QUAD);

            _tween.tween(_musicNotes[2],2.0f,
                         new Dictionary<string, float>{{"x", _musicNoteLocationsPattern1[index3].x}, 
                                                       {"y", _musicNoteLocationsPattern1[index3].y},
                         },true,EASE.EASE_QUAD);
        }
        // The 3-second wait is longer than the 2-second tween, so each move can finish before
        // update starts the next one.
        _noteTimer = 3.0f;
    }

    /// <summary>
    /// A note 1 x below zero means it sits on the left point 1, where enterNotesPattern2 first
    /// places it. In that case notes 1 and 2 trade places; otherwise they move back, so each call
    /// flips them between the two points.
    /// </summary>
    private void _swapBottomNotes()
    {
        if(_musicNotes[1].x < 0)
        {
            _tween.tween(_musicNotes[1],2.0f,
                         new Dictionary<string, float>{{"x", _musicNoteLocationsPattern2[2].x}, 
                                                       {"y", _musicNoteLocationsPattern2[2].y},
                         },true,EASE.EASE_QUAD);
            
            _tween.tween(_musicNotes[2],2.0f,
                         new Dictionary<string, float>{{"x", _musicNoteLocationsPattern2[1].x}, 
                                                       {"y", _musicNoteLocationsPattern2[1].y},
                         },true,EASE.EASE_QUAD);
        }
        else
        {
            _tween.tween(_musicNotes[1],2.0f,
                         new Dictionary<string, float>{{"x", _musicNoteLocationsPattern2[1].x}, 
                                                       {"y", _musicNoteLocationsPattern2[1].y},
                         },true,EASE.EASE_QUAD);
            
            _tween.tween(_musicNotes[2],2.0f,
                         new Dictionary<string, float>{{"x", _musicNoteLocationsPattern2[2].x}, 
                                                       {"y", _musicNoteLocationsPattern2[2].y},
                         },true,EASE.EASE_QUAD);
        }
        _noteTimer = 3.0f;
    }

    /// <summary>
    /// Each note is scaled in and set floating with a time offset that grows by 0.25 per note: 0,
    /// 0.25 and 0.5, plus 0.75 for the fourth note in pattern 2. Pattern 1 uses only the first
    /// three notes.
    /// </summary>
    private void _enterNotes(MUSIC_NOTE_PATTERN pPattern)
    {        
        float delay = 0.0f;
        if (MUSIC_NOTE_PATTERN.PATTERN_2 == pPattern)
        {
        	foreach(MusicNote note in _musicNotes)
            {
                note.enterScaleIn();
                note.performFloat();
                note.setTime(delay);
                delay += 0.25f;
            }
        }
        else
        {
            for(int i=0; i<3; ++i)
            {
                _musicNotes[i].enterScaleIn();
                _musicNotes[i].performFloat();
                _musicNotes[i].setTime(delay);
                delay += 0.25f;
            }
        }
    }

    /// <summary>
    /// Setting the pattern to NONE makes update do nothing when the current timer expires. Because
    /// no method then resets _noteTimer, the animation loop stops.
    /// </summary>
    public void leaveNotes()
    {
        foreach(MusicNote note in _musicNotes)
        {
            note.leaveScaleOut();
        }
        _notePattern = MUSIC_NOTE_PATTERN.NONE;
    }
    public void enterNotesPattern1()
    {
        // Picks a random starting point on the ring. _moveMusicNotesTo places the notes instantly
        // and also sets the 3-second timer that starts the loop.
        _noteLocationIndex = SoltaRa.instance.random.getRandomInt(0, _NUMBER_OF_NOTE_LOCATIONS_PATTERN_1-1);
        _moveMusicNotesTo(_noteLocationIndex, true);
        _notePattern = MUSIC_NOTE_PATTERN.PATTERN_1;
        _enterNotes(_notePattern);
    }

    public void enterNotesPattern2()
    {
        _musicNotes[0].x = _musicNoteLocationsPattern2[0].x;
        _musicNotes[0].y = _musicNoteLocationsPattern2[0].y;     
        _musicNotes[1].x = _musicNoteLocationsPattern2[1].x;
        _musicNotes[1].y = _musicNoteLocationsPattern2[1].y;     
        _musicNotes[2].x = _musicNoteLocationsPattern2[2].x;
        _musicNotes[2].y = _musicNoteLocationsPattern2[2].y;     
        _musicNotes[3].x = _musicNoteLocationsPattern2[3].x;
        _musicNotes[3].y = _musicNoteLocationsPattern2[3].y;     

        _notePattern = MUSIC_NOTE_PATTERN.PATTERN_2;
        _enterNotes(_notePattern);
        // Unlike pattern 1, this path sets the timer directly because no move method is called
        // here.
        _noteTimer = 3.0f;
    }

    public override void update(float dt)
    {
        base.update(dt);

        // Counts down only while the timer is positive. Once it crosses zero, the chosen move
        // method sets it back to 3, which keeps the cycle running.
        if(_noteTimer > 0.0f)
        {
            _noteTimer -= dt;
            if(_noteTimer <= 0.0f)
            {
                switch(_notePattern)
                {
                    case MUSIC_NOTE_PATTERN.PATTERN_1:
                        // The pre-increment moves note 0 one ring point forward on each cycle, and
                        // the other two notes follow two and four points ahead.
                        _moveMusicNotesTo(++_noteLocationIndex, false);
                        break;
                    case MUSIC_NOTE_PATTERN.PATTERN_2:
                        _swapBottomNotes();
                        break;
                }
            }
        }
    }

    public void showMusicNotes()
    {
        foreach(MusicNote note in _musicNotes)
        {
            note.visible = true;
        }
    }
}
