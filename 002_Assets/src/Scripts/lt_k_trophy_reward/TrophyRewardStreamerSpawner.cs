/*
 * Keeps 25 streamers, created once at z = 0.2 under a parent element, and launches them one at a
 * time on a random timer of 0.15 to 0.2 s. The parallel _active and _pool arrays track slot
 * ownership: _activateSquare moves a streamer to _active, and deactivateStreamer, which the
 * streamer calls when its fall ends, moves it back. The two-argument constructor sets
 * _isMovingWithTrophyTray, and then each launch copies the parent's x onto the streamer before
 * activating it. start arms the timer, update counts it down and spawns, and stop zeroes it.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//  CLASS: TrophyRewardStreamerSpawner
//--------------------------------------------------------------------------
public class TrophyRewardStreamerSpawner
{

	//------------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------------
	
	private float _spawnMin = 0.150f;
	private float _spawnMax = 0.200f;

	private const int _TOTAL_STREAMERS = 25;
	/// <summary>
	/// For each slot i, the streamer is in exactly one of _active[i] and _pool[i], and the other
	/// holds null.
	/// </summary>
	private TrophyRewardStreamer[] _active;
	private TrophyRewardStreamer[] _pool;
	/// <summary>
	/// Kept so its x can be read at launch time when _isMovingWithTrophyTray is set.
	/// </summary>
	private Element _parent;
	/// <summary>
	/// Defaults to zero, so update spawns nothing until start is called.
	/// </summary>
	private float _spawnTimer;

	/// <summary>
	/// True only when the spawner is built with the two-argument constructor.
	/// </summary>
	private bool _isMovingWithTrophyTray;

	//------------------------------------------------------------------------
	// GETTER & SETTERS
	//------------------------------------------------------------------------

	//------------------------------------------------------------------------
	// PUBLIC FUNCTIONS
	//------------------------------------------------------------------------
	
	//---------------------------------------------------
	// CONSTRUCTOR
	//---------------------------------------------------
	
	// The class's constructor method.
	public TrophyRewardStreamerSpawner( Element pParent )
	{
		_isMovingWithTrophyTray = false;
		_parent = pParent;
		_active = new TrophyRewardStreamer[_TOTAL_STREAMERS];
		_pool = new TrophyRewardStreamer[_TOTAL_STREAMERS];
		for( int i = 0; i < _TOTAL_STREAMERS; ++i )
		{
			_pool[i] = new TrophyRewardStreamer( this, i, 0, 0, 0.2f );
			pParent.addElement<TrophyRewardStreamer>( _pool[i] );
		}

		
	}//END constructor
	//---------------------------------------------------
	// CONSTRUCTOR
	//---------------------------------------------------
	
	// The class's constructor method.
	public TrophyRewardStreamerSpawner( Element pParent, bool isTrophyTray )
	{
		_isMovingWithTrophyTray = true;
		_parent = pParent;
		_active = new TrophyRewardStreamer[_TOTAL_STREAMERS];
		_pool = new TrophyRewardStreamer[_TOTAL_STREAMERS];
		for( int i = 0; i < _TOTAL_STREAMERS; ++i )
		{
			// Same pool setup as the first constructor; the two differ only in the flag.
			_pool[i] = new TrophyRewardStreamer( this, i, 0, 0, 0.2f );
			pParent.addElement<TrophyRewardStreamer>( _pool[i] );
		}	
	}//END constructor
	
	public void dispose()
	{
		for( int i = 0; i < _TOTAL_STREAMERS; ++i )
		{
			_active[i] = null;
			_pool[i] = null;
		}
		_active = null;
		// Drops references only; the streamers are neither disposed nor detached from the parent.
		_parent = null;
		_pool = null;
	}//END dispose

	public void update( float dt )
	{
		// At most one spawn per frame; any overshoot below zero is dropped when the timer is
		// re-randomised.
		if( _spawnTimer > 0.0f )
		{
			_spawnTimer -= dt;
			if( _spawnTimer <= 0.0f )
			{
				_spawnSquareFromPool( );
			}
		}
	}//END update

	//---------------------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------------------
	private void _resetSpawnTimer()
	{
		_spawnTimer = SoltaRa.instance.random.getRandomFloat( _spawnMin, _spawnMax );
	}//END _resetSpawnTimer

	private void _spawnSquareFromPool()
	{
		// The lowest free index wins. With all 25 busy the tick is skipped, but the timer is still
		// reset, so spawning resumes once one returns.
		for( int i = 0; i < _TOTAL_STREAMERS; ++i )
		{
			if( _pool[i] != null )
			{
				//activate from pool
				_activateSquare( i );
				break;
			}
		}
		_resetSpawnTimer();
	}//END _spawnSquareFromPool

	private void _activateSquare( int pIndex )
	{
		_active[pIndex] = _pool[pIndex];
		_pool[pIndex] = null;
		// In tray mode, the parent's current x is read at each launch.
		if(_isMovingWithTrophyTray)
		{
			_active[pIndex].x = _parent.x;
		}
		_active[pIndex].activate();
	}
	//---------------------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------------------

	public void deactivateStreamer( int pIndex )
	{
		// Called by the streamer when its fall ends; pIndex must be a slot that is currently
		// active.
		_pool[pIndex] = _active[pIndex];
		_active[pIndex] = null;
	}//END deactivateStreamer

	public void start()
	{
		_resetSpawnTimer();
	}//END start

	public void stop()
	{
		// Zero fails the > 0 check in update, so streamers already falling finish but no new ones
		// launch until start runs again.
		_spawnTimer = 0.0f;
	}//END stop

	//------------------------------------------------------------------------
	// EVENT HANDLERS
	//------------------------------------------------------------------------


	//------------------------------------------------------------------------
	// INTERNAL CLASSES / ENUMS / STRUCTS
	//------------------------------------------------------------------------

}//END CLASS
