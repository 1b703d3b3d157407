/*
 * Animates one pooled sparkle through a fade-in, a hold and a fade-out at a random spot inside a
 * rectangle given by its spawner. activate enters IN. update runs the current phase's timer each
 * frame and spins and drifts the sprite in every phase. _onLifeOver moves IN to ACTIVE to OUT,
 * then returns the index to the spawner and hides the sparkle. _setState sets each phase's
 * lifetime and, on IN, picks the sprite, position, spin and drift, so a full cycle lasts 0.25 +
 * 0.5 + 0.25 = 1.0 s.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//  CLASS: TrophyRewardSparkle
//--------------------------------------------------------------------------
public class TrophyRewardSparkle : SpriteElement
{

	//------------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------------
	private const float _IN_LIFE = 0.25f;
	private const float _OUT_LIFE = 0.25f;
	private const float _ACTIVE_LIFE = 0.50f;

	private float _lifetime;
	private TrophyRewardSparkle._STATE _state;
	private int _index;
	private TrophyRewardSparkleSpawner _spawner;
	
	/// <summary>
	/// Spin rate picked on each activation, between -50 and 50 per second, so sparkles turn either
	/// way.
	/// </summary>
	private float _rotationalVelocity;

	/// <summary>
	/// Spawn rectangle, fixed at construction: centred on x = 0 and y = _spawnY, _spawnWidth wide
	/// and _spawnHeight tall.
	/// </summary>
	private float _spawnY;
	private float _spawnWidth;
	private float _spawnHeight;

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
	public TrophyRewardSparkle( TrophyRewardSparkleSpawner pSpawner, int pIndex, float pSpawnY, float pSpawnWidth, float pSpawnHeight, float x=0, float y=0, float z=0 ) 
	: base( ASSET.NONE, SPRITE.sparkle_01, "TrophyRewardSparkle", x, y, z )
	{
		_spawner = pSpawner;
		_index = pIndex;

		_spawnY = pSpawnY;
		_spawnWidth = pSpawnWidth;
		_spawnHeight = pSpawnHeight;

		// Starts hidden, with zero lifetime, until activate is called.
		_state = _STATE.NONE;
		_setState( _STATE.INACTIVE );
	}//END constructor
	
	
	//---------------------------------------------------
	// DEALLOCATOR
	//---------------------------------------------------
	
	public override void dispose()
	{
		base.dispose();
		_spawner = null;
	}//END dispose
	
	
	//---------------------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------------------
	
	public override void update( float dt )
	{
		base.update( dt );

		// NONE and INACTIVE have no case and get only the base update.
		switch( _state )
		{
			case _STATE.IN:
			{
				if( _lifetime > 0.0f )
				{
					rotation += _rotationalVelocity*dt;
					_updatePosFromVelocity( dt );
					_lifetime -= dt;
					if( _lifetime < 0.0f )
					{
						// The clamp keeps the fade value between 0 and 1 on a frame that
						// overshoots.
						_lifetime = 0.0f;
					}
					// Linear fade-in: with 0.1 s left, alpha is (0.25 - 0.1) / 0.25 = 0.6. Because
					// of the clamp, the last IN frame lands exactly on 1.
					alpha = ( (_IN_LIFE - _lifetime) / _IN_LIFE );
					if( _lifetime <= (0.0f) )
					{
						_onLifeOver();
					}
				}
				break;
			}
			case _STATE.ACTIVE:
			{
				// ACTIVE sets no alpha; it keeps the 1.0 reached at the end of IN.
				if( _lifetime> 0.0f )
				{
					rotation += _rotationalVelocity*dt;
					_updatePosFromVelocity( dt );
					_lifetime -= dt;
					if( _lifetime <= 0.0f )
					{
						_onLifeOver();
					}			
				}
				break;
			}
			case _STATE.OUT:
			{
				if( _lifetime > 0.0f )
				{
					rotation += _rotationalVelocity*dt;
					_updatePosFromVelocity( dt );
					_lifetime -= dt;
					if( _lifetime < 0.0f )
					{
						_lifetime = 0.0f;
					}
					// Linear fade-out: 0.05 s left gives 0.05 / 0.25 = 0.2, and the final frame
					// reaches 0.
					alpha = ( _lifetime / _OUT_LIFE );
					if( _lifetime <= (0.0f) )
					{
						_onLifeOver();
					}
				}
				break;
			}
		}//END switch
	}//END update

	public void activate()
	{
		_setState( _STATE.IN );
	}

	//---------------------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------------------
	
	private void _onLifeOver()
	{
		switch( _state )
		{ 
			case _STATE.IN:
			{ 
				_setState( _STATE.ACTIVE );
				break;
			}
			case _STATE.ACTIVE:
			{
				_setState( _STATE.OUT );
				break;
			}
			case _STATE.OUT:
			{ 
				// Hands the slot back to the spawner's pool before hiding.
				_spawner.deactivateSparkle( _index );
				_setState ( _STATE.INACTIVE);
				break;
			}
		}//END switch
	}//END _onLifeOver
	
	private void _setState( _STATE pState )
	{
		_state = pState;
		switch( pState )
		{
			case _STATE.INACTIVE:
			{
				_lifetime = 0.0f;
				visible = false;
				break;
			}
			case _STATE.IN:
			{
				// Picks the sprite at random for each appearance.
				switch( SoltaRa.instance.random.getRandomInt( 0, 3 ) )//max is exclusive
				{
					case 0:
					{
						setSprite( SPRITE.sparkle_01, false );
						break;
					}
					case 1:
					{
						setSprite( SPRITE.sparkle_02, false );
						break;
					}
					case 2:
					{
						setSprite( SPRITE.sparkle_03, false );
						break;
					}
					case 3:
					{
						setSprite( SPRITE.sparkle_04, false );
						break;
					}
				}

				// Example: a width of 200 gives x in [-100, 100]. A _spawnY of 50 with a height of
				// 40 gives y in [30, 70].
				x = SoltaRa.instance.random.getRandomFloat( -(_spawnWidth*0.5f), (_spawnWidth*0.5f) );
				y = SoltaRa.instance.random.getRandomFloat( _spawnY - (_spawnHeight*0.5f), _spawnY + (_spawnHeight*0.5f) );
				_rotationalVelocity = SoltaRa.instance.random.getRandomFloat( -50, 50 );
				// Slow drift of 5 along y, kept through all three phases.
				_velocity.to( 0, 5 );
				visible = true;
				_lifetime = _IN_LIFE;
				break;
			}
			case _STATE.ACTIVE:
			{
				// ACTIVE and OUT only reset the timer; position, spin and drift carry over from
				// IN.
				_lifetime = _ACTIVE_LIFE;
				break;
			}
			case _STATE.OUT:
			{
				_lifetime = _OUT_LIFE;
				break;
			}
		}//END switch
	}//END _setState
	
	
	//------------------------------------------------------------------------
	// EVENT HANDLERS
	//------------------------------------------------------------------------


	//------------------------------------------------------------------------
	// INTERNAL CLASSES / ENUMS / STRUCTS
	//------------------------------------------------------------------------
	private enum _STATE
	{
		NONE,
		INACTIVE,
		IN,
		ACTIVE,
		OUT
	}//END _STATE

}//END CLASS
