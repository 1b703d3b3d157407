/*
 * Free-play world. It queues the background music, adds a carrot character playing its idle loop,
 * and names the branching free-play script as its default. It also holds one cached toy event
 * (sender, item, event) and two flags that outside code sets and reads; nothing here acts on them.
 */
using UnityEngine;


public class WorldFreePlay : WorldMode
{
	private CarrotCharacterGameplay _carrotCharacter;
	private TOY_SENDER _cachedEventToySender;
	private TOY_ITEM _cachedEventToyItem;
	private TOY_EVENT _cachedEventToyEvent;
	private bool _useCachedEvent;
	private bool _useCookwareVO;

		
	public WorldFreePlay()
	{
		// Runs after the base constructor, so _initWorld has already built the carrot by this
		// point.
		resetDefaultKitchenState();
	}

	public TOY_SENDER cachedEventToySender
	{
		get{ return _cachedEventToySender; }
	}

	public TOY_ITEM cachedEventToyItem
	{
		get{ return _cachedEventToyItem; }
	}

	public TOY_EVENT cachedEventToyEvent
	{
		get{ return _cachedEventToyEvent; }
	}

	public bool useCachedEvent
	{
		get { return _useCachedEvent; }
	}

	public bool useCookwareVO
	{
		get { return _useCookwareVO; }
	}
	
	override protected SCRIPT _defaultScript{ get { return SCRIPT.SCRIPT_FREE_PLAY_BRANCHING_START; } }
	
	override public void dispose()
	{
		base.dispose();

		_carrotCharacter = null;
	}
	
	override protected void _addEventListeners()
	{
		base._addEventListeners();

	}
	
	override protected void _removeEventListeners()
	{
		base._removeEventListeners();
	}
	
	override protected void _initWorld () 
	{
		base._initWorld ();
		
		//play music
		SoltaRa.instance.sound.queueMusic(SOUND.background_music, 0.65f, true, true);
		SoltaRa.instance.sound.fadeOutMusic(1f);
		
		//add character
		float x = ConstantsApp.STAGE_CENTER_X + 310f;

		_carrotCharacter = _elementManager.addElement<CarrotCharacterGameplay>( new CarrotCharacterGameplay(_tween, "CarrotCharacterGameplay", x, 260f, -5f, 0f, 0f, 0f, 0.75f, 0, 0, 0) );
		_carrotCharacter.setAnimation(0, SPINE_ANIM.CarrotGameplayCharacter_idle, 1f, true, true);
	}
	
	override public void update(float dt)
	{
		// The gameplay case is empty; all the work is done by base.update.
		switch(_state)
		{
			case WORLD_STATE.STATE_GAMEPLAY:
				break;
		}
		
		base.update(dt);
	}

	/// <summary>
	/// Overwrites the single cached event without changing useCachedEvent, which is set separately.
	/// </summary>
	public void setCachedEvent(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent)
	{
		_cachedEventToySender = pSender;
		_cachedEventToyItem = pItem;
		_cachedEventToyEvent = pEvent;
	}

	public void setShouldUseCachedEvent(bool b)
	{
		_useCachedEvent = b;
	}

	public void setShouldUseCookwareVO(bool b)
	{
		_useCookwareVO = b;
	}
}
