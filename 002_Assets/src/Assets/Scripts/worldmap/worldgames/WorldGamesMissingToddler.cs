/*
 * Runs the toddler What's Missing game with two cutting boards, a full one and one with foods
 * missing, using the same timer-driven intro states and tween entrances as the preschool game.
 * _goToIntro generates the foods and enters INIT, and update moves through the states as
 * _introTimer or _voTimer cross zero until FINISHED calls _goToNewRound. Rounds here run without a
 * clock: one correct answer or three incorrect answers complete a round, and the inherited count
 * of 3 rounds per sticker applies. The skip button slides both boards out and deals new foods
 * after one second.
 */
using System.Collections.Generic;

public class WorldGamesMissingToddler : WorldGamesMissing
{
	protected MissingCuttingboard _fullCuttingboard;

	protected MissingCuttingboard _missingCuttingboard;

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
		this._fullCuttingboard = null;
		this._missingCuttingboard = null;
	}

	protected override void _initWorld()
	{
		base._initWorld();
		// Both boards start off screen, the full one above at y -550 and the missing one to the
		// right at x 850. These are the values leaveCuttingboards tweens them back to.
		this._fullCuttingboard = _elementManager.addElement<MissingCuttingboard>(new MissingCuttingboard(_tween, "fullCuttingboard", -200f, -550f, 0.1f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f));
		this._missingCuttingboard = _elementManager.addElement<MissingCuttingboard>(new MissingCuttingboard(_tween, "missingCuttingboard", 850f, 100f, 0.1f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f));
		// Unlike the preschool game, _ROUNDS_FOR_STICKER keeps the base value of 3, so a sticker
		// follows every third completed round.
		this._goToIntro();
	}

	public override void update(float dt)
	{
		base.update(dt);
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
				// Expiry in HARDWARE_VO does nothing. That state arms only _voTimer, whose block
				// below moves to ENTER_MISSING after 3 seconds.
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
					// Unlike the preschool game, this step neither shows nor resets a HUD timer.
					case WorldGamesMissing.INTRO_STATE.CUTTING_BOARD_VO:
						this._setIntroState(WorldGamesMissing.INTRO_STATE.LEAVE_CUTTING_BOARD);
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
		// _voTimer is kept apart from _introTimer so the 3 second voice wait can run while
		// _introTimer sits at zero or below.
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
	/// Each state runs its action once and arms the timer that leads to the next. For example,
	/// CUTTING_BOARD_VO arms a 2 second highlight inside a 4 second step; FINISHED arms nothing.
	/// </summary>
	protected override void _setIntroState(WorldGamesMissing.INTRO_STATE pState)
	{
		this._introState = pState;
		switch (this._introState)
		{
		case WorldGamesMissing.INTRO_STATE.INIT:
			this._enterFullCuttingboard();
			this._introTimer = 2f;
			break;
		case WorldGamesMissing.INTRO_STATE.HARDWARE_VO:
			ConstantsLocalization.playSound(SOUND.VO_188d, 1f, 1f, true, false);
			this._voTimer = 3f;
			break;
		case WorldGamesMissing.INTRO_STATE.ENTER_MISSING:
			this._enterMissingCuttingboard();
			this._introTimer = 0.6f;
			break;
		case WorldGamesMissing.INTRO_STATE.SHOW_CIRCLES:
			this._missingCuttingboard.circleMissingSpot();
			this._introTimer = 2.5f;
			break;
		case WorldGamesMissing.INTRO_STATE.LEAVE_HARDWARE:
			this.leaveCuttingboards();
			this._introTimer = 0.7f;
			break;
		case WorldGamesMissing.INTRO_STATE.TO_CUTTING_BOARD:
			this.setStateHardware(STATE_HARDWARE.CUTTINGBOARD);
			this._introTimer = 0.5f;
			break;
		case WorldGamesMissing.INTRO_STATE.CUTTING_BOARD_VO:
			ConstantsEvent.requestAnimation(CHARACTER.CARROT, SPINE_ANIM.CarrotGameplayCharacter_VO_205, true);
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
		this._fullCuttingboard.performGenerateAllFoods();
		// The missing board is built from the full board's stateFoods, so the full board must
		// generate first.
		this._missingCuttingboard.performGenerateMissingFoods(this._fullCuttingboard.stateFoods);
		this._setIntroState(WorldGamesMissing.INTRO_STATE.INIT);
	}

	protected override void _goToNewRound()
	{
		base._goToNewRound();
		// Caches are reset before regeneration. Unlike the preschool kitchens, there are no hiding
		// spot weights or clock to reset.
		this._fullCuttingboard.performCacheStateReset();
		this._missingCuttingboard.performCacheStateReset();
		this._fullCuttingboard.performGenerateAllFoods();
		this._missingCuttingboard.performGenerateMissingFoods(this._fullCuttingboard.stateFoods);
		this._playReadySetGo();
	}

	protected override void _resetToNewRound(params object[] pParams)
	{
		base._resetToNewRound(new object[0]);
		this.leaveCuttingboards();
		// The one second wait outlasts the 0.5 second exit, made of 0.3 second tweens with a 0.2
		// second delay on the full board, before new foods are made.
		this._tween.timer(1f, 0f).onComplete(this._goToNewRound);
	}

	public override void handleCorrectAnswer()
	{
		base.handleCorrectAnswer();
		// A single correct answer completes the round: the counter goes from 0 to 1 and is zeroed
		// again.
		if (this._correctTracker == 1)
		{
			this._correctTracker = 0;
			this._completeRound();
		}
		else
		{
			this._script.setScriptComplete();
			this.queueScript(SCRIPT.SCRIPT_GAMES_MISSING_TODDLER);
		}
	}

	public override void handleIncorrectAnswer()
	{
		base.handleIncorrectAnswer();
		// Three wrong answers also complete the round and count toward the sticker like a correct
		// one. One or two misses only restart the toddler script, and the count is cleared again
		// in _startRound and _goToNewRound.
		if (this._incorrectTracker == 3)
		{
			this._incorrectTracker = 0;
			this._completeRound();
		}
		else
		{
			this._script.setScriptComplete();
			this.queueScript(SCRIPT.SCRIPT_GAMES_MISSING_TODDLER);
		}
	}

	/// <summary>
	/// Slides the full board down to y 100 and, after 0.2 seconds, the missing board in to x 200.
	/// The intro does these as separate steps.
	/// </summary>
	public void enterCuttingboards()
	{
		this._tween.tween(this._fullCuttingboard, 0.3f, new Dictionary<string, float>
		{
			{
				"y",
				100f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
		this._tween.tween(this._missingCuttingboard, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				200f
			}
		}, false, EASE.EASE_QUAD_OUT, 0.2f, string.Empty);
	}

	protected void _enterFullCuttingboard()
	{
		this._tween.tween(this._fullCuttingboard, 0.3f, new Dictionary<string, float>
		{
			{
				"y",
				100f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}

	private void _enterMissingCuttingboard()
	{
		this._tween.tween(this._missingCuttingboard, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				200f
			}
		}, false, EASE.EASE_QUAD_OUT, 0f, string.Empty);
	}

	public void leaveCuttingboards()
	{
		this._tween.tween(this._missingCuttingboard, 0.3f, new Dictionary<string, float>
		{
			{
				"x",
				850f
			}
		}, true, EASE.EASE_QUAD_OUT, 0f, string.Empty);
		this._tween.tween(this._fullCuttingboard, 0.3f, new Dictionary<string, float>
		{
			{
				"y",
				-550f
			}
		}, false, EASE.EASE_QUAD_OUT, 0.2f, string.Empty);
	}

	public MissingCuttingboard getMissingCuttingboard()
	{
		return this._missingCuttingboard;
	}

	protected override void _startRound()
	{
		base._startRound();
		// Any running script is completed first. With none, the toddler script is simply queued.
		if (this._script != null)
		{
			this._script.setScriptComplete();
		}
		this.queueScript(SCRIPT.SCRIPT_GAMES_MISSING_TODDLER);
	}

	protected override void _onHandleSkipButton(WMEvent pEvent)
	{
		(this._script as ScriptGamesMissingToddler).setScriptComplete();
		base._onHandleSkipButton(pEvent);
	}
}
