/*
 * Shared base for the "What's Missing" games. It counts correct and incorrect answers within a
 * round and completed rounds across rounds, and leaves the timed intro sequence to subclasses
 * through the empty _setIntroState hook. A round ends through _completeRound, which either awards
 * a sticker or calls _resetToNewRound; after a sticker, the resume event calls _resetToNewRound
 * instead. A new round is announced by _playReadySetGo, whose clip callback rings the bell and
 * then calls _startRound, so the skip button appears only after the clip ends.
 */
using System.Collections.Generic;

public class WorldGamesMissing : WorldGames
{
	protected enum INTRO_STATE
	{
		INIT,
		HARDWARE_VO,
		ENTER_MISSING,
		SHOW_CIRCLES,
		LEAVE_HARDWARE,
		TO_CUTTING_BOARD,
		CUTTING_BOARD_VO,
		LEAVE_CUTTING_BOARD,
		FINISHED
	}

	protected CarrotCharacterGameplay _carrotCharacter;

	protected WorldGamesMissing.INTRO_STATE _introState;

	protected int _incorrectTracker;

	protected int _correctTracker;

	protected int _roundTracker;

	/// <summary>
	/// Completed rounds between sticker rewards. Subclasses may overwrite it after base
	/// initialisation; the preschool game sets it to 1.
	/// </summary>
	protected int _ROUNDS_FOR_STICKER = 3;

	protected float _introTimer;

	protected float _voTimer;

	/// <summary>
	/// Seconds until the cutting board highlight. Update fires the highlight once when this crosses
	/// zero, and the timer stays idle at zero or below.
	/// </summary>
	protected float _cbHighlightTimer;

	public enum STATE_WORLD_GAME_MISSING
	{
		NONE,
		INTRO
	}

	protected override SCRIPT _defaultScript
	{
		get
		{
			return SCRIPT.SCRIPT_GAMES_MISSING_EMPTY;
		}
	}

	public override void dispose()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
		base.dispose();
		this._carrotCharacter = null;
	}

	protected override void _initWorld()
	{
		// All counters and intro timers start at zero, and INIT is the intro state until a
		// subclass drives it.
		this._correctTracker = 0;
		this._incorrectTracker = 0;
		this._roundTracker = 0;
		this._introState = WorldGamesMissing.INTRO_STATE.INIT;
		this._introTimer = 0f;
		this._voTimer = 0f;
		this._cbHighlightTimer = 0f;
		base._initWorld();
		// The carrot character is created here and kept in _carrotCharacter until dispose clears
		// it.
		this._carrotCharacter = _elementManager.addElement<CarrotCharacterGameplay>(new CarrotCharacterGameplay(_tween, "CarrotCharacterGameplay", ConstantsApp.STAGE_CENTER_X + 200f, 260f, -5f, 0f, 0f, 0f, 0.75f, 0f, 0f, 0f));
		this._carrotCharacter.setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_idle, 1f, true, true);
		ConstantsApp.requestAnalytics().LogEvent("Game Difficulty", new Dictionary<string, string>
		{
			{
				"Game",
				"MISSING"
			},
			{
				"Difficulty",
				this._selectedGameDifficulty.ToString()
			}
		});
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SoltaRa.instance.dispatcher.addEventListener(EVENT.SKIP, new WMEventDispatcher.EventDelegate(this._onHandleSkipButton));
	}

	protected override void _removeEventListeners()
	{
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.SKIP, new WMEventDispatcher.EventDelegate(this._onHandleSkipButton));
		base._removeEventListeners();
	}

	public override void update(float dt)
	{
		base.update(dt);
		// The countdown runs in the base update, so both variants get the highlight without
		// handling it. For example, a value of 2 fires on the first frame about 2 seconds later
		// that takes it to zero or below.
		if (this._cbHighlightTimer > 0f)
		{
			this._cbHighlightTimer -= dt;
			if (this._cbHighlightTimer <= 0f)
			{
				this._cuttingBoard.performHighlight();
			}
		}
	}

	protected virtual void _setIntroState(WorldGamesMissing.INTRO_STATE pState)
	{
	}

	protected virtual void _goToIntro()
	{
		this._setIntroState(WorldGamesMissing.INTRO_STATE.INIT);
	}

	protected virtual void _goToNewRound()
	{
		this._correctTracker = 0;
		this._incorrectTracker = 0;
		ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);
	}

	protected virtual void _resetToNewRound(params object[] pParams)
	{
		ConstantsEvent.fireEvent(EVENT.DISABLE_SKIP);
	}

	public virtual void handleCorrectAnswer()
	{
		this._correctTracker++;
	}

	public virtual void handleIncorrectAnswer()
	{
		this._incorrectTracker++;
	}

	protected virtual void _completeRound()
	{
		this._roundTracker++;
		ConstantsApp.requestAnalytics().LogEvent("RoundComplete", new Dictionary<string, string>
		{
			{
				"Game Name",
				"What's Missing"
			}
		});
		// With the default of 3, rounds one and two go straight to _resetToNewRound, while round
		// three zeroes the count and awards a sticker. The next round then starts from
		// _onEventResumeFromStickers.
		if (this._roundTracker == this._ROUNDS_FOR_STICKER)
		{
			this._roundTracker = 0;
			ConstantsEvent.rewardSticker();
		}
		else
		{
			this._resetToNewRound(new object[0]);
		}
	}

	protected override void _onEventResumeFromStickers(WMEvent wmEvent)
	{
		this._resetToNewRound(new object[0]);
	}

	public int getIncorrectNumber()
	{
		return this._incorrectTracker;
	}

	protected void _playReadySetGo()
	{
		// The bell and the round start wait for this clip to finish, since _playBellRing is its
		// completion callback.
		VOManager.instance.queueClip(SOUND.VO_178, VO_QUEUE_ID.DEFAULT, 1f, this._playBellRing);
	}

	protected virtual void _playBellRing(params object[] parameters)
	{
		ConstantsLocalization.playSound(SOUND.A_bell_rings, 1f, 1f, true, false);
		this._startRound();
	}

	protected virtual void _startRound()
	{
		ConstantsEvent.fireEvent(EVENT.SHOW_SKIP);
		// Mistakes are counted per round, so this clears any left over from before the bell.
		this._incorrectTracker = 0;
	}

	protected virtual void _onHandleSkipButton(WMEvent pEvent)
	{
		this._resetToNewRound(new object[0]);
	}
}
