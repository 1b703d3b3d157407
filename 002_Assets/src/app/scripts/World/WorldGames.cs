/*
 * Base for game-mode worlds. On init it queues the background music, reads the selected difficulty
 * from stored ints and then calls _setTimeLimit; it also listens for the HUD timer finishing. Both
 * hooks are empty here so that subclasses can fill them.
 */
using UnityEngine;

public class WorldGames : WorldMode
{
	protected ScreenMenuGameDifficulty.GAME_DIFFICULTY _selectedGameDifficulty;
	protected float _timeLimit;

	public WorldGames()
	{
		
	}
	
	public ScreenMenuGameDifficulty.GAME_DIFFICULTY selectedGameDifficulty
	{
		get { return _selectedGameDifficulty; }
	}

	override protected void _initWorld () 
	{
		base._initWorld ();
		
		//play music
		SoltaRa.instance.sound.queueMusic(SOUND.background_music, 0.65f, true, true);
		SoltaRa.instance.sound.fadeOutMusic(1f);
		
		_selectedGameDifficulty = (ScreenMenuGameDifficulty.GAME_DIFFICULTY)SoltaRa.instance.getInt(CLOUD.INT_SELECTED_DIFFICULTY);
		
		// Called after the difficulty is read, so an override can base the limit on
		// _selectedGameDifficulty.
		_setTimeLimit();
	}

	override protected void _addEventListeners()
	{
		base._addEventListeners();
		
		SoltaRa.instance.dispatcher.addEventListener(EVENT.HUD_TIMER_COMPLETE, _onEventHudTimerComplete);
	}
	
	override protected void _removeEventListeners()
	{
		base._removeEventListeners();
		
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.HUD_TIMER_COMPLETE, _onEventHudTimerComplete);
	}

	virtual protected void _onEventHudTimerComplete(WMEvent wmEvent)
	{
	}
	
	virtual protected void _setTimeLimit()
	{
	}
}
