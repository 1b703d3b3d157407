/*
 * Keeps five sparkles, created once, added to a parent element and launched one at a time on a
 * random timer of 0.25 to 0.5 s. All sparkles get the same spawn rectangle. The parallel _active
 * and _pool arrays track slot ownership: _activateSparkle moves a sparkle to _active, and
 * deactivateSparkle, which the sparkle calls when its fade-out ends, moves it back. start arms the
 * timer, update counts it down and spawns, and stop zeroes it without cutting short sparkles
 * already showing.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//  CLASS: TrophyRewardSparkleSpawner
//--------------------------------------------------------------------------
public class TrophyRewardSparkleSpawner
{

	//------------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------------
	private const int _TOTAL_SPARKLES = 5;
	/// <summary>
	/// For each slot i, the sparkle is in exactly one of _active[i] and _pool[i], and the other
	/// holds null.
	/// </summary>
	private TrophyRewardSparkle[] _active;
	private TrophyRewardSparkle[] _pool;
	/// <summary>
	/// Defaults to zero, so update spawns nothing until start is called.
	/// </summary>
	private float _spawnTimer;

	/// <summary>
	/// At the shortest interval, 0.25 s, a 1.0 s sparkle cycle means about four are alive at once,
	/// within the five slots.
	/// </summary>
	private float _spawnMin = 0.25f;
	private float _spawnMax = 0.50f;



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
	public TrophyRewardSparkleSpawner( Element pParent, float pY, float pWidth, float pHeight )
	{
		_active = new TrophyRewardSparkle[_TOTAL_SPARKLES];
		_pool = new TrophyRewardSparkle[_TOTAL_SPARKLES];
		for( int i = 0; i < _TOTAL_SPARKLES; ++i )
		{
			// Every sparkle shares the rectangle (pY, pWidth, pHeight) and sits at z = -0.2.
			_pool[i] = new TrophyRewardSparkle( this, i, pY, pWidth, pHeight, 0,0, -0.2f);
			pParent.addElement<TrophyRewardSparkle>( _pool[i] );
		}
	}//END constructor
	
	
	//---------------------------------------------------
	// DEALLOCATOR
	//---------------------------------------------------
	
	public void dispose()
	{
		for( int i = 0; i < _TOTAL_SPARKLES; ++i )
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
		// At most one spawn per frame; any overshoot below zero is dropped when the timer is
		// re-randomised.
		if( _spawnTimer > 0.0f )
		{
			_spawnTimer -= dt;
			if( _spawnTimer <= 0.0f )
			{
				_spawnSparkleFromPool();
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

	private void _spawnSparkleFromPool()
	{
		// The lowest free index wins. With all five busy the tick is skipped, but the timer is
		// still reset.
		for( int i = 0; i < _TOTAL_SPARKLES; ++i )
		{
			if( _pool[i] != null )
			{
				//activate from pool
				_activateSparkle( i );
				break;
			}
		}
		_resetSpawnTimer();
	}//END _spawnSparkleFromPool

	private void _activateSparkle( int pIndex )
	{
		_active[pIndex] = _pool[pIndex];
		_pool[pIndex] = null;
		_active[pIndex].activate();
	}//END _activateSparkle

	public void deactivateSparkle( int pIndex )
	{
		// Called by the sparkle at the end of OUT; pIndex must be a slot that is currently active.
		_pool[pIndex] = _active[pIndex];
		_active[pIndex] = null;
	}//END deactivateSparkle

	public void start()
	{
		_resetSpawnTimer();
	}//END start

	public void stop()
	{
		// Zero fails the > 0 check in update, so nothing spawns until start runs again.
		_spawnTimer = 0.0f;
	}//END stop
	
	//------------------------------------------------------------------------
	// EVENT HANDLERS
	//------------------------------------------------------------------------


	//------------------------------------------------------------------------
	// INTERNAL CLASSES / ENUMS / STRUCTS
	//------------------------------------------------------------------------

}//END CLASS
