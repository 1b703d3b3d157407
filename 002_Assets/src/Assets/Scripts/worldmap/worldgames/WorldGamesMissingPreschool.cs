/*
 * Runs the preschool What's Missing game with two kitchens, a full one and one with items missing,
 * that slide on and off screen by tweens. After initialisation, _goToIntro generates the items and
 * enters a timed intro. Each _setIntroState call starts an action and arms _introTimer or
 * _voTimer, and update moves to the next state when that timer crosses zero; the FINISHED state
 * starts the first round. Three correct answers complete a round and award a sticker, while time
 * running out or the skip button slides the kitchens out and deals new items.
 */
using System.Collections.Generic;

public class WorldGamesMissingPreschool : WorldGamesMissing
{

	private MissingKitchen _fullKitchen;

	private MissingKitchen _missingKitchen;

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
		this._missingKitchen = null;
		this._fullKitchen = null;
	}

	protected override void _initWorld()
	{
		base._initWorld();
		// Round length in seconds. It is used when the HUD timer is shown after the intro and
		// again each time the bell rings.
		this._timeLimit = 90f;
		// Both kitchens start off screen, the full one above at y -550 and the missing one to the
		// right at x 850. The leave tweens return them to these same values.
		this._fullKitchen = _elementManager.addElement<MissingKitchen>(new MissingKitchen(_tween, "fullkitchen", -100f, -550f, 0.1f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f));
		this._missingKitchen = _elementManager.addElement<MissingKitchen>(new MissingKitchen(_tween, "missingkitchen", 850f, 150f, 0.1f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f));
		// Overrides the base value of 3 so every completed round awards a sticker. It is set
		// before _goToIntro, so no round runs with the old value.
		this._ROUNDS_FOR_STICKER = 1;
		this._goToIntro();
	}

	public override void update(float dt)
	{
		base.update(dt);
		// Intro timing: INIT takes 2 seconds, then HARDWARE_VO hands over to _voTimer for 3
		// seconds, then 0.6, 2.5, 0.7, 0.5, 4 and 1 seconds follow. About 14.3 seconds pass before
		// FINISHED starts the first round.
		if (this._introTimer > 0f)
		{
			this._introTimer -= dt;
			if (this._introTimer <= 0f)
			{
				switch (this._introState)
				{
				case WorldGamesMissing.INTRO_STATE.INIT:
					this._setIntroState(WorldGamesMissing.INTRO_STATE.HARDWARE_VO);
					break;
				// HARDWARE_VO arms only _voTimer, so expiry here does nothing. The step to
				// ENTER_MISSING comes from the _voTimer block below.
				case WorldGamesMissing.INTRO_STATE.HARDWARE_VO:
					break;
				default:
					switch (this._introState)
					{
					case WorldGamesMissing.INTRO_STATE.ENTER_MISSING:
						this._setIntroState(WorldGamesMissing.INTRO_STATE.SHOW_CIRCLES);
						break;
					case WorldGamesMissing.INTRO_STATE.SHOW_CIRCLES:
						this._setIntroState(WorldGamesMissing.INTRO_STATE.LEAVE_HARDWARE);
						break;
					case WorldGamesMissing.INTRO_STATE.LEAVE_HARDWARE:
						this._setIntroState(WorldGamesMissing.INTRO_STATE.TO_CUTTING_BOARD);
						break;
					case WorldGamesMissing.INTRO_STATE.TO_CUTTING_BOARD:
						this._setIntroState(WorldGamesMissing.INTRO_STATE.CUTTING_BOARD_VO);
						break;
					// The HUD timer is shown and reset to the full limit as the carrot leaves.
					// _goToNewRound then turns it off, and _playBellRing resets it and turns it on
					// when the round begins.
					case WorldGamesMissing.INTRO_STATE.CUTTING_BOARD_VO:
						this._setIntroState(WorldGamesMissing.INTRO_STATE.LEAVE_CUTTING_BOARD);
						ConstantsEvent.fireEvent(EVENT.SHOW_HUD_TIMER);
						this.resetTimer(this._timeLimit);
						break;
					case WorldGamesMissing.INTRO_STATE.LEAVE_CUTTING_BOARD:
						this._setIntroState(WorldGamesMissing.INTRO_STATE.FINISHED);
						break;
					case WorldGamesMissing.INTRO_STATE.FINISHED:
						break;
					}
					break;
				}
			}
		}
		if (this._voTimer > 0f)
		{
			this._voTimer -= dt;
			if (this._voTimer <= 0f)
			{
				this._setIntroState(WorldGamesMissing.INTRO_STATE.ENTER_MISSING);
			}
		}
	}

	/// <summary>
	/// Entering a state performs its action once and arms the timer that update uses to leave it.
	/// FINISHED arms none, so the chain stops there.
	/// </summary>
	protected override void _setIntroState(WorldGamesMissing.INTRO_STATE pState)
	{
		this._introState = pState;
		switch (this._introState)
		{
		case WorldGamesMissing.INTRO_STATE.INIT:
			this._enterFullKitchen();
			this._introTimer = 2f;
			break;
		case WorldGamesMissing.INTRO_STATE.HARDWARE_VO:
			ConstantsLocalization.playSound(SOUND.VO_188b, 1f, 1f, true, false);
			this._voTimer = 3f;
			break;
		case WorldGamesMissing.INTRO_STATE.ENTER_MISSING:
			this._enterMissingKitchen();
			this._introTimer = 0.6f;
			break;
		case WorldGamesMissing.INTRO_STATE.SHOW_CIRCLES:
			this._missingKitchen.circleMissingSpots();
			this._introTimer = 2.5f;
			break;
		case WorldGamesMissing.INTRO_STATE.LEAVE_HARDWARE:
			this.leaveKitchens();
			this._introTimer = 0.7f;
			break;
		case WorldGamesMissing.INTRO_STATE.TO_CUTTING_BOARD:
			this.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);
			this._introTimer = 0.5f;
			break;
		case WorldGamesMissing.INTRO_STATE.CUTTING_BOARD_VO:
			ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_VO_205, true);
			// The highlight goes off 2 seconds into this 4 second step, through the base update.
			this._cbHighlightTimer = 2f;
			this._introTimer = 4f;
			break;
		case WorldGamesMissing.INTRO_STATE.LEAVE_CUTTING_BOARD:
			ConstantsEvent.characterLeave(CHARACTER.CARROT);
			this.setStateHardware(STATE_HARDWARE.NONE);
			this._introTimer = 1f;
			break;
		case WorldGamesMissing.INTRO_STATE.FINISHED:
			this._goToNewRound();
			break;
		}
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
	}

	protected override void _goToIntro()
	{
		this._fullKitchen.performGenerateAllItems();
		// The missing kitchen is built from the full kitchen's hiding spots, so the full kitchen
		// must generate first.
		this._missingKitchen.performGenerateMissingItems(this._fullKitchen.hidingSpots);
		this._setIntroState(WorldGamesMissing.INTRO_STATE.INIT);
	}

	protected override void _goToNewRound()
	{
		base._goToNewRound();
		this.setTimerOff();
		// Caches and spot weights are reset before regenerating, so each round draws a new layout
		// for both kitchens.
		this._fullKitchen.performCacheStateReset();
		this._missingKitchen.performCacheStateReset();
		this._fullKitchen.resetHidingSpotWeights();
		this._fullKitchen.performGenerateAllItems();
		this._missingKitchen.performGenerateMissingItems(this._fullKitchen.hidingSpots);
		// The timer stays off until the ready-set-go clip ends and _playBellRing restarts it.
		this._playReadySetGo();
	}

	protected override void _resetToNewRound(params object[] pParams)
	{
		base._resetToNewRound(new object[0]);
		this.leaveKitchens();
		// The one second wait covers the exit tweens before new items are generated. Those tweens
		// take 0.5 seconds, counting the 0.2 second delay on the full kitchen.
		this._tween.timer(1f, 0f).onComplete(this._goToNewRound);
	}

	public override void handleCorrectAnswer()
	{
		base.handleCorrectAnswer();
		// Three correct answers end a round. Any earlier correct answer completes the running
		// script and queues the preschool script again.
		if (this._correctTracker == 3)
		{
			this._correctTracker = 0;
			this._completeRound();
		}
		else
		{
			this._script.setScriptComplete();
			this.queueScript(SCRIPT.SCRIPT_GAMES_MISSING_PRESCHOOL);
		}
	}

	public override void handleIncorrectAnswer()
	{
		// Wrong answers have no limit here; they only restart the script. The count stays readable
		// through getIncorrectNumber.
		base.handleIncorrectAnswer();
		this._script.setScriptComplete();
		this.queueScript(SCRIPT.SCRIPT_GAMES_MISSING_PRESCHOOL);
	}

	protected override void _completeRound()
	{
		// The clock is stopped before the base counts the round, so it cannot run out while the
		// sticker or the next round is set up.
		this.setTimerOff();
		base._completeRound();
	}

	public void enterKitchens()
	{
		// Slides the full kitchen down to y 150 and, after 0.2 seconds, the missing kitchen in to
		// x 290. The intro does these as separate steps instead.
		this._tween.tween(this._fullKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"y",
				150f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
		this._tween.tween(this._missingKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				290f
			}
		}, false, EASE.EASE_QUAD_OUT, 0.2f, string.Empty);
	}

	protected void _enterFullKitchen()
	{
		this._tween.tween(this._fullKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"y",
				150f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}

	private void _enterMissingKitchen()
	{
		this._tween.tween(this._missingKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				290f
			}
		}, false, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}

	public void leaveKitchens()
	{
		this._tween.tween(this._missingKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				850f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
		this._tween.tween(this._fullKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"y",
				-550f
			}
		}, false, EASE.EASE_QUAD_OUT, 0.2f, string.Empty);
	}

	private void _leaveFullKitchen()
	{
		this._tween.tween(this._fullKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"y",
				-550f
			}
		}, false, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}

	private void _leaveMissingKitchen()
	{
		this._tween.tween(this._missingKitchen, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				850f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}

	public MissingKitchen getFullKitchen()
	{
		return this._fullKitchen;
	}

	public MissingKitchen getMissingKitchen()
	{
		return this._missingKitchen;
	}

	public void highlighCuttingBoard()
	{
		this._fullKitchen.performCuttingBoardHighlight();
	}

	protected override void _playBellRing(params object[] parameters)
	{
		this.resetTimer(this._timeLimit);
		this.setTimerOn();
		base._playBellRing(new object[0]);
	}

	protected override void _startRound()
	{
		base._startRound();
		if (this._script != null)
		{
			this._script.setScriptComplete();
		}
		this.queueScript(SCRIPT.SCRIPT_GAMES_MISSING_PRESCHOOL);
	}

	protected override void _onEventHudTimerComplete(WMEvent wmEvent)
	{
		this._timeUp();
	}

	/// <summary>
	/// The buzzer clears anything queued on the default channel, then two voice clips follow. Only
	/// the last clip's callback deals the new round.
	/// </summary>
	private void _timeUp()
	{
		this._script.setScriptComplete();
		VOManager.instance.clearQueueAndPlay(SOUND.A_time_up_buzzer, VO_QUEUE_ID.DEFAULT, 1f, null);
		VOManager.instance.queueClip(SOUND.VO_176, VO_QUEUE_ID.DEFAULT, 1f, null);
		VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.DEFAULT, 1f, this._resetToNewRound);
	}

	protected override void _onHandleSkipButton(WMEvent pEvent)
	{
		(this._script as ScriptGamesMissingPreschool).setScriptComplete();
		base._onHandleSkipButton(pEvent);
	}
}
