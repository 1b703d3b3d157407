/*
 * Runs a food-guessing game: each round asks about three randomly drawn foods, each through one
 * clue picked at random from a per-food table built for the chosen difficulty. A round starts at
 * _goToNewRound, whose intro clips chain by callback into _startRound, and each question then
 * passes through _startQuestion, _primeClues, giveClue and _setActiveClue, which builds the clue
 * element. Answers return through handleCorrectAnswer or handleIncorrectAnswer, where repeated
 * misses escalate from a repeat to a hint to a revealed answer, and completeQuestion moves on to
 * the next question, a new round or a sticker. All steps share _foods, _currentQuestion,
 * _clueActive and _incorrectTracker.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldGamesGuess : WorldGames
{
	public enum STATE_WORLD_GAME_GUESS
	{
		NONE,
		QUESTION,
		REWARD
	}
	
	/// <summary>
	/// NONE stands for no clue: _setActiveClue then builds no clue element and
	/// _tellQuestionToHandleCorrectAnswer builds no answer, so a correct answer arriving while no
	/// clue is active shows nothing.
	/// </summary>
	public enum FOOD_CLUE
	{
		NONE,
		APPLE_ALPHABET,
		APPLE_GROW,
		APPLE_SEED,
		BROCCOLI_ALPHABET,
		BROCCOLI_COLOR,
		BROCCOLI_STEM,
		CARROT_COLOR,
		CARROT_ROOT,
		CHEESE_MILK,
		CORN_POPCORN,
		CORN_STALK,
		EGG_ALPHABET,
		EGG_CHICKEN,
		HAMBURGER_ALPHABET,
		HAMBURGER_ROUND,
		PIE_ALPHABET,
		PIE_SHAPE,
		PIZZA_ALPHABET,
		PIZZA_SHAPE,
		TOMATO_ALPHABET,
		TOMATO_GROW,
		TOMATO_SEED
	}
	
	/// <summary>
	/// Number of PRESCHOOLER rounds, counted in _successfulRoundTracker, that earn a sticker; at 1,
	/// each round finished without a revealed answer rewards one.
	/// </summary>
	private const int _ROUNDS_FOR_STICKER = 1;
	/// <summary>
	/// How many foods _startRound draws into _foods; the skip path can append more later in the
	/// round.
	/// </summary>
	private const int _FOODS_PER_ROUND = 3;
	private const float _CLUE_TEXT_Y = -125.0f;
	/// <summary>
	/// Seconds on the PRESCHOOLER round countdown, copied into the inherited _timeLimit in
	/// _initWorld.
	/// </summary>
	private const float _REPEAT_CLUE_TIME_LIMIT = 90.0f;
	/// <summary>
	/// Seconds the hint food stays on screen before update hides it.
	/// </summary>
	private const float _HINT_TIME = 2.0f;
	
	private STATE_WORLD_GAME_GUESS _stateWorldGameGuess;
	
	// CLUES
	private Dictionary<TOY_ITEM, FOOD_CLUE[]> _foodClues;
	/// <summary>
	/// Clue drawn at random for the current question by _primeClues and shown by giveClue; it
	/// survives repeats of the same question.
	/// </summary>
	private FOOD_CLUE _primedClue;
	/// <summary>
	/// Clue currently on screen; _tellQuestionToHandleCorrectAnswer picks the answer element from
	/// it and the question property reads it.
	/// </summary>
	private FOOD_CLUE _clueActive;
	
	// FOODS
	private List<TOY_ITEM> _foods;
	
	/// <summary>
	/// Index into _foods of the question being asked; the round ends when the question at
	/// _foods.Count - 1 completes.
	/// </summary>
	private int _currentQuestion;
	/// <summary>
	/// Wrong answers on the current question: 1 repeats the question, 2 shows a hint, 3 reveals the
	/// answer and changes how completeQuestion proceeds.
	/// </summary>
	private int _incorrectTracker;
	private int _correctTracker;
	/// <summary>
	/// Rounds played since the last sticker; reset to 0 whenever a sticker is awarded.
	/// </summary>
	private int _roundTracker;
	/// <summary>
	/// PRESCHOOLER rounds finished without a reveal, compared against _ROUNDS_FOR_STICKER.
	/// </summary>
	private int _successfulRoundTracker;
	//input timer
	private float _lastInputTimer;
	
	/// <summary>
	/// Seconds left on the visible hint; positive only while a hint is showing.
	/// </summary>
	private float _hintTimer;
	
	private CarrotCharacterGameplay _carrotCharacter;
	private ThoughtBubbleGuess _thoughtBubble;
	private Clue _clue;
	private Answer _answer;
	private Food _hintFood;
	private bool _flagTimerActive;
	
	override protected SCRIPT _defaultScript
	{
		get { return SCRIPT.SCRIPT_GAMES_GUESS_START; }
	}
	
	public WorldGamesGuess() {}
	
	/// <summary>
	/// Clips queued in this class carry callbacks such as _startQuestion, _hintAnswer,
	/// _revealAnswer and _endRound that read _foods and the clue fields, so voice is stopped before
	/// the collections are cleared and the references nulled.
	/// </summary>
	override public void dispose()
	{
		if (_clue != null)
		{
			_clue.stopVO();
		}
		if (_answer != null)
		{
			_answer.stopVO();
		}
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
		
		_foodClues.Clear();
		_foods.Clear();
		
		base.dispose();
		
		_foodClues = null;
		_foods = null;
		
		_answer = null;
		_clue = null;
		
		_carrotCharacter = null;
		_thoughtBubble = null;
		
		_hintFood = null;
	}
	
	/// <summary>
	/// Builds the clue table for the difficulty, resets the counters, creates the carrot character
	/// and thought bubble, and only then calls _goToNewRound, whose intro uses both elements and
	/// whose callback chain ends in _primeClues reading the table.
	/// </summary>
	override protected void _initWorld()
	{
		base._initWorld();
		
		ConstantsApp.requestAnalytics().LogEvent("Game Difficulty",
		                                         new Dictionary<string, string>() {
													{ "Game", "GUESS" },
													{ "Difficulty", _selectedGameDifficulty.ToString() }
		});
		
		// PRESCHOOLER gets all ten foods, including BURGER, PIE and PIZZA and the alphabet clues;
		// the other table lacks those three foods and every alphabet clue, matching the foods
		// _startRound drops for TODDLER.
		if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER)
		{
			_foodClues = new Dictionary<TOY_ITEM, FOOD_CLUE[]>()
			{
				{ TOY_ITEM.APPLE, new FOOD_CLUE[] 
					{ FOOD_CLUE.APPLE_GROW, FOOD_CLUE.APPLE_ALPHABET, FOOD_CLUE.APPLE_SEED } 
				},
				{ TOY_ITEM.BROCCOLI, new FOOD_CLUE[] 
					{ FOOD_CLUE.BROCCOLI_ALPHABET, FOOD_CLUE.BROCCOLI_COLOR, FOOD_CLUE.BROCCOLI_STEM } 
				},
				{ TOY_ITEM.BURGER, new FOOD_CLUE[] 
					{ FOOD_CLUE.HAMBURGER_ALPHABET } 
				},
				{ TOY_ITEM.CARROT, new FOOD_CLUE[] 
					{ FOOD_CLUE.CARROT_ROOT, FOOD_CLUE.CARROT_COLOR } 
				},
				{ TOY_ITEM.CHEESE, new FOOD_CLUE[] 
					{ FOOD_CLUE.CHEESE_MILK } 
				},
				{ TOY_ITEM.CORN, new FOOD_CLUE[] 
					{ FOOD_CLUE.CORN_POPCORN, FOOD_CLUE.CORN_STALK }
				},
				{ TOY_ITEM.EGG, new FOOD_CLUE[] 
					{ FOOD_CLUE.EGG_ALPHABET, FOOD_CLUE.EGG_CHICKEN } 
				},
				{ TOY_ITEM.PIE, new FOOD_CLUE[] 
					{ FOOD_CLUE.PIE_ALPHABET } 
				},
				{ TOY_ITEM.PIZZA, new FOOD_CLUE[] 
					{ FOOD_CLUE.PIZZA_ALPHABET } 
				},
				{ TOY_ITEM.TOMATO, new FOOD_CLUE[] 
					{ FOOD_CLUE.TOMATO_GROW, FOOD_CLUE.TOMATO_ALPHABET, FOOD_CLUE.TOMATO_SEED } 
				}
			};
		}
		else
		{
			_foodClues = new Dictionary<TOY_ITEM, FOOD_CLUE[]>() 
			{
				{ TOY_ITEM.APPLE, new FOOD_CLUE[] 
					{ FOOD_CLUE.APPLE_GROW, FOOD_CLUE.APPLE_SEED } 
				},
				{ TOY_ITEM.BROCCOLI, new FOOD_CLUE[] 
					{ FOOD_CLUE.BROCCOLI_COLOR, FOOD_CLUE.BROCCOLI_STEM } 
				},
				{ TOY_ITEM.CARROT, new FOOD_CLUE[] 
					{ FOOD_CLUE.CARROT_ROOT, FOOD_CLUE.CARROT_COLOR } 
				},
				{ TOY_ITEM.CHEESE, new FOOD_CLUE[] 
					{ FOOD_CLUE.CHEESE_MILK } 
				},
				{ TOY_ITEM.CORN, new FOOD_CLUE[] 
					{ FOOD_CLUE.CORN_POPCORN, FOOD_CLUE.CORN_STALK }
				},
				{ TOY_ITEM.EGG, new FOOD_CLUE[] 
					{ FOOD_CLUE.EGG_CHICKEN } 
				},
				{ TOY_ITEM.TOMATO, new FOOD_CLUE[] 
					{ FOOD_CLUE.TOMATO_GROW, FOOD_CLUE.TOMATO_SEED } 
				}
			};
		}
		
		_primedClue = FOOD_CLUE.NONE;
		_clueActive = FOOD_CLUE.NONE;
		
		_correctTracker = 0;
		_incorrectTracker = 0;
		_roundTracker = 0;
		_successfulRoundTracker = 0;
	
		// _timeLimit is the inherited value later passed to resetTimer in _finishIntroSequence and
		// _playBellRing.
		_timeLimit = _REPEAT_CLUE_TIME_LIMIT;
		_hintTimer = 0;
		
		_foods = new List<TOY_ITEM>();
		
		_carrotCharacter = _elementManager.addElement<CarrotCharacterGameplay>(new CarrotCharacterGameplay(_tween, "CarrotCharacterGameplay", ConstantsApp.STAGE_CENTER_X + 200, 260f, -5f, 0, 0, 0, 0.75f, 0, 0, 0));
		_carrotCharacter.setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_idle, 1.0f, true);
		
		_thoughtBubble = _elementManager.addElement<ThoughtBubbleGuess>(new ThoughtBubbleGuess(_tween, "ThoughtBubble", 35f, 40f, 0f, 0f, 0f, 0, 0.25f));
		
		_goToNewRound();
	}
	
	override protected void _addEventListeners()
	{
		base._addEventListeners();
		
		SoltaRa.instance.dispatcher.addEventListener(EVENT.SKIP, _onHandleEventSkip);
	}
	
	override protected void _removeEventListeners()
	{
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.SKIP, _onHandleEventSkip);
		
		base._removeEventListeners();
	}
	
	/// <summary>
	/// Counts the hint timer down by frame time; from 2.0 at a dt of 0.016 it crosses zero around
	/// the 125th frame, _hideHint runs once, and the timer then stays at or below zero so it is not
	/// called again.
	/// </summary>
	override public void update(float dt)
	{
		base.update(dt);
		
		// Update hint timer
		if (_hintTimer > 0)
		{
			_hintTimer -= dt;
			if (_hintTimer <= 0)
			{
				_hideHint();
			}
		}
	}
	
	/// <summary>
	/// Replaces the current question rather than only advancing: _addNewQuestion appends a food and
	/// moves to the next index, so at question 0 of three the round goes to question 1 of four,
	/// still leaving three questions to play.
	/// </summary>
	void _onHandleEventSkip(WMEvent pEvent)
	{
		ConstantsEvent.fireEvent(EVENT.HIDE_SKIP);
		_hideClue(false);
		
		_addNewQuestion();
	}
	
	// ROUND
	protected void _startRound()
	{
		// Draws _FOODS_PER_ROUND distinct foods from the toy pool, leaving out BURGER, PIE and
		// PIZZA for TODDLER and PIE under a French system language, then starts question 0.
		List<TOY_ITEM> foods = ToyManager.instance.getFoodToyItems();
		
		if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER)
		{
			foods.Remove(TOY_ITEM.PIZZA);
			foods.Remove(TOY_ITEM.BURGER);
			foods.Remove(TOY_ITEM.PIE);
		}
		
		if (Application.systemLanguage == SystemLanguage.French)
		{
			foods.Remove(TOY_ITEM.PIE);
		}
		
		_foods.Clear();
		int randomFood = 0;
		for (int i = 0; i < _FOODS_PER_ROUND; ++i)
		{
			// Each pick leaves the pool together with its paired foods, so drawing APPLE first
			// also removes TOMATO and neither later pick can be TOMATO.
			randomFood = SoltaRa.instance.random.getRandomInt(0, foods.Count - 1);
			_foods.Add(foods[randomFood]);
			foods.RemoveAt(randomFood);
			_removePairedFoods(foods, _foods[i]);
		}
		
		foods.Clear();
		foods = null;
		
		// Index 0 goes through the int overload, which resets _incorrectTracker and primes the
		// first clue.
		_startQuestion(0);
	}
	
	/// <summary>
	/// Picks one food that is not current or pending in _foods nor paired with one, appends it and
	/// asks the next index. At question 0 of [APPLE, CORN, EGG], a skip removes those three and
	/// TOMATO from the pool, appends, for example, CHEESE, and asks CORN. Foods asked earlier in
	/// the round are not excluded and can come back.
	/// </summary>
	private void _addNewQuestion()
	{
		List<TOY_ITEM> foods = ToyManager.instance.getFoodToyItems();
		
		if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER)
		{
			foods.Remove(TOY_ITEM.PIZZA);
			foods.Remove(TOY_ITEM.BURGER);
			foods.Remove(TOY_ITEM.PIE);
		}
		
		if (Application.systemLanguage == SystemLanguage.French)
		{
			foods.Remove(TOY_ITEM.PIE);
		}
		
		// Remove current and pending questions so they do not repeat
		for (int i = _currentQuestion; i < _foods.Count; ++i)
		{
			foods.Remove(_foods[i]);
			_removePairedFoods(foods, _foods[i]);
		}
		// The new food only lands at the end of _foods, not at the index asked next.
		int randomFood = SoltaRa.instance.random.getRandomInt(0, foods.Count - 1);
		_foods.Add(foods[randomFood]);
		
		foods.Clear();
		foods = null;
		
		_startQuestion(_currentQuestion + 1);
	}
	
	/// <summary>
	/// Removes from the pool the foods that _tellQuestionToHandleCorrectAnswer accepts as alternate
	/// answers to this food's clues, so such pairs never share a round; List.Remove does nothing
	/// for a food already gone.
	/// </summary>
	private void _removePairedFoods(List<TOY_ITEM> foods, TOY_ITEM food)
	{
		bool isFrench = Application.systemLanguage == SystemLanguage.French;
		bool isPreschooler = _selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER;
		switch (food)
		{
			case TOY_ITEM.APPLE:
			foods.Remove(TOY_ITEM.TOMATO);
			// In French PRESCHOOLER rounds apple excludes pizza and tomato excludes pie, on top of
			// the apple–tomato pair.
			if (isFrench && isPreschooler)
			{
				foods.Remove(TOY_ITEM.PIZZA);
			}
			break;
			case TOY_ITEM.TOMATO:
			foods.Remove(TOY_ITEM.APPLE);
			if (isFrench && isPreschooler)
			{
				foods.Remove(TOY_ITEM.PIE);
			}
			break;
			case TOY_ITEM.PIE:
			// A non-French pool loses the other one of pie and pizza, French PRESCHOOLER loses
			// tomato or apple instead, and French TODDLER loses nothing, with PIE and PIZZA both
			// already out of that pool.
			if (!isFrench || isPreschooler)
			{
				foods.Remove(isFrench ? TOY_ITEM.TOMATO : TOY_ITEM.PIZZA);
			}
			break;
			case TOY_ITEM.PIZZA:
			if (!isFrench || isPreschooler)
			{
				foods.Remove(isFrench ? TOY_ITEM.APPLE : TOY_ITEM.PIE);
			}
			break;
		}
	}
	
	/// <summary>
	/// Reached with no arguments from _finishHint and as the clip callback after a first wrong
	/// answer; it replays the current food's script but keeps _currentQuestion, _incorrectTracker
	/// and _primedClue, so the repeated question asks the same clue.
	/// </summary>
	protected void _startQuestion(params object[] p)
	{
		setTimerOn();
		(_script as ScriptGamesGuess).setScriptComplete();
		
		switch (_foods[_currentQuestion])
		{
			case TOY_ITEM.APPLE:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_APPLE);
			break;
			case TOY_ITEM.BROCCOLI:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_BROCCOLI);
			break;
			case TOY_ITEM.BURGER:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_BURGER);
			break;
			case TOY_ITEM.CARROT:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_CARROT);
			break;
			case TOY_ITEM.CHEESE:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_CHEESE);
			break;
			case TOY_ITEM.CORN:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_CORN);
			break;
			case TOY_ITEM.EGG:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_EGG);
			break;
			case TOY_ITEM.PIE:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_PIE);
			break;
			case TOY_ITEM.PIZZA:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_PIZZA);
			break;
			case TOY_ITEM.TOMATO:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_TOMATO);
			break;
		}
	}
	
	/// <summary>
	/// Sets the index before _primeClues, which reads _foods[_currentQuestion]; _incorrectTracker
	/// is reset only here and in _initWorld, so the miss escalation restarts with each new
	/// question.
	/// </summary>
	protected void _startQuestion(int questionIndex)
	{
		setTimerOn();
		_currentQuestion = questionIndex;
		_incorrectTracker = 0;

		_primeClues(_foods[_currentQuestion]);
		(_script as ScriptGamesGuess).setScriptComplete();
		
		switch (_foods[_currentQuestion])
		{
			case TOY_ITEM.APPLE:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_APPLE);
			break;
			case TOY_ITEM.BROCCOLI:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_BROCCOLI);
			break;
			case TOY_ITEM.BURGER:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_BURGER);
			break;
			case TOY_ITEM.CARROT:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_CARROT);
			break;
			case TOY_ITEM.CHEESE:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_CHEESE);
			break;
			case TOY_ITEM.CORN:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_CORN);
			break;
			case TOY_ITEM.EGG:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_EGG);
			break;
			case TOY_ITEM.PIE:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_PIE);
			break;
			case TOY_ITEM.PIZZA:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_PIZZA);
			break;
			case TOY_ITEM.TOMATO:
			queueScript(SCRIPT.SCRIPT_GAMES_GUESS_TOMATO);
			break;
		}
	}
	
	/// <summary>
	/// Hides any clue left on screen, clears both clue fields and draws the new primed clue;
	/// _clueActive stays NONE until giveClue. For APPLE on PRESCHOOLER the draw is one of
	/// APPLE_GROW, APPLE_ALPHABET and APPLE_SEED.
	/// </summary>
	private void _primeClues(TOY_ITEM toyItem)
	{
		_hideClue(false);
		
		_clueActive = FOOD_CLUE.NONE;
		_primedClue = FOOD_CLUE.NONE;
		
		_primedClue = SoltaRa.instance.random.getRandomObject<FOOD_CLUE>(_foodClues[toyItem]);
	}
	
	/// <summary>
	/// The guessed food is passed on because, for clues two foods can satisfy, it decides which
	/// answer element is shown.
	/// </summary>
	public void handleCorrectAnswer(TOY_ITEM guessedToy)
	{
		_tellQuestionToHandleCorrectAnswer(guessedToy);
		_correctTracker++;
	}
	
	/// <summary>
	/// Runs as the callback of the third miss's buzzer; TOY_ITEM.NONE makes each answer switch take
	/// its default for the active clue and calls handleCorrectAnswer(false) on it.
	/// </summary>
	private void _revealAnswer(params object[] parameters)
	{
		_tellQuestionToHandleCorrectAnswer(TOY_ITEM.NONE);
	}
	
	/// <summary>
	/// Shows the current food itself as a hint and starts _hintTimer; update calls _hideHint once
	/// _HINT_TIME has passed, whose pop-out completes in _finishHint, which re-asks the question.
	/// </summary>
	private void _hintAnswer(params object[] parameters)
	{
		switch (_foods[_currentQuestion])
		{
			case TOY_ITEM.APPLE:
			_hintFood = this.addElement<AppleFood>(new AppleFood(_tween, "Apple", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.BROCCOLI:
			_hintFood = this.addElement<BroccoliFood>(new BroccoliFood(_tween, "Broccoli", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.BURGER:
			_hintFood = this.addElement<BurgerFood>(new BurgerFood(_tween, "Burger", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.CARROT:
			_hintFood = this.addElement<CarrotFood>(new CarrotFood(_tween, "Carrot", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.CHEESE:
			_hintFood = this.addElement<CheeseFood>(new CheeseFood(_tween, "Cheese", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.CORN:
			_hintFood = this.addElement<CornFood>(new CornFood(_tween, "Corn", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.EGG:
			_hintFood = this.addElement<EggFood>(new EggFood(_tween, "Egg", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.PIE:
			_hintFood = this.addElement<PieFood>(new PieFood(_tween, "Pie", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.PIZZA:
			_hintFood = this.addElement<PizzaFood>(new PizzaFood(_tween, "Pizza", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
			case TOY_ITEM.TOMATO:
			_hintFood = this.addElement<TomatoFood>(new TomatoFood(_tween, "Tomato", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1));
			break;
		}
		
		_hintFood.enterBounceScale(0.0f, 100f, -1f, 0.75f);
		_hintTimer = _HINT_TIME;
		
		// clearQueueAndPlay drops whatever is still queued before the hint clip.
		VOManager.instance.clearQueueAndPlay(SOUND.VO_150, VO_QUEUE_ID.DEFAULT);
	}
	
	/// <summary>
	/// Pops the hint food out over 0.30 seconds; its deletion waits for the tween's onComplete.
	/// </summary>
	private void _hideHint()
	{
		WMTweenUtils.easePopOut(_hintFood, _tween, 0.30f, 0.0f).onComplete(_finishHint);
	}
	
	/// <summary>
	/// Marks the hint food for deletion and re-asks through the params overload, keeping the same
	/// primed clue and a miss count of 2.
	/// </summary>
	private void _finishHint()
	{
		_hintFood.doDelete = true;
		_startQuestion();
	}
	
	/// <summary>
	/// Turns the timer off, hides the clue in answer mode, replaces any previous answer element and
	/// builds one for _clueActive. For clues two foods can satisfy, the guessed food picks the
	/// element: with APPLE_SEED active, a TOMATO guess shows TomatoAnswerSeeds, while APPLE or NONE
	/// falls to the default AppleAnswerSeeds.
	/// </summary>
	private void _tellQuestionToHandleCorrectAnswer(TOY_ITEM toyItem)
	{
		setTimerOff();
		_hideClue(true);
		
		if (_answer != null)
		{
			_answer.doDelete = true;
			_answer = null;
		}
		
		// With _clueActive at NONE, _answer stays null and the call ends after hiding and the
		// timer change.
		switch (_clueActive)
		{
			case FOOD_CLUE.NONE:
			_answer = null;
			break;
			case FOOD_CLUE.APPLE_ALPHABET:
			switch (toyItem)
			{
				case TOY_ITEM.PIZZA:
				_answer = this.addElement<PizzaAnswerAlphabet>(new PizzaAnswerAlphabet(this, _tween, "PizzaAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<AppleAnswerAlphabet>(new AppleAnswerAlphabet(this, _tween, "AppleQuestion", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.APPLE_GROW:
			_answer = this.addElement<AppleAnswerGrow>(new AppleAnswerGrow(this, _tween, "AppleAnswerGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.APPLE_SEED:
			switch (toyItem)
			{
				case TOY_ITEM.TOMATO:
				_answer = this.addElement<TomatoAnswerSeeds>(new TomatoAnswerSeeds(this, _tween, "TomatoAnswerSeeds", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<AppleAnswerSeeds>(new AppleAnswerSeeds(this, _tween, "AppleAnswerSeeds", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.TOMATO_SEED:
			switch (toyItem)
			{
				case TOY_ITEM.APPLE:
				_answer = this.addElement<AppleAnswerSeeds>(new AppleAnswerSeeds(this, _tween, "AppleAnswerSeeds", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<TomatoAnswerSeeds>(new TomatoAnswerSeeds(this, _tween, "TomatoAnswerSeeds", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.TOMATO_ALPHABET:
			switch (toyItem)
			{
				case TOY_ITEM.PIE:
				_answer = this.addElement<PieAnswerAlphabet>(new PieAnswerAlphabet(this, _tween, "PieAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<TomatoAnswerAlphabet>(new TomatoAnswerAlphabet(this, _tween, "TomatoAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.TOMATO_GROW:
			_answer = this.addElement<TomatoAnswerGrow>(new TomatoAnswerGrow(this, _tween, "TomatoAnswerGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.BROCCOLI_ALPHABET:
			_answer = this.addElement<BroccoliAnswerAlphabet>(new BroccoliAnswerAlphabet(this, _tween, "BroccoliAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.BROCCOLI_COLOR:
			_answer = this.addElement<BroccoliAnswerColor>(new BroccoliAnswerColor(this, _tween, "BroccoliAnswerColor", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.BROCCOLI_STEM:
			_answer = this.addElement<BroccoliAnswerStem>(new BroccoliAnswerStem(this, _tween, "BroccoliAnswerStem", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CORN_POPCORN:
			_answer = this.addElement<CornAnswerPopcorn>(new CornAnswerPopcorn(this, _tween, "CornAnswerPopcorn", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CORN_STALK:
			_answer = this.addElement<CornAnswerGrow>(new CornAnswerGrow(this, _tween, "CornAnswerGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CARROT_COLOR:
			_answer = this.addElement<CarrotAnswerColor>(new CarrotAnswerColor(this, _tween, "CarrotAnswerColor", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CARROT_ROOT:
			_answer = this.addElement<CarrotAnswerGrow>(new CarrotAnswerGrow(this, _tween, "CarrotAnswerGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.PIZZA_ALPHABET:
			switch (toyItem)
			{
				case TOY_ITEM.PIE:
				_answer = this.addElement<PieAnswerAlphabet>(new PieAnswerAlphabet(this, _tween, "PieAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				case TOY_ITEM.APPLE:
				_answer = this.addElement<AppleAnswerAlphabet>(new AppleAnswerAlphabet(this, _tween, "AppleQuestion", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<PizzaAnswerAlphabet>(new PizzaAnswerAlphabet(this, _tween, "PizzaAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.PIE_ALPHABET:
			switch (toyItem)
			{
				case TOY_ITEM.PIZZA:
				_answer = this.addElement<PizzaAnswerAlphabet>(new PizzaAnswerAlphabet(this, _tween, "PizzaAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				case TOY_ITEM.TOMATO:
				_answer = this.addElement<TomatoAnswerAlphabet>(new TomatoAnswerAlphabet(this, _tween, "TomatoAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<PieAnswerAlphabet>(new PieAnswerAlphabet(this, _tween, "PieAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.PIZZA_SHAPE:
			switch (toyItem)
			{
				case TOY_ITEM.PIE:
				_answer = this.addElement<PieAnswerShape>(new PieAnswerShape(this, _tween, "PieAnswerShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<PizzaAnswerShape>(new PizzaAnswerShape(this, _tween, "PizzaAnswerShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.PIE_SHAPE:
			switch (toyItem)
			{
				case TOY_ITEM.PIZZA:
				_answer = this.addElement<PizzaAnswerShape>(new PizzaAnswerShape(this, _tween, "PizzaAnswerShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<PieAnswerShape>(new PieAnswerShape(this, _tween, "PieAnswerShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.EGG_ALPHABET:
			_answer = this.addElement<EggAnswerAlphabet>(new EggAnswerAlphabet(this, _tween, "EggAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.EGG_CHICKEN:
			_answer = this.addElement<EggAnswerChicken>(new EggAnswerChicken(this, _tween, "EggAnswerChicken", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.HAMBURGER_ALPHABET:
			_answer = this.addElement<BurgerAnswerAlphabet>(new BurgerAnswerAlphabet(this, _tween, "BurgerAnswerAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.HAMBURGER_ROUND:
			switch (toyItem)
			{
				case TOY_ITEM.PIE:
				_answer = this.addElement<PieAnswerShape>(new PieAnswerShape(this, _tween, "PieAnswerShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				case TOY_ITEM.PIZZA:
				_answer = this.addElement<PizzaAnswerShape>(new PizzaAnswerShape(this, _tween, "PizzaAnswerShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<BurgerAnswerShape>(new BurgerAnswerShape(this, _tween, "BurgerAnswerShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
			case FOOD_CLUE.CHEESE_MILK:
			switch (toyItem)
			{
				case TOY_ITEM.CHEESE:
				_answer = this.addElement<CheeseAnswerMilk>(new CheeseAnswerMilk(this, _tween, "CheeseAnswerMilk", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				case TOY_ITEM.PIZZA:
				_answer = this.addElement<PizzaAnswerMilk>(new PizzaAnswerMilk(this, _tween, "PizzaAnswerMilk", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
				default:
				_answer = this.addElement<CheeseAnswerMilk>(new CheeseAnswerMilk(this, _tween, "CheeseAnswerMilk", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
				break;
			}
			break;
		}
		
		// TOY_ITEM.NONE marks a revealed answer and calls handleCorrectAnswer(false); any real
		// food calls the parameterless form.
		if (_answer != null)
		{
			_answer.z = -0.01f;
			
			switch (toyItem)
			{
				case TOY_ITEM.NONE:
				_answer.handleCorrectAnswer(false);
				break;
				default:
				_answer.handleCorrectAnswer();
				break;
			}
		}
	}
	
	/// <summary>
	/// Counts the miss and branches on the count: after 1 the buzzer is followed by a clip that
	/// re-asks the same question, after 2 by a clip that shows the hint, and after 3 the buzzer
	/// alone leads to _revealAnswer. Only in that third case does the clue stay on screen, and
	/// counts above 3 take the default path.
	/// </summary>
	public void handleIncorrectAnswer()
	{
		setTimerOff();
		_incorrectTracker++;
		
		(_script as ScriptGamesGuess).setScriptComplete();

		switch (_incorrectTracker)
		{
		// completeQuestion treats _incorrectTracker == 3 as a revealed answer, so this case and
		// that check move together.
		case 3:
			VOManager.instance.clearQueueAndPlay(SOUND.A_incorrect, VO_QUEUE_ID.DEFAULT, 0.5f, _revealAnswer);
			break;
		case 2:
			_hideClue();
			VOManager.instance.clearQueueAndPlay(SOUND.A_incorrect, VO_QUEUE_ID.DEFAULT, 0.5f);
			VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.DEFAULT, 1f, _hintAnswer);
			break;
		default:
			_hideClue();
			VOManager.instance.clearQueueAndPlay(SOUND.A_incorrect, VO_QUEUE_ID.DEFAULT, 0.5f);
			VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.DEFAULT, 1f, _startQuestion);
			break;
		}
	}
	
	private void _giveClueAgain(params object[] parameters)
	{
		(_script as ScriptGamesGuess).setSameScriptClue();
	}
	
	/// <summary>
	/// Shows the primed clue in place of any current one and returns it as _clueActive; a NONE
	/// primed clue is logged but still set, leaving no clue element and no answer for the question.
	/// </summary>
	public FOOD_CLUE giveClue()
	{
		_hideClue();
		
		if (_primedClue == FOOD_CLUE.NONE)
		{
			Debug.LogError("Error! Primed clue should not be NONE.");
		}
		
		_setActiveClue(_primedClue);
		
		return _clueActive;
	}
	
	/// <summary>
	/// Replays the current clue's voice; does nothing while no clue element exists.
	/// </summary>
	public void giveClueVO()
	{
		if (_clue != null)
		{
			_clue.giveClueVO();
		}
	}
	
	// The question the active clue asks; its answer reads how long to play from it.
	public object question
	{
		// Builds a new instance on each read; APPLE_GROW, CARROT_ROOT and CORN_STALK share
		// QuestionWordGrow, BROCCOLI_ALPHABET and BROCCOLI_STEM share QuestionLetterBroccoli, and
		// every clue without a case, NONE included, yields null.
		get
		{
			switch (_clueActive)
			{
				case FOOD_CLUE.APPLE_GROW:
				case FOOD_CLUE.CARROT_ROOT:
				case FOOD_CLUE.CORN_STALK:
				return new QuestionWordGrow();
				case FOOD_CLUE.BROCCOLI_ALPHABET:
				case FOOD_CLUE.BROCCOLI_STEM:
				return new QuestionLetterBroccoli();
				case FOOD_CLUE.BROCCOLI_COLOR:
				return new QuestionWordBroccoli();
				case FOOD_CLUE.CARROT_COLOR:
				return new QuestionWordCarrot();
				case FOOD_CLUE.CHEESE_MILK:
				return new QuestionWordCheese();
				case FOOD_CLUE.HAMBURGER_ALPHABET:
				return new QuestionLetterBurger();
				case FOOD_CLUE.HAMBURGER_ROUND:
				return new QuestionWordBurger();
				default:
				return null;
			}
		}
	}
	
	/// <summary>
	/// isGivingAnswer reaches only the clue; the answer element is hidden the same way either way.
	/// </summary>
	private void _hideClue(bool isGivingAnswer = false)
	{
		if (_clue != null)
		{
			_clue.hide(isGivingAnswer);
		}
		if (_answer != null)
		{
			_answer.hide();
		}
	}
	
	/// <summary>
	/// Marks the old clue element for deletion before building the one for the new clue, so _clue
	/// refers to one element at a time; NONE, or any clue without a case, leaves _clue null and
	/// nothing is shown, otherwise the new element's giveClue starts it.
	/// </summary>
	private void _setActiveClue(FOOD_CLUE clue)
	{
		if (_clue != null)
		{
			_clue.doDelete = true;
			_clue = null;
		}
		
		_clueActive = clue;
		
		switch (_clueActive)
		{
			case FOOD_CLUE.NONE:
			_clue = null;
			break;
			case FOOD_CLUE.APPLE_ALPHABET:
			_clue = this.addElement<AppleClueAlphabet>(new AppleClueAlphabet(this, _tween, "AppleClueAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.APPLE_GROW:
			_clue = this.addElement<AppleClueGrow>(new AppleClueGrow(this, _tween, "AppleClueGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.APPLE_SEED:
			_clue = this.addElement<AppleClueSeeds>(new AppleClueSeeds(this, _tween, "AppleClueSeeds", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.TOMATO_ALPHABET:
			_clue = this.addElement<TomatoClueAlphabet>(new TomatoClueAlphabet(this, _tween, "TomatoClueAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.TOMATO_GROW:
			_clue = this.addElement<TomatoClueGrow>(new TomatoClueGrow(this, _tween, "TomatoClueGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.TOMATO_SEED:
			_clue = this.addElement<TomatoClueSeeds>(new TomatoClueSeeds(this, _tween, "TomatoClueSeeds", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.BROCCOLI_ALPHABET:
			_clue = this.addElement<BroccoliClueAlphabet>(new BroccoliClueAlphabet(this, _tween, "BroccoliClueAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.BROCCOLI_COLOR:
			_clue = this.addElement<BroccoliClueColor>(new BroccoliClueColor(this, _tween, "BroccoliClueColor", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.BROCCOLI_STEM:
			_clue = this.addElement<BroccoliClueStem>(new BroccoliClueStem(this, _tween, "BroccoliClueStem", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CORN_POPCORN:
			_clue = this.addElement<CornCluePopcorn>(new CornCluePopcorn(this, _tween, "CornCluePopcorn", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CORN_STALK:
			_clue = this.addElement<CornClueGrow>(new CornClueGrow(this, _tween, "CornClueGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CARROT_COLOR:
			_clue = this.addElement<CarrotClueColor>(new CarrotClueColor(this, _tween, "CarrotClueColor", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CARROT_ROOT:
			_clue = this.addElement<CarrotClueGrow>(new CarrotClueGrow(this, _tween, "CarrotClueGrow", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.PIE_ALPHABET:
			_clue = this.addElement<PieClueAlphabet>(new PieClueAlphabet(this, _tween, "PieClueAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.PIE_SHAPE:
			_clue = this.addElement<PieClueShape>(new PieClueShape(this, _tween, "PieClueShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.PIZZA_ALPHABET:
			_clue = this.addElement<PizzaClueAlphabet>(new PizzaClueAlphabet(this, _tween, "PizzaClueAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.PIZZA_SHAPE:
			_clue = this.addElement<PizzaClueShape>(new PizzaClueShape(this, _tween, "PizzaAndPieQuestion", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.EGG_ALPHABET:
			_clue = this.addElement<EggClueAlphabet>(new EggClueAlphabet(this, _tween, "EggClueAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.EGG_CHICKEN:
			_clue = this.addElement<EggClueChicken>(new EggClueChicken(this, _tween, "EggClueChicken", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.HAMBURGER_ALPHABET:
			_clue = this.addElement<BurgerClueAlphabet>(new BurgerClueAlphabet(this, _tween, "BurgerClueAlphabet", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.HAMBURGER_ROUND:
			_clue = this.addElement<BurgerClueShape>(new BurgerClueShape(this, _tween, "BurgerClueShape", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
			case FOOD_CLUE.CHEESE_MILK:
			_clue = this.addElement<CheeseClueMilk>(new CheeseClueMilk(this, _tween, "CheeseClueMilk", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
			break;
		}
		
		if (_clue != null)
		{
			_clue.giveClue();
		}
	}
	
	/// <summary>
	/// After a reveal, PRESCHOOLER drops the round and starts a new one without a sticker, while
	/// other difficulties carry on and still reward a sticker after the last question. Otherwise
	/// the last question ends the round: PRESCHOOLER counts it toward _ROUNDS_FOR_STICKER, and
	/// other difficulties award a sticker at once.
	/// </summary>
	public void completeQuestion(params object[] parameters)
	{
		_hideClue();
		if (_incorrectTracker == 3)
		{
			if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER)
			{
				_roundTracker++;
				_goToNewRound();
			}
			else
			{
				if (_currentQuestion == _foods.Count - 1)
				{
					_roundTracker = 0;
					ConstantsApp.requestAnalytics().LogEvent("RoundComplete",
						                                         new Dictionary<string, string>() {
						{ "Game Name", "Guess Which Food" }
					});
					ConstantsEvent.rewardSticker();
				}
				else
				{
					_startQuestion(_currentQuestion + 1);	
				}
			}
		}
		else
		{
			// With three foods the round ends when _currentQuestion reaches 2, or a higher index
			// after skips added foods.
			if (_currentQuestion == _foods.Count - 1)
			{
				_roundTracker++;
				if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER)
				{
					_successfulRoundTracker++;
					// With _ROUNDS_FOR_STICKER at 1 the count goes from 0 to 1 and matches on the
					// first clean round, so the else branch is reached only with a larger
					// constant.
					if (_successfulRoundTracker == _ROUNDS_FOR_STICKER)
					{
						_successfulRoundTracker = 0;
						_roundTracker = 0;
						ConstantsApp.requestAnalytics().LogEvent("RoundComplete",
						                                         new Dictionary<string, string>() {
							{ "Game Name", "Guess Which Food" }
						});
						
						// The countdown is turned off before the reward;
						// _onEventResumeFromStickers later starts the next round.
						setTimerOff();
						
						ConstantsEvent.rewardSticker();
					}
					else
					{
						_goToNewRound();
					}
				}
				else
				{
					_roundTracker = 0;
					ConstantsApp.requestAnalytics().LogEvent("RoundComplete",
						                                         new Dictionary<string, string>() {
						{ "Game Name", "Guess Which Food" }
					});
					ConstantsEvent.rewardSticker();
				}
			}
			else
			{
				_startQuestion(_currentQuestion + 1);	
			}
		}
	}
	
	/// <summary>
	/// Starts a fresh round, intro included, when the resume-from-stickers event arrives.
	/// </summary>
	override protected void _onEventResumeFromStickers(WMEvent wmEvent)
	{
		_goToNewRound();
	}
	
	/// <summary>
	/// Turns the timer off and plays the intro: the carrot character enters thinking, the thought
	/// bubble shows, and a clip for the difficulty is queued whose callback, _finishIntroSequence,
	/// carries on the chain.
	/// </summary>
	private void _goToNewRound()
	{
		setTimerOff();

		_carrotCharacter.enter(Character.DEFAULT_ON_POSITION);
		_carrotCharacter.performThinking();
		
		_thoughtBubble.doIn();

		switch (_selectedGameDifficulty)
		{
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER:
				VOManager.instance.queueClip(SOUND.VO_177b, VO_QUEUE_ID.DEFAULT, 1f, _finishIntroSequence);
				break;
			case ScreenMenuGameDifficulty.GAME_DIFFICULTY.TODDLER:
				VOManager.instance.queueClip(SOUND.VO_177c, VO_QUEUE_ID.DEFAULT, 1f, _finishIntroSequence);
				break;
		}
	}

	/// <summary>
	/// Sends the character and bubble away and, on PRESCHOOLER, sets the countdown to _timeLimit
	/// and shows the HUD timer before the start clip.
	/// </summary>
	private void _finishIntroSequence(params object[] parameters)
	{
		_carrotCharacter.leave(Character.DEFAULT_OFF_POSITION);

		_thoughtBubble.doOut();

		if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER)
		{
			resetTimer(_timeLimit);
			
			ConstantsEvent.fireEvent(EVENT.SHOW_HUD_TIMER);
		}

		_playReadySetGo();
	}
	
	/// <summary>
	/// The round is drawn only from this clip's callback, so questions never start before it has
	/// played.
	/// </summary>
	private void _playReadySetGo()
	{
		VOManager.instance.queueClip(SOUND.VO_178, VO_QUEUE_ID.DEFAULT, 1f, _playBellRing);
	}
	
	/// <summary>
	/// Rings the bell, resets the PRESCHOOLER countdown once more and switches it on, then draws
	/// the round through _startRound.
	/// </summary>
	private void _playBellRing(params object[] parameters)
	{
		ConstantsLocalization.playSound(SOUND.A_bell_rings, 1f, 1f);
		
		if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER)
		{
			resetTimer(_timeLimit);
			
			setTimerOn();
		}

		_startRound();
	}
	
	private void _setStateWorldGameGuess(STATE_WORLD_GAME_GUESS state)
	{
		_stateWorldGameGuess = state;
		switch(_stateWorldGameGuess)
		{
			case STATE_WORLD_GAME_GUESS.QUESTION:
				break;
			case STATE_WORLD_GAME_GUESS.REWARD:
				break;
		}		
	}
	
	/// <summary>
	/// Only PRESCHOOLER reacts to the HUD timer running out; on other difficulties the event does
	/// nothing here.
	/// </summary>
	protected override void _onEventHudTimerComplete(WMEvent wmEvent)
	{	
		if (_selectedGameDifficulty == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER)
		{	
			_timeUp();
		}
	}
	
	/// <summary>
	/// Hides the clue, replaces any queued voice with the buzzer and two clips, and ends the round
	/// from the last clip's callback.
	/// </summary>
	private void _timeUp()
	{
		_hideClue();
		VOManager.instance.clearQueueAndPlay(SOUND.A_time_up_buzzer, VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip(SOUND.VO_176, VO_QUEUE_ID.DEFAULT);
		VOManager.instance.queueClip(SOUND.VO_149, VO_QUEUE_ID.DEFAULT, 1f, _endRound);
	}
	
	/// <summary>
	/// Completes the running script and queues the start script before the new round's intro;
	/// _foods keeps the old round until _startRound clears it.
	/// </summary>
	private void _endRound(params object[] parameters)
	{
		_script.setScriptComplete();
		queueScript(SCRIPT.SCRIPT_GAMES_GUESS_START);
		_goToNewRound();
	}
}
