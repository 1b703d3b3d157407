/*
 * Runs the app from one MonoBehaviour: Awake builds two orthographic cameras and a Screens
 * container, sets up input, sound and localization, loads the saved game and applies its mutes,
 * then listens for EVENT.FLOW. Each frame, Update advances the framework, the voice manager, every
 * screen and the current world, disposes an ended world, removes closed screens and only then
 * starts a queued world. _onFlow turns each FLOW into screen opens and closes through _goTo,
 * _openScreen and _closeScreen; the screens form a stack whose order sets depth and which screens
 * take clicks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the app: sets up the cameras, the framework, the saved game and the toy, then runs
/// the screens and the current world every frame and carries out each FLOW of the app.
/// </summary>
public class Main : MonoBehaviour
{
	/// <summary>
	/// Kept as its int through worldTransitionState; NONE is 0, INITIAL 1 and so on in declared
	/// order.
	/// </summary>
	public enum WORLD_TRANSITION_STATE
	{
		NONE,
		INITIAL,
		TO_SPLASH,
		TO_FIRST_USE,
		TO_APP_INTRO,
		TO_WORLD_CHOOSE,
		TO_MENUS,
		TO_MENUS_ON_DISCONNECT,
		TO_MENU_GAMES,
		TO_MENU_MUSIC,
		TO_MENU_RECIPES,
		TO_FREE_PLAY,
		TO_GAMES,
		TO_MUSIC,
		TO_RECIPES,
		TO_TROPHIES
	}

	/// <summary>
	/// Depth step between stacked screens: screen i sits at z = -8 × (i + 1), so the bottom one is
	/// at -8 and the third at -24.
	/// </summary>
	private const float _SCREEN_DEPTH = 8f;
	/// <summary>
	/// Opened by FLOW.OPEN_LEARN_MORE_BROWSER, which also closes the age gate.
	/// </summary>
	private const string _LEARN_MORE_URL = "http://www.toyco.example/en-us/section/parents";

	private static Main _instance;
	/// <summary>
	/// Set only when the trophy case opens; nothing here resets it.
	/// </summary>
	private WORLD_TRANSITION_STATE _previousWorldTransitionState;

	private Transform _screenContainer;
	/// <summary>
	/// Index order is stacking order, bottom first; closed screens stay listed until Update removes
	/// them.
	/// </summary>
	private List<ScreenBase> _screens;
	private World _world;
	/// <summary>
	/// A world already taken off _world, waiting to be disposed after the update loops.
	/// </summary>
	private World _endedWorld;
	/// <summary>
	/// Factory for the next world, run in Update only after closed screens are removed.
	/// </summary>
	private System.Func<World> _nextWorld;
	/// <summary>
	/// Keeps TRIGGER_SPLASH_ANIMATION to once per splash; _openSplash clears it.
	/// </summary>
	private bool _flagSplashAnimationTriggered;

	public static Main instance
	{
		get { return _instance; }
	}

	/// <summary>Where the app was before the trophy case opened: its back button returns there.</summary>
	public WORLD_TRANSITION_STATE previousWorldTransitionState
	{
		get { return _previousWorldTransitionState; }
	}

	public WORLD_TRANSITION_STATE worldTransitionState
	{
		// Kept in SoltaRa's int store rather than a field and cast back on each read.
		get { return (WORLD_TRANSITION_STATE)SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE); }
		private set { SoltaRa.instance.setInt(CLOUD.INT_WORLD_TRANSITION_STATE, (int)value); }
	}

	// --------------------------------------------------
	// START
	// --------------------------------------------------
	private void Awake()
	{
		_instance = this;
		_screens = new List<ScreenBase>();

		// the cameras first: the input's pointers look for the UI camera
		_createCamera("MainCamera");
		_createCamera("UICamera");
		_screenContainer = new GameObject("Screens").transform;

		SoltaRa.instance.input.registerInput(INPUT_TYPE.ESC, KeyCode.Escape);
		SoltaRa.instance.input.bakeInputs();
		SoltaRa.instance.sound.setGameObject(gameObject);
		SoltaRa.instance.localization.parseLocalization();

		// The load comes before the two setMute calls, which read the loaded savedGame's flags.
		SaveData.Load();
		SaveData.savedGame.logOpen();
		SoltaRa.instance.sound.setMuteMusic(SaveData.savedGame.isMusicMuted);
		SoltaRa.instance.sound.setMuteSfx(SaveData.savedGame.isSfxMuted);

		// Added before ConnectToToy is attached, so any FLOW event from then on reaches _onFlow.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.FLOW, _onFlow);
		gameObject.AddComponent<ConnectToToy>();
	}

	private void Start()
	{
		// Opened first so it sits at the bottom of the stack; _goTo never closes it.
		_openScreen(SCREEN.MENU_BACKGROUND);
		// Loading stays until FLOW.CLOSE_LOADING, which goes to first use or the splash by the
		// saved game.
		_openScreen(SCREEN.LOADING);
	}

	private GameObject _createCamera(string pName)
	{
		GameObject cameraObject = new GameObject(pName);
		Camera camera = cameraObject.AddComponent<Camera>();
		// Orthographic size is half the view height, so 768 shows the 1536-pixel stage height
		// exactly.
		camera.orthographic = true;
		camera.orthographicSize = ConstantsApp.STAGE_CENTER_Y;
		// Both cameras sit at z = -100 looking along +z, in front of the screens stacked at
		// negative z.
		cameraObject.transform.position = new Vector3(0, 0, -100);
		return cameraObject;
	}

	// --------------------------------------------------
	// FRAME
	// --------------------------------------------------
	private void Update()
	{
		float dt = Time.deltaTime;
		SoltaRa.instance.update(dt);
		VOManager.instance.update(dt);

		// Walks a copy since a screen's update can open or remove screens; the Contains check
		// skips any removed meanwhile.
		foreach (ScreenBase screen in _screens.ToArray())
		{
			if (_screens.Contains(screen))
				screen.update(dt);
		}
		if (_world != null)
			_world.update(dt);
		// Comes after the update loops, so a world ended from inside its own callback is not
		// disposed while that call still runs.
		if (_endedWorld != null)
		{
			_endedWorld.dispose();
			_endedWorld = null;
		}

		_removeClosedScreens();

		// a new world starts once the screens that led to it are gone, since they may stop its first words
		if (_nextWorld != null)
		{
			_world = _nextWorld();
			// Cleared before start(), so a world that start() queues through a flow is kept for
			// the next frame instead of being wiped.
			_nextWorld = null;
			_world.start();
		}

		ScreenBase splash = _findScreen(SCREEN.SPLASH);
		// The animation fires once the splash reaches OPEN, not when it is built, and the flag
		// keeps it to once.
		if (splash != null && splash.state == SCREEN_STATE.OPEN && !_flagSplashAnimationTriggered)
		{
			_flagSplashAnimationTriggered = true;
			ConstantsEvent.fireEvent(EVENT.TRIGGER_SPLASH_ANIMATION);
		}
	}

	private void OnApplicationFocus(bool pFocus)
	{
		// Fired on gaining and on losing focus alike; pFocus is not passed on.
		ConstantsEvent.fireEvent(EVENT.ON_APPLICATION_FOCUS);
	}

	// --------------------------------------------------
	// SCREENS
	// --------------------------------------------------
	private ScreenBase _createScreen(SCREEN pId)
	{
		switch (pId)
		{
			case SCREEN.LOADING: return new ScreenLoading(pId, _screenContainer);
			case SCREEN.MENU_BACKGROUND: return new ScreenMenuBackground(pId, _screenContainer);
			case SCREEN.WORLD_BACKGROUND: return new ScreenWorldBackground(pId, _screenContainer);
			case SCREEN.TRANSITION: return new ScreenTransition(pId, _screenContainer);
			case SCREEN.FIRST_USE: return new ScreenFirstUse(pId, _screenContainer);
			case SCREEN.CONNECTION: return new ScreenConnection(pId, _screenContainer);
			case SCREEN.SPLASH: return new ScreenSplash(pId, _screenContainer);
			case SCREEN.PRIVACY_POLICY: return new ScreenPrivacyPolicy(pId, _screenContainer);
			case SCREEN.AGE_GATE: return new ScreenAgeGate(pId, _screenContainer);
			case SCREEN.AGE_GATE_ERROR: return new ScreenAgeGateError(pId, _screenContainer);
			case SCREEN.UPDATE: return new ScreenUpdate(pId, _screenContainer);
			case SCREEN.UPDATE_ERROR: return new ScreenUpdateError(pId, _screenContainer);
			case SCREEN.MENU: return new ScreenMenu(pId, _screenContainer);
			case SCREEN.MENU_GAME_DIFFICULTY: return new ScreenMenuGameDifficulty(pId, _screenContainer);
			case SCREEN.MENU_GAMES: return new ScreenMenuGames(pId, _screenContainer);
			case SCREEN.MENU_MUSIC: return new ScreenMenuMusic(pId, _screenContainer);
			case SCREEN.MENU_RECIPES: return new ScreenMenuRecipes(pId, _screenContainer);
			case SCREEN.GAMEPLAY_HUD: return new ScreenGameplayHud(pId, _screenContainer);
			case SCREEN.MUSIC_HUD: return new ScreenMusicHud(pId, _screenContainer);
			case SCREEN.RECIPES_HUD: return new ScreenRecipesHud(pId, _screenContainer);
			case SCREEN.REWARD_STICKERS: return new ScreenRewardStickers(pId, _screenContainer);
			// Any id not listed above, REWARD_TROPHIES among them, builds a trophy screen.
			default: return new ScreenRewardTrophies(pId, _screenContainer);
		}
	}

	/// <summary>Builds the screen on top of the stack and opens it.</summary>
	private ScreenBase _openScreen(SCREEN pId)
	{
		ScreenBase screen = _createScreen(pId);
		_screens.Add(screen);
		// The stack and on-top flags are refreshed before open(), so the new screen already knows
		// whether it is on top.
		_refreshOnTop();
		screen.open();
		return screen;
	}

	private void _closeScreen(SCREEN pId)
	{
		ScreenBase screen = _findScreen(pId);
		if (screen != null)
			screen.close();
	}

	/// <summary>The screen with that id that is not closing.</summary>
	private ScreenBase _findScreen(SCREEN pId)
	{
		foreach (ScreenBase screen in _screens)
		{
			// A closing screen doesn't count, so an id can open again while its old copy closes,
			// both sitting in _screens until the old one is CLOSED.
			if (screen.id == pId && screen.state != SCREEN_STATE.CLOSING && screen.state != SCREEN_STATE.CLOSED)
				return screen;
		}
		return null;
	}

	private void _removeScreen(ScreenBase pScreen)
	{
		_screens.Remove(pScreen);
		pScreen.dispose();
		// Depths and on-top flags are recomputed without the removed screen.
		_refreshOnTop();

		// Unpausing waits for the sticker screen's removal, not its close request, so the world
		// stays paused while it closes.
		if (pScreen.id == SCREEN.REWARD_STICKERS)
		{
			ConstantsApp.isPausedWorld = false;
			ConstantsEvent.fireEvent(EVENT.RESUME_FROM_STICKER);
		}
	}

	private void _removeClosedScreens()
	{
		// Walks a copy because _removeScreen edits the list.
		foreach (ScreenBase screen in _screens.ToArray())
		{
			if (screen.state == SCREEN_STATE.CLOSED)
				_removeScreen(screen);
		}
	}

	/// <summary>
	/// Stacks the screens nearer the camera the higher they are; a screen is on top when no
	/// screen above it keeps clicks from it.
	/// </summary>
	private void _refreshOnTop()
	{
		bool covered = false;
		// Walks down from the top: the top screen is always on top, and every screen below the
		// first one with a click wall is not. With [background, menu(wall), hud], hud and menu are
		// on top and background is not.
		for (int i = _screens.Count - 1; i >= 0; i--)
		{
			_screens[i].rootTransform.localPosition = new Vector3(0, 0, -_SCREEN_DEPTH * (i + 1));
			_screens[i].isOnTop = !covered;
			if (_screens[i].hasClickWall)
				covered = true;
		}
	}

	/// <summary>
	/// Goes to another part of the app: the world ends, the state changes, the screens not named
	/// close (the menu background stays under everything), and the named ones open in order.
	/// The HUD and the world background are built anew, since they lay themselves out by the state.
	/// </summary>
	private void _goTo(WORLD_TRANSITION_STATE pState, params SCREEN[] pScreens)
	{
		_disposeWorld();
		worldTransitionState = pState;

		List<SCREEN> keep = new List<SCREEN>(pScreens);
		// HUD and world background are left out of keep, so an open copy closes and a fresh one
		// opens; _findScreen skips the closing copy.
		keep.Remove(SCREEN.GAMEPLAY_HUD);
		keep.Remove(SCREEN.WORLD_BACKGROUND);
		foreach (ScreenBase screen in _screens.ToArray())
		{
			// The menu background is never closed.
			if (screen.id != SCREEN.MENU_BACKGROUND && !keep.Contains(screen.id))
				screen.close();
		}
		// Opened in argument order, so later ids stack above earlier ones; a kept screen that is
		// still open stays where it is.
		foreach (SCREEN id in pScreens)
		{
			if (_findScreen(id) == null)
				_openScreen(id);
		}
	}

	private void _startWorld(System.Func<World> pWorld)
	{
		// Only queued, for Update to build; _goTo must come first in a flow, since _disposeWorld
		// clears _nextWorld.
		_nextWorld = pWorld;
	}

	/// <summary>The game the games menu selected, at the difficulty chosen before it.</summary>
	private World _createGamesWorld()
	{
		// Any value other than GUESS or PLANT falls to the default, which picks by the stored
		// difficulty.
		switch ((ScreenMenuGames.GAME_TYPE)SoltaRa.instance.getInt(CLOUD.INT_SELECTED_GAME))
		{
			case ScreenMenuGames.GAME_TYPE.GUESS:
				return new WorldGamesGuess();
			case ScreenMenuGames.GAME_TYPE.PLANT:
				return new WorldGamesPlant();
			default:
				if ((ScreenMenuGameDifficulty.GAME_DIFFICULTY)SoltaRa.instance.getInt(CLOUD.INT_SELECTED_DIFFICULTY) == ScreenMenuGameDifficulty.GAME_DIFFICULTY.PRESCHOOLER)
					return new WorldGamesMissingPreschool();
				return new WorldGamesMissingToddler();
		}
	}

	/// <summary>The world stops now and goes at the end of the frame, since what ends it may be one of its own callbacks.</summary>
	private void _disposeWorld()
	{
		// Drops a world queued earlier, so it is not built after this change.
		_nextWorld = null;
		if (_world == null)
			return;
		// Only one ended world is held: if a second ends before Update, the first is disposed here
		// at once.
		if (_endedWorld != null)
			_endedWorld.dispose();
		_endedWorld = _world;
		_world = null;
	}

	// --------------------------------------------------
	// FLOW
	// --------------------------------------------------
	private void _onFlow(WMEvent pEvent)
	{
		object id = pEvent.data.getObject("id");
		// FLOW arrives as the enum or as its exact member name; a string naming no member makes
		// Enum.Parse throw.
		FLOW flow = id is string ? WMUtils.stringToEnum<FLOW>((string)id, false) : (FLOW)id;
		Debug.Log("[Main] " + flow);

		switch (flow)
		{
			case FLOW.CLOSE_LOADING:
				_closeScreen(SCREEN.LOADING);
				if (SaveData.savedGame.firstTimePlay)
					_goTo(WORLD_TRANSITION_STATE.TO_FIRST_USE, SCREEN.WORLD_BACKGROUND, SCREEN.FIRST_USE);
				else
					_openSplash();
				break;
			case FLOW.OPEN_SPLASH:
				_openSplash();
				break;
			case FLOW.OPEN_CONNECTION:
				_openScreen(SCREEN.CONNECTION);
				break;
			case FLOW.CLOSE_CONNECTION:
				_closeScreen(SCREEN.CONNECTION);
				ConstantsEvent.fireEvent(EVENT.CONNECTION_SCREEN_CLOSED);
				// During first use, closing the connection screen goes on to the splash.
				if (worldTransitionState == WORLD_TRANSITION_STATE.TO_FIRST_USE)
					_openSplash();
				break;
			case FLOW.RETURN_TO_MENU_DISCONNECT:
				if (_findScreen(SCREEN.UPDATE) != null)
					break; // the toy restarts after a firmware install: the update screen waits for it
				_goTo(WORLD_TRANSITION_STATE.TO_MENUS_ON_DISCONNECT, SCREEN.MENU, SCREEN.GAMEPLAY_HUD);
				if (_findScreen(SCREEN.CONNECTION) == null)
					_openScreen(SCREEN.CONNECTION);
				break;
			case FLOW.OPEN_PRIVACY_POLICY:
				_openScreen(SCREEN.PRIVACY_POLICY);
				break;
			case FLOW.CLOSE_PRIVACY_POLICY:
				_closeScreen(SCREEN.PRIVACY_POLICY);
				break;
			case FLOW.OPEN_AGE_GATE:
				// Stores whether the age gate opened during first use, under
				// BOOL_AGE_GATE_LEARN_MORE.
				SoltaRa.instance.setBool(CLOUD.BOOL_AGE_GATE_LEARN_MORE, worldTransitionState == WORLD_TRANSITION_STATE.TO_FIRST_USE);
				_openScreen(SCREEN.AGE_GATE);
				break;
			case FLOW.CLOSE_AGE_GATE:
				_closeScreen(SCREEN.AGE_GATE);
				break;
			case FLOW.OPEN_AGE_GATE_ERROR:
				_openScreen(SCREEN.AGE_GATE_ERROR);
				break;
			case FLOW.CLOSE_AGE_GATE_ERROR:
				_closeScreen(SCREEN.AGE_GATE_ERROR);
				break;
			case FLOW.OPEN_LEARN_MORE_BROWSER:
				Application.OpenURL(_LEARN_MORE_URL);
				_closeScreen(SCREEN.AGE_GATE);
				break;
			case FLOW.OPEN_UPDATE:
				_openScreen(SCREEN.UPDATE);
				break;
			case FLOW.CLOSE_UPDATE:
				_closeScreen(SCREEN.UPDATE);
				// Any open age gate closes too.
				_closeScreen(SCREEN.AGE_GATE);
				break;
			case FLOW.OPEN_UPDATE_ERROR:
				_openScreen(SCREEN.UPDATE_ERROR);
				break;
			case FLOW.CLOSE_UPDATE_ERROR:
				_closeScreen(SCREEN.UPDATE_ERROR);
				break;
			case FLOW.CLOSE_SPLASH_TO_INTRO:
				worldTransitionState = WORLD_TRANSITION_STATE.TO_APP_INTRO;
				_openScreen(SCREEN.TRANSITION);
				break;
			case FLOW.CLOSE_SPLASH_IMMEDIATLY:
				ScreenBase splash = _findScreen(SCREEN.SPLASH);
				if (splash != null)
					_removeScreen(splash);
				_goTo(WORLD_TRANSITION_STATE.TO_APP_INTRO, SCREEN.TRANSITION, SCREEN.WORLD_BACKGROUND, SCREEN.GAMEPLAY_HUD);
				_startWorld(() => new WorldAppIntro());
				// The transition starts closing straight away; the intro world still starts in the
				// next Update, not after the transition is gone.
				_closeScreen(SCREEN.TRANSITION);
				break;
			case FLOW.SKIP_HIT:
			case FLOW.RETURN_TO_MENU:
				// Stops the default voice queue, so queued voice-over doesn't carry into the menu.
				VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
				_goTo(WORLD_TRANSITION_STATE.TO_MENUS, SCREEN.MENU, SCREEN.GAMEPLAY_HUD);
				break;
			case FLOW.START_WORLD:
				// Only unlocks input; the world itself was started by an earlier flow.
				ConstantsEvent.fireEvent(EVENT.INPUT_UNLOCK);
				break;
			case FLOW.CLOSE_MENU:
				_closeScreen(SCREEN.MENU);
				break;
			case FLOW.ENTER_FREE_PLAY:
				_goTo(WORLD_TRANSITION_STATE.TO_FREE_PLAY, SCREEN.WORLD_BACKGROUND, SCREEN.GAMEPLAY_HUD);
				_startWorld(() => new WorldFreePlay());
				break;
			case FLOW.OPEN_GAME_DIFFICULTY_MENU:
				// Resets the stored difficulty before the menu opens; _createGamesWorld reads it
				// later.
				SoltaRa.instance.setInt(CLOUD.INT_SELECTED_DIFFICULTY, 0);
				_goTo(WORLD_TRANSITION_STATE.TO_MENU_GAMES, SCREEN.MENU_GAME_DIFFICULTY, SCREEN.GAMEPLAY_HUD);
				break;
			case FLOW.CLOSE_MENU_GAME_DIFFICULTY:
				_closeScreen(SCREEN.MENU_GAME_DIFFICULTY);
				break;
			case FLOW.OPEN_GAMES_MENU:
			case FLOW.RETURN_TO_MENU_GAMES:
				SoltaRa.instance.setInt(CLOUD.INT_SELECTED_GAME, 0);
				_goTo(WORLD_TRANSITION_STATE.TO_MENU_GAMES, SCREEN.MENU_GAMES, SCREEN.GAMEPLAY_HUD);
				break;
			case FLOW.CLOSE_MENU_GAME:
				_closeScreen(SCREEN.MENU_GAMES);
				break;
			case FLOW.ENTER_GAMES:
				_goTo(WORLD_TRANSITION_STATE.TO_GAMES, SCREEN.WORLD_BACKGROUND, SCREEN.GAMEPLAY_HUD);
				// Passed unrun, so the game is chosen from the stored selections when Update
				// builds it.
				_startWorld(_createGamesWorld);
				break;
			case FLOW.OPEN_MUSIC_MENU:
			case FLOW.RETURN_TO_MENU_MUSIC:
				SoltaRa.instance.setInt(CLOUD.INT_SELECTED_MUSIC, 0);
				_goTo(WORLD_TRANSITION_STATE.TO_MENU_MUSIC, SCREEN.MENU_MUSIC, SCREEN.GAMEPLAY_HUD);
				break;
			case FLOW.CLOSE_MENU_MUSIC:
				_closeScreen(SCREEN.MENU_MUSIC);
				break;
			case FLOW.ENTER_MUSIC:
				_goTo(WORLD_TRANSITION_STATE.TO_MUSIC, SCREEN.WORLD_BACKGROUND, SCREEN.GAMEPLAY_HUD, SCREEN.MUSIC_HUD);
				_startWorld(() => new WorldMusic());
				break;
			case FLOW.OPEN_RECIPES_MENU:
			case FLOW.RETURN_TO_MENU_RECIPES:
				SoltaRa.instance.setInt(CLOUD.INT_SELECTED_RECIPE, 0);
				_goTo(WORLD_TRANSITION_STATE.TO_MENU_RECIPES, SCREEN.MENU_RECIPES, SCREEN.GAMEPLAY_HUD);
				break;
			case FLOW.CLOSE_MENU_RECIPES:
				_closeScreen(SCREEN.MENU_RECIPES);
				break;
			case FLOW.ENTER_RECIPES:
				_goTo(WORLD_TRANSITION_STATE.TO_RECIPES, SCREEN.WORLD_BACKGROUND, SCREEN.GAMEPLAY_HUD, SCREEN.RECIPES_HUD);
				_startWorld(() => new WorldRecipes());
				break;
			case FLOW.OPEN_TROPHIES:
				// Saved before _goTo overwrites the state with TO_TROPHIES.
				_previousWorldTransitionState = worldTransitionState;
				_goTo(WORLD_TRANSITION_STATE.TO_TROPHIES, SCREEN.WORLD_BACKGROUND, SCREEN.REWARD_TROPHIES, SCREEN.GAMEPLAY_HUD);
				break;
			case FLOW.OPEN_REWARD_STICKER:
				// Paused while the sticker screen opens; _removeScreen clears it.
				ConstantsApp.isPausedWorld = true;
				_openScreen(SCREEN.REWARD_STICKERS);
				break;
			case FLOW.CLOSE_REWARD_STICKER:
				_closeScreen(SCREEN.REWARD_STICKERS);
				break;
			case FLOW.TRANSITION_OPEN:
				// INITIAL while the transition is up; TRANSITION_CLOSE sets TO_GAMES.
				worldTransitionState = WORLD_TRANSITION_STATE.INITIAL;
				if (_findScreen(SCREEN.TRANSITION) == null)
					_openScreen(SCREEN.TRANSITION);
				break;
			case FLOW.TRANSITION_CLOSE:
				_closeScreen(SCREEN.TRANSITION);
				worldTransitionState = WORLD_TRANSITION_STATE.TO_GAMES;
				break;
		}
	}

	private void _openSplash()
	{
		// Cleared so the new splash fires its animation once it is OPEN.
		_flagSplashAnimationTriggered = false;
		_goTo(WORLD_TRANSITION_STATE.TO_SPLASH, SCREEN.WORLD_BACKGROUND, SCREEN.SPLASH);
	}
}
