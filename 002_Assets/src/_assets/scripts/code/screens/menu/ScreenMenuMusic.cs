/*
 * Shows the song picker: _buildScreen lays WMCheck.MUSIC_COUNT song buttons in two rows, offset by
 * WMG.HEIGHT and disabled until _onScreenOpen. After opening, a spoken prompt plays and a wiggle
 * timer shakes a random button every _WIGGLE_TIME; the repeat timer that replays the prompt is
 * armed only by input. A click stores the song, logs it, disables every button and plays the song
 * title, whose callback dispatches the close flow; _onCloseComplete then enters the music flow if
 * a song is stored.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenMenuMusic : ScreenBase {
	/// <summary>
	/// Seconds after the last input before the prompt replays with the attention sound.
	/// </summary>
	private const float _REPEAT_TIME			= 12;
	
	private const float _TOP_ROW_START_X		= -230;
	private const float _BOTTOM_ROW_START_X		= -300;
	
	private const float _TOP_ROW_Y				= -40;
	private const float _BOTTOM_ROW_Y			= 110;
	
	private const float _ROW_WIDTH_SPACE		= 150;
	
	private const float _WIGGLE_TIME			= 4f;
	/// <summary>
	/// Names skip 06 but values run 1 to 9 without a gap; the value is stored under
	/// CLOUD.INT_SELECTED_MUSIC and logged, and 0 (NONE) means no song chosen.
	/// </summary>
	public enum MUSIC_TYPE {
		NONE 					= 0,
		MUSIC_01				= 1,
		MUSIC_02				= 2,
		MUSIC_03				= 3,
		MUSIC_04				= 4,
		MUSIC_05				= 5,
		MUSIC_07				= 6,
		MUSIC_08				= 7,
		MUSIC_09				= 8,
		MUSIC_10				= 9
	}
	
	// --------------------------------------------------
	// VARIABLES
	// --------------------------------------------------
	private Element _tray;
	private ButtonMusicSong[] _songButtons;
	
	private float 					_timer;
	private float					_wiggleTimer;
	private int						_lastWiggleIndex;
	/// <summary>
	/// Set on the first song click; stops further wiggles.
	/// </summary>
	private bool					_isClosing;
	
	private StickerType				_dragStickerType;
	
	public ScreenMenuMusic(SCREEN id, Transform parent):base(id, parent) {
		_isClosing = false;
		_lastWiggleIndex = -1;
	}
	
	
	// --------------------------------------------------
	// DISPOSE
	// --------------------------------------------------
	public override void dispose() {
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
		base.dispose();

		for (int i = 0; i < _songButtons.Length; i++) {
			_songButtons[i]	= null;
		}
		_songButtons			= null;
		
		_tray					= null;
	}
	
	// --------------------------------------------------
	// CREATION
	// --------------------------------------------------
	// CREATION: ELEMENTS
	protected override void _buildScreen() {
		_timer				= 0;

		_tray = _elementManager.addElement<Element>(new Element());
		
		_songButtons 		= new ButtonMusicSong[WMCheck.MUSIC_COUNT];
		MUSIC_TYPE type;
		float startX		= _TOP_ROW_START_X; 
		float startXAlt		= _BOTTOM_ROW_START_X;
		
		for (int i = 0; i < WMCheck.MUSIC_COUNT; i++) {
			// Index i maps to value i + 1 (0 to MUSIC_01, 5 to MUSIC_07); indexes past 8 fall back
			// to MUSIC_01.
			switch (i) {
				case 0: { type = MUSIC_TYPE.MUSIC_01; } break;
				case 1: { type = MUSIC_TYPE.MUSIC_02; } break;
				case 2: { type = MUSIC_TYPE.MUSIC_03; } break;
				case 3: { type = MUSIC_TYPE.MUSIC_04; } break;
				case 4: { type = MUSIC_TYPE.MUSIC_05; } break;
				case 5: { type = MUSIC_TYPE.MUSIC_07; } break;
				case 6: { type = MUSIC_TYPE.MUSIC_08; } break;
				case 7: { type = MUSIC_TYPE.MUSIC_09; } break;
				case 8: { type = MUSIC_TYPE.MUSIC_10; } break;
				default: { type = MUSIC_TYPE.MUSIC_01; } break;
			}
			
			// Indexes 0 to 3 fill the top row at x -230, -80, 70, 220; later ones fill the bottom
			// row at -300, -150, 0 and so on.
			if (i < 4) {
				// The top row's y has WMG.HEIGHT subtracted and the bottom row's has it added.
				_songButtons[i]		= new ButtonMusicSong(_tween, type, startX,	_TOP_ROW_Y - WMG.HEIGHT, -1);
				startX				+= _ROW_WIDTH_SPACE;
			} else {
				_songButtons[i]		= new ButtonMusicSong(_tween, type, startXAlt,	_BOTTOM_ROW_Y + WMG.HEIGHT, -1);
				startXAlt			+= _ROW_WIDTH_SPACE;
			}
			_tray.addElement(_songButtons[i]);
			_songButtons[i].dispatcher.addEventListener(EVENT.CLICK, _onEventClickSongButton);
			
			_songButtons[i].disable();
		}
		
		// Force update of all objects to prevent single frame jumping
		_elementManager.update(0);
	}
	
	
	// --------------------------------------------------
	// TRANSITIONS: OPEN
	// --------------------------------------------------
	// screen has animated in
	protected override void _onOpenComplete(params System.Object[] parameters) {
		base._onOpenComplete(parameters);
		
		// Plays the prompt without the attention sound; the repeat countdown is not armed here.
		_triggerResponse(false);
		
		_wiggleTimer = _WIGGLE_TIME;
	}
	
	// screen has animated in
	protected override void _onScreenOpen() {
		foreach (ButtonMusicSong button in _songButtons) button.enable();
	}
	
	// screen has animated out completely
	protected override void _onCloseComplete(params System.Object[] parameters) {
		if (SoltaRa.instance.getInt(CLOUD.INT_SELECTED_MUSIC) != 0) {
			ConstantsEvent.dispatchFlowEvent(FLOW.ENTER_MUSIC);
		}
		base._onCloseComplete(parameters);
	}
	
	
	// --------------------------------------------------
	// UPDATE
	// --------------------------------------------------
	public override void update(float dt)						{
		// Runs only once input has armed it; at zero it replays the prompt once and stays idle
		// until the next input.
		if (_timer > 0) {
			_timer -= dt;
			if (_timer <= 0) {
				_triggerResponse(true);
			}
		}
		
		if (!_isClosing && _wiggleTimer > 0) {
			_wiggleTimer -= dt;
			if (_wiggleTimer <= 0) {
				_wiggleRandomButton();
				_wiggleTimer = _WIGGLE_TIME;
			}
		}
		
		base.update(dt);
	}

	
	// --------------------------------------------------
	// TIMER: VO
	// --------------------------------------------------
	private void _resetRepeatTimer(params System.Object[] parameters) {
		_timer = _REPEAT_TIME;
	}
	
	
	// --------------------------------------------------
	// VO & GLOW
	// --------------------------------------------------
	private void _triggerResponse(bool attention = false) {
		if (attention) {
			ConstantsLocalization.playSound(SOUND.A_attention);
		}
		VOManager.instance.clearQueueAndPlay(SOUND.VO_376, VO_QUEUE_ID.DEFAULT);
	}
	
	// using your wonderful knowledge of current gaming trends, how many times will a
	// 6 month old child just randomly segmash keyboard buttons while playing an educational game?
	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer) {
		// Input before the screen is open does not arm the repeat prompt.
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}

		_resetRepeatTimer();
	}
	
	
	// --------------------------------------------------
	// EVENT: BUTTON
	// --------------------------------------------------
	private void _onEventClickSongButton(WMEvent wmEvent) {
		ButtonMusicSong target = wmEvent.data["button"] as ButtonMusicSong;
		
		SoltaRa.instance.setInt(CLOUD.INT_SELECTED_MUSIC, (int) target.type);

		// Closing is left to the title clip's callback, _dispatchCloseFlowEvent.
		_playSongTitleVO(target.type);
		
		// Track
		string type = "" + (int) target.type;
		var conv = ConstantsApp.requestAnalytics();
		string eventName = "MusicSelect";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		// Logs the enum value as text, e.g. "6" for MUSIC_07.
		eventParams.Add("Song Number", type);
		conv.LogEvent(eventName, eventParams);
		
		// disable everything else
		foreach (ButtonMusicSong button in _songButtons) {
			button.disable();
		}

		_isClosing = true;
	}
	
	private void _wiggleRandomButton() {
		int index = 0;
		// _lastWiggleIndex starts at -1, so the first call skips the loop and wiggles button 0;
		// later calls redraw until the index differs from the last one.
		while (index == _lastWiggleIndex) {
			index = SoltaRa.instance.random.getRandomInt(0, WMCheck.MUSIC_COUNT - 1);
		}
		
		_lastWiggleIndex = index;
		
		_songButtons[index].wiggle();
	}
	
	private void _playSongTitleVO(MUSIC_TYPE type) {
		SOUND sound;
		// Each song maps to its title clip; any other value falls back to the MUSIC_01 clip.
		switch (type) {
			case MUSIC_TYPE.MUSIC_01: { sound = SOUND.VO_397; } break;
			case MUSIC_TYPE.MUSIC_02: { sound = SOUND.VO_398; } break;
			case MUSIC_TYPE.MUSIC_03: { sound = SOUND.VO_389; } break;
			case MUSIC_TYPE.MUSIC_04: { sound = SOUND.VO_391; } break;
			case MUSIC_TYPE.MUSIC_05: { sound = SOUND.VO_392; } break;
			case MUSIC_TYPE.MUSIC_07: { sound = SOUND.VO_394; } break;
			case MUSIC_TYPE.MUSIC_08: { sound = SOUND.VO_390; } break;
			case MUSIC_TYPE.MUSIC_09: { sound = SOUND.VO_395; } break;
			case MUSIC_TYPE.MUSIC_10: { sound = SOUND.VO_396; } break;
			default: { sound = SOUND.VO_397; } break;
		}
		
		VOManager.instance.clearQueueAndPlay(sound, VO_QUEUE_ID.DEFAULT, 1, _dispatchCloseFlowEvent);
	}
	
	private void _dispatchCloseFlowEvent(params System.Object[] pParam) {
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU_MUSIC);
	}
}
