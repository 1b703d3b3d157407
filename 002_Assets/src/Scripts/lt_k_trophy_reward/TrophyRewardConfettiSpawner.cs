/*
 * Keeps 40 confetti pieces, created once and added to a parent element, and launches them one at a
 * time on a short random timer. Two parallel slot-indexed arrays track ownership: a piece sits in
 * _pool while idle and in _active while animating. _activateSquare moves it to _active, and
 * deactivateConfetti, which the piece calls when its fall ends, moves it back. start arms the
 * timer, update counts it down and spawns, and stop zeroes it while pieces in flight finish on
 * their own.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//  CLASS: TrophyRewardConfettiSpawner
//--------------------------------------------------------------------------
public class TrophyRewardConfettiSpawner
{

	//------------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------------
	private const int _TOTAL_CONFETTI = 40;
	/// <summary>
	/// For each slot i, the piece is in exactly one of _active[i] and _pool[i], and the other holds
	/// null.
	/// </summary>
	private TrophyRewardConfetti[] _active;
	private TrophyRewardConfetti[] _pool;
	/// <summary>
	/// Positive while spawning. Its default of zero means nothing spawns until start is called.
	/// </summary>
	private float _spawnTimer;

	/// <summary>
	/// Spawn interval is 10 to 30 ms, about 50 launches per second, and each piece lives 1.0 s (0.5
	/// s shoot plus 0.5 s fall). Demand can therefore exceed the 40 slots, and then a spawn tick
	/// finds no idle piece.
	/// </summary>
	private float _spawnMin = 0.010f;
	private float _spawnMax = 0.030f;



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
	public TrophyRewardConfettiSpawner( Element pParent )
	{
		_active = new TrophyRewardConfetti[_TOTAL_CONFETTI];
		_pool = new TrophyRewardConfetti[_TOTAL_CONFETTI];
		for( int i = 0; i < _TOTAL_CONFETTI; ++i )
		{
			_pool[i] = new TrophyRewardConfetti( this, i );
			// Each piece is parented once here; afterwards it is only hidden and shown.
			pParent.addElement<TrophyRewardConfetti>( _pool[i] );
		}
	}//END constructor
	
	
	//---------------------------------------------------
	// DEALLOCATOR
	//---------------------------------------------------
	
	public void dispose()
	{
		// Drops this spawner's references only; it does not dispose or detach the pieces.
		for( int i = 0; i < _TOTAL_CONFETTI; ++i )
		{
			_active[i] = null;
			_pool[i] = null;
		}
		_active = null;
		_pool = null;
	}//END dispose
	
	
	//---------------------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------------------
	
	public void update( float dt )
	{
		// At most one spawn per frame: any overshoot below zero is discarded when the timer is
		// re-randomised.
		if( _spawnTimer > 0.0f )
		{
			_spawnTimer -= dt;
			if( _spawnTimer <= 0.0f )
			{
				_spawnSquareFromPool();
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
		// Takes the lowest-index idle slot. If every slot is active nothing launches, but the
		// timer is still reset, so spawning resumes once a piece returns.
		for( int i = 0; i < _TOTAL_CONFETTI; ++i )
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
		_active[pIndex].activate();
	}//END _activateSquare

	public void deactivateConfetti( int pIndex )
	{
		// Called by the piece when its fall ends; pIndex must be a slot that is currently active.
		_pool[pIndex] = _active[pIndex];
		_active[pIndex] = null;
	}//END deactivateConfetti

	public void start()
	{
		_resetSpawnTimer();
	}//END start

	public void stop()
	{
		// Zero fails the > 0 check in update, so nothing more spawns until start runs again.
		_spawnTimer = 0.0f;
	}//END stop
	
	//------------------------------------------------------------------------
	// EVENT HANDLERS
	//------------------------------------------------------------------------


	//------------------------------------------------------------------------
	// INTERNAL CLASSES / ENUMS / STRUCTS
	//------------------------------------------------------------------------

}//END CLASS
