/*
 * Animates one pooled streamer that drops from a fixed height at a random horizontal position for
 * a fixed 2.5 s. activate enters FALL, which picks a random colour sprite, places the streamer and
 * sets its velocity. update moves it each frame while lifetime remains, and _onLifeOver then
 * returns the index to the spawner and hides it. It has a single moving phase and no alpha fade.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//  CLASS: TrophyRewardStreamer
//--------------------------------------------------------------------------
public class TrophyRewardStreamer : SpriteElement
{

	//------------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------------
	private float _lifetime;
	private TrophyRewardStreamer._STATE _state;
	private int _index;
	private TrophyRewardStreamerSpawner _spawner;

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
	public TrophyRewardStreamer( TrophyRewardStreamerSpawner pSpawner, int pIndex, float x=0, float y=0, float z=0 ) : base( ASSET.NONE, SPRITE.streamer_blue, "TrophyRewardStreamer", x, y, z )
	{
		_spawner = pSpawner;
		_index = pIndex;
		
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

		// Only FALL does work; idle streamers run just the base update.
		switch( _state )
		{
			case _STATE.FALL:
			{
				if( _lifetime > 0.0f )
				{
					_updatePosFromVelocity( dt );
					_lifetime -= dt;
					// No clamp is needed, because on expiry the streamer goes straight to
					// INACTIVE.
					if( _lifetime <= 0.0f )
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
		_setState( _STATE.FALL );
	}

	//---------------------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------------------

	private void _onLifeOver()
	{
		switch( _state )
		{ 
			case _STATE.FALL:
			{
				// Returns the slot to the spawner's pool before hiding.
				_spawner.deactivateStreamer( _index );
				_setState( _STATE.INACTIVE );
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
			case _STATE.FALL:
			{

				// Picks a colour sprite at random for each drop.
				switch( SoltaRa.instance.random.getRandomInt( 0, 3 ) )//max is exclusive
				{
					case 0:
					{
						setSprite( SPRITE.streamer_blue, false );
						break;
					}
					case 1:
					{
						setSprite( SPRITE.streamer_green, false );
						break;
					}
					case 2:
					{
						setSprite( SPRITE.streamer_orange, false );
						break;
					}
					case 3:
					{
						setSprite( SPRITE.streamer_pink, false );
						break;
					}
						
				}
				
				// Horizontal start is anywhere in [-250, 250]; every drop starts at y = -330.
				x = SoltaRa.instance.random.getRandomFloat( -250.0f, 250.0f );
				y = -330;

				// _updatePosFromVelocity scales by dt, so over the 2.5 s life the streamer covers
				// 400 × 2.5 = 1000 units, from y = -330 to about 670.
				_velocity.to( 0.0f, 400.0f, 0.0f );

				_lifetime = 2.5f;
				visible = true;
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
		FALL
	}//END _STATE

}//END CLASS
