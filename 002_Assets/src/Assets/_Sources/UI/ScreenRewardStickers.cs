/*
 * Runs a sticker reward screen where the player drags a sticker type from the tray onto the board.
 * A valid drop saves the sticker, locks input and starts a one-second timer. When that timer runs
 * out in update, the saved sticker count decides between a trophy sequence and two queued voice
 * clips. Both paths end by setting a close timer that calls closeStickerScreen. A single _timer
 * and _stateTimer pair drives all these steps, so each _setStateTimer call replaces any pending
 * one.
 */
using System.Collections.Generic;

using UnityEngine;

using Analytics;

public class ScreenRewardStickers : ScreenBase
{
	//-----------------------------------------------------
	// CONSTANTS

	private const int _STICKERS_FOR_TROPHY = 5;
	/// <summary>
	/// Full scale of the trophy pop-in; also used to lift the trophy by half its scaled height.
	/// </summary>
	private const float _TROPHY_SCALE = 0.85f;

	//-----------------------------------------------------
	// VARIABLES

	private _STATE_TIMER				_stateTimer;
	
	//-----------------------------------------------------
	// DISPLAY OBJECTS

	private StickerBoard				_stickerBoard;
	private StickerTray					_stickerTray;
	private Element 					_tray;
	private SpriteElement 				_background;
	private Sticker 					_selectedSticker;
	private WMPoint 					_workPoint;
	private Trophy 						_trophy;
	private TrophyRewardBackground _trophyRewardBackground;
	private List<Sticker> 				_stickers;
	/// <summary>
	/// Set after a successful placement and never cleared in this class, so after one placement
	/// every later click is ignored.
	/// </summary>
	private bool 						_flagLocked;
	/// <summary>
	/// Countdown in seconds; zero or below means idle.
	/// </summary>
	private float 						_timer;
	private StickerType 				_dragStickerType;

	//-----------------------------------------------------
	// CONSTRUCTOR

	public ScreenRewardStickers(SCREEN id, Transform parent) : base(id, parent)
	{
		_flagLocked = false;
		_stateTimer = _STATE_TIMER.NONE;
	}

	/// <summary>
	/// The sticker list is cleared before the base dispose runs, then the held references are
	/// dropped.
	/// </summary>
	public override void dispose ()
	{
		_stickers.Clear();
		base.dispose ();

		_stickerBoard = null;
		_tray = null;
		_selectedSticker = null;
		_workPoint = null;
		_background = null;
		_trophy = null;
		_stickers = null;
		_trophyRewardBackground = null;
	}

	protected override void _buildScreen ()
	{
		_timer = 0;
		_workPoint = new WMPoint (0f, 0f, 0);
		
		_tray = _elementManager.addElement(
			new Element(
				ASSET.NONE,
				"Element",
				0, 0, 0,
				0, 0,
				0, 1, 0, 0, 0
			)
		);

		_background =  _elementManager.addElement(
			new SpriteElement(
				ASSET.NONE,
				SPRITE.white_square,
				"Element",
				0, 0, 2,
				0f, 0f, 0f, 1, 498f, 280f,
				0
			)
		) as SpriteElement;

		// Alpha zero keeps the 498 by 280 square sized but invisible.
		_background.setColor(0, 0, 0, 0);

		_stickerTray = _tray.addElement(new StickerTray(_tween, -295, 20));

		_stickerBoard = _tray.addElement(new StickerBoard(0, 20));
		_stickers = new List<Sticker>();

		// Null stickerData means nothing was saved; each saved entry is rebuilt as a Sticker child
		// of the tray.
		if(SaveData.savedGame.stickerData != null)
		{
			foreach(StickerData stickerData in SaveData.savedGame.stickerData)
			{
				_stickers.Add(_tray.addElement(new Sticker(_tween, stickerData)));
			}
		}

        _trophyRewardBackground = _elementManager.addElement(new TrophyRewardBackground(_tween, 0f, 0f, -2f));

		_elementManager.update(0);
	}

	protected override void _onOpenComplete(params object[] parameters)
	{
		VOManager.instance.clearQueueAndPlay( SOUND.VO_232 , VO_QUEUE_ID.DEFAULT, 1,null);
		base._onOpenComplete(parameters);
	}

	protected override void _onCloseComplete(params object[] parameters)
	{
		base._onCloseComplete(parameters);
	}

	public override void update(float dt)
	{
		base.update(dt);

		// The decrement runs only while positive, so _onTimerEnd fires once on the frame the
		// countdown reaches zero. It fires again only after _setStateTimer sets a new positive
		// time.
		if(_timer > 0)
		{
			_timer -= dt;

			if(_timer <= 0)
			{
				_onTimerEnd();
			}
		}
	}

	private void _onTimerEnd()
	{
		switch (_stateTimer)
		{
		case _STATE_TIMER.TROPHY:
			
			_checkForTrophyReward();
			
			break;

		case _STATE_TIMER.CLOSE:

			ConstantsEvent.closeStickerScreen();
			
			break;
		}
	}
	
	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		if(_state != SCREEN_STATE.OPEN)
			return;
		
		switch(inputType)
		{
		case INPUT_TYPE.CLICK:
			
			if(!_flagLocked)
			{
				// The pointer is converted to viewport coordinates once and shared by all three
				// phases.
				_workPoint.toPoint( pointer.viewportAtXYZ( pointer.currentPos.x, pointer.currentPos.y, pointer.currentPos.z ) );
				
				switch(inputPhase)
				{
				case INPUT_PHASE.DOWN:
					
					// A press first snaps any held sticker to the pointer. If the press hits a
					// tray icon, the held sticker takes the new type, or a new one is created at
					// the next z.
					if(_selectedSticker != null)
					{
						_selectedSticker.x = _workPoint.x;
						_selectedSticker.y = _workPoint.y;
					}
					
					_dragStickerType = _stickerTray.getStickerTypeOfIconThatContainsInput(pointer);
					
					if(_dragStickerType != StickerType.None)
					{
						if(_selectedSticker != null)
						{
							if(_dragStickerType != _selectedSticker.type)
							{
								_selectedSticker.updateType(_dragStickerType);
							}
						}
						else
						{
							_selectedSticker = _tray.addElement(new Sticker(_tween, _workPoint.x, _workPoint.y, _getStickerZ()));
							_selectedSticker.updateType(_dragStickerType);
						}
					}
					
					break;
					
				case INPUT_PHASE.MOVE:
					
					if(pointer.down && _selectedSticker != null)
					{
						_selectedSticker.x = _workPoint.x;
						_selectedSticker.y = _workPoint.y;
					}
					
					break;
					
				case INPUT_PHASE.UP:
					
					if(_selectedSticker != null)
					{
						// A drop counts only inside the board and outside the tray. Otherwise the
						// sticker is dropped and reset to None but stays selected, so the next
						// press reuses it.
						if(_stickerBoard.contains(_workPoint.x, _workPoint.y) && !_stickerTray.contains(_workPoint.x, _workPoint.y))
						{
							_selectedSticker.placeAt(_workPoint.x, _workPoint.y);
							// The z is computed before the sticker joins _stickers, so it matches
							// the z the sticker was created with.
							SaveData.savedGame.addSticker(_selectedSticker.type, _workPoint.x, _workPoint.y, _getStickerZ());
							
							_stickers.Add(_selectedSticker);
							
							_selectedSticker = null;
							
							_lockScreen();
							_startTrophyTimer();
						}
						else
						{
							_selectedSticker.drop();
							_selectedSticker.updateType(StickerType.None);
						}
					}
					_dragStickerType = StickerType.None;
					
					break;
				}
			}
			
			break;
		}
	}
	float _getStickerZ () {
		// Each placed sticker pushes the next one 0.05 further negative: with 0 stickers z is
		// -0.1, with 3 it is -0.25.
		return -.1f - .05f * _stickers.Count;

	}
	private void _checkForTrophyReward(params object[] parameters)
	{
		// The count already includes the sticker just saved, and the save runs after either
		// branch.
		if(SaveData.savedGame.stickerData.Count >= _STICKERS_FOR_TROPHY)
		{
			_rewardTrophy();
		}
		else
		{
			_playNoRewardCloseVO();
		}
		SaveData.Save();
	}

	private void _startTrophyTimer()
	{
		_setStateTimer(_STATE_TIMER.TROPHY, 1f);
	}
	private void _startCloseTimer()
	{
		_setStateTimer(_STATE_TIMER.CLOSE, 3f);
	}

	private void _closeAfterVO(params object[] pParam)
	{
		// Callback of the second no-reward clip; a short delay then closes the screen.
		_setStateTimer(_STATE_TIMER.CLOSE, 0.1f);
	}

	private void _setStateTimer(_STATE_TIMER state, float timer)
	{
		_stateTimer = state;
		_timer = timer;
	}
	private void _lockScreen()
	{
		_flagLocked = true;
	}
	private void _rewardTrophy()
	{

		string location = "NONE";
		// Picks the analytics location label from cloud ints. A games transition whose game
		// matches no case keeps "NONE", as does any other transition state.
		Main.WORLD_TRANSITION_STATE transitionState = (Main.WORLD_TRANSITION_STATE) SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE);
		switch(transitionState) {
		case Main.WORLD_TRANSITION_STATE.NONE:
		case Main.WORLD_TRANSITION_STATE.TO_GAMES:
			ScreenMenuGames.GAME_TYPE selectedGame = (ScreenMenuGames.GAME_TYPE) SoltaRa.instance.getInt(CLOUD.INT_SELECTED_GAME);
			switch(selectedGame) {
				case ScreenMenuGames.GAME_TYPE.GUESS:
					location = "GAMES - GUESS";
					break;
				case ScreenMenuGames.GAME_TYPE.MISSING:
					location = "GAMES - MISSING";
					break;
				case ScreenMenuGames.GAME_TYPE.PLANT:
					location = "GAMES - PLANT";
					break;
			}
			break;
		case Main.WORLD_TRANSITION_STATE.TO_RECIPES:
			location = "RECIPE";
			break;
		}
		// Analytics
		ConstantsApp.requestAnalytics().LogEvent("Sticker Reward", new Dictionary<string, string>{
			{"Location", location}
		});

		_trophy = new Trophy(0f, 0f, -2.1f, _TROPHY_SCALE);
		// Lifts the trophy by half its scaled height above the origin.
		_trophy.y = (_trophy.trophyHeight * _TROPHY_SCALE) / 2;

		_tray.addElement(_trophy);
		_trophy.layer = LayerMask.NameToLayer("UI");

		SaveData.savedGame.addTrophy(_trophy.topType, _trophy.bottomType, _trophy.trophyColor);
		ConstantsEvent.checkTrophies();

		// Sound
		ConstantsLocalization.playSound(SOUND.A_trophy_fanfare);
		VOManager.instance.clearQueueAndPlay( SOUND.VO_235 , VO_QUEUE_ID.DEFAULT,1);

		// Starts at zero scale so the trophy stays hidden until the pop-in.
		_trophy.scaleX = _trophy.scaleY = 0;
		_trophy.render();


		WMTweenDef tween = null;

		// Each sticker shrinks into the origin over 0.2 seconds, delayed 0.05 seconds per index.
		// The last tween returned starts latest and so finishes last, which makes it the right one
		// to chain from. With no stickers the sequence continues at once.
		for (var i = 0; i < _stickers.Count; i++)
		{
			tween = _tween.tween(_stickers[i], 0.2f, new Dictionary<string, float> { { "x", 0 }, { "y", 0 }, { "scale", 0 } }, true, EASE.EASE_QUAD, 0.05f * i);
		}

		if(tween != null)
			tween.onComplete(_continueTrophySequence001);
		else
			_continueTrophySequence001();
	}

	private void _continueTrophySequence001(params object[] pParams)
	{
        _trophyRewardBackground.start();
        // Pops in to trophy scale; the next step then waits one second, and the step after pops
        // out and starts the three-second close timer.
        WMTweenUtils.easePopIn(_trophy, _tween, 0.3f, _TROPHY_SCALE, 0.8f, 0).onComplete(_continueTrophySequence002);
	}

	private void _continueTrophySequence002(params object[] pParams)
	{
		_tween.timer(1, 0).onComplete(_continueTrophySequence003);
	}

	private void _continueTrophySequence003(params object[] pParams)
	{
        _trophyRewardBackground.stop();
        WMTweenUtils.easePopOut(_trophy, _tween, 1, 0);

		_startCloseTimer();
	}

	private void _playNoRewardCloseVO()
	{
		// Both clips are queued, but only the second carries the callback that closes the screen.
		VOManager.instance.queueClip( SOUND.VO_233, VO_QUEUE_ID.DEFAULT,1);
		VOManager.instance.queueClip( SOUND.VO_234, VO_QUEUE_ID.DEFAULT,1,_closeAfterVO);
	}

	//-----------------------------------------------------
	// ENUMERATORS

	private enum _STATE_TIMER
	{
		/// <summary>
		/// NONE matches no case in _onTimerEnd, so an expiring timer in this state does nothing.
		/// </summary>
		NONE,
		TROPHY,
		CLOSE
	}
}
