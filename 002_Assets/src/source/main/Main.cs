using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the app: sets up the cameras, the framework, the saved game and the toy, then runs
/// the screens and the current world every frame and carries out each FLOW of the app.
/// </summary>
public class Main : MonoBehaviour
{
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

	private static Main _instance;
	private WORLD_TRANSITION_STATE _previousWorldTransitionState;

	public static Main instance
	{
		get { return _instance; }
	}

	/// <summary>Where the app was before the trophy case opened: its back button returns there.</summary>
	public WORLD_TRANSITION_STATE previousWorldTransitionState
	{
		get { return _previousWorldTransitionState; }
	}
}
