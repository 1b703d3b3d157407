/*
 * Animates one pooled confetti piece through a two-phase burst: it is shot outward from the origin
 * in a random direction while fading in, then moves along y, swaying sideways and fading out. The
 * spawner calls activate to start a piece. update runs the current phase's timer each frame, and
 * _onLifeOver moves SHOOT to FALL and, when the fall ends, gives the index back to the spawner
 * before hiding. _setState is where each phase's sprite, position, velocity and lifetime are set
 * up.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//  CLASS: TrophyRewardConfetti
//--------------------------------------------------------------------------
public class TrophyRewardConfetti : SpriteElement
{

	//------------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------------
	private const float _FALL_LIFE = 0.5f;
	/// <summary>
	/// Alpha gained per second while shooting; a piece starting at alpha 0 is fully opaque after 1
	/// / 5 = 0.2 s, inside the 0.5 s shoot.
	/// </summary>
	private const float _FADE_IN_VELOCITY = 5.0f;
	private float _lifetime;
	private TrophyRewardConfetti._STATE _state;
	/// <summary>
	/// Slot in the spawner's arrays; it is passed back on deactivation so the spawner can move this
	/// piece from active to pool.
	/// </summary>
	private int _index;
	private TrophyRewardConfettiSpawner _spawner;

	/// <summary>
	/// Fall sway: each frame x is _rawPosX plus _aX times sin(2π·_fX·_tX + _pX). _rawPosX is where
	/// the fall began and _tX is the seconds since then.
	/// </summary>
	private float _rawPosX;
	private float _tX;
	private float _fX;
	private float _pX;
	private float _aX;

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
	public TrophyRewardConfetti( TrophyRewardConfettiSpawner pSpawner, int pIndex, float x=0, float y=0, float z=0 ) : base( ASSET.NONE, SPRITE.confetti_white, "TrophyRewardConfetti", x, y, z )
	{
		_spawner = pSpawner;
		_index = pIndex;

		// _fX is π/2, about 1.571, giving a sway period of about 0.64 s, so the 0.5 s fall covers
		// a little under one cycle. _aX = 15 bounds the sway to ±15 units.
		_fX = (2.0f * Mathf.PI)*0.25f;
		_aX = 15.0f;
		_pX = 0.0f; 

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

		// NONE and INACTIVE have no case, so idle pieces only run the base update.
		switch( _state )
		{
			case _STATE.FALL:
			{
				if( _lifetime > 0.0f )
				{

					_tX += dt;
					_updatePosFromVelocity( dt );

					// Overwrites x after the velocity step. The fall velocity has no x part, so
					// the sine term alone sets horizontal motion. Example: 0.16 s into the fall
					// the angle is 2π·1.571·0.16, about 1.58 rad, and sin is about 1, so x is
					// about _rawPosX + 15.
					x = (_rawPosX + (_aX*Mathf.Sin( (2.0f*Mathf.PI*_fX*_tX) + _pX) ) );

					_lifetime -= dt;
					// Clamping at zero keeps the alpha below from going negative on a frame that
					// overshoots.
					if( _lifetime < 0.0f )
					{
						_lifetime = 0.0f;
					}

					// Linear fade-out: 0.25 s left gives 0.25 / 0.5 = 0.5.
					alpha = ( _lifetime / _FALL_LIFE );
					if( _lifetime <= (0.0f) )
					{
						_onLifeOver();
					}
				}
				break;
			}
			case _STATE.SHOOT:
			{
				if( _lifetime> 0.0f )
				{
					if( alpha < 1.0f )
					{
						alpha += _FADE_IN_VELOCITY*dt;
						if( alpha > 1.0f )
						{
							alpha = 1.0f;
						}
					}
					// Lifetime is not clamped here, because the switch to FALL resets it to 0.5.
					_updatePosFromVelocity( dt );
					_lifetime -= dt;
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
		_setState( _STATE.SHOOT );
	}

	//---------------------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------------------

	private void _onLifeOver()
	{
		switch( _state )
		{ 
			case _STATE.SHOOT:
			{ 
				_setState( _STATE.FALL );
				break;
			}
			case _STATE.FALL:
			{
				// Returns the slot to the spawner's pool before hiding, so a later spawn can reuse
				// this piece.
				_spawner.deactivateConfetti( _index );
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
			case _STATE.SHOOT:
			{
				// Picks a tint sprite at random for each launch.
				switch( SoltaRa.instance.random.getRandomInt( 0, 4 ) )//max is exclusive
				{
					case 0:
					{
						setSprite( SPRITE.confetti_blue, false );
						break;
					}
					case 1:
					{
						setSprite( SPRITE.confetti_purple, false );
						break;
					}
					case 2:
					{
						setSprite( SPRITE.confetti_red, false );
						break;
					}
					case 3:
					{
						setSprite( SPRITE.confetti_white, false );
						break;
					}
					case 4:
					{
						setSprite( SPRITE.confetti_yellow, false );
						break;
					}
				}

				// Each shot starts at the parent's origin, fully transparent.
				x = 0;
				y = 0;
				alpha = 0.0f;
				
				//this is for the shoot.
				_velocity.to( 400.0f, 0.0f, 0.0f );
					// Speed 400 along x, rotated to a random angle between 0 and 360, so the
					// pieces fan out in all directions.
					_velocity.rotateTo( SoltaRa.instance.random.getRandomFloat( 0.0f, 360.0f ) );
				
				_lifetime = _FALL_LIFE;
				visible = true;
				break;
			}
			case _STATE.FALL:
			{

				// Records where the shoot ended as the sway centre and restarts the sway clock.
				// The fall then begins at sin(0) = 0, with no jump in x.
				_rawPosX = x;
				_tX = 0.0f;
				
				// Replaces the outward shot velocity with a steady 200 along y.
				_velocity.to( 0.0f, 200.0f, 0.0f );
				
				_lifetime = _FALL_LIFE;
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
		SHOOT,
		FALL
	}//END _STATE

}//END CLASS
