/*
 * A short-lived sparkle that runs a fixed sequence of states. IN fades in over 0.25 s, ACTIVE
 * holds for 0.5 s, OUT fades out over 0.25 s, and INACTIVE hides the sparkle and flags it for
 * deletion. Entering IN picks a random sprite, tint, spin and launch velocity from the local
 * origin. In every moving state, update spins the sparkle, adds gravity to its vertical velocity
 * and moves it. _lifetime counts down the current state, and _onLifeOver moves on to the next one.
 */
using UnityEngine;

public class StickerRewardSparkle : SpriteElement
{
	//_members_|_types______________________________________________________________________________
	private const float _IN_LIFE = 0.25f;
	private const float _OUT_LIFE = 0.25f;
	private const float _ACTIVE_LIFE = 0.5f;

	private const float _MAX_ROTATIONAL_VEL = 100f;
	private const float _MIN_ROTATIONAL_VEL = -100f;
	private const float _MAX_VEL_ANGLE = -25f;
	/// <summary>
	/// The launch angle range runs from -155 to -25, centred on -90.
	/// </summary>
	private const float _MIN_VEL_ANGLE = -155f;

	private const float _MAX_START_VEL = 400f;
	private const float _MIN_START_VEL = 200f;

	/// <summary>
	/// Added to the vertical velocity per second in every moving state.
	/// </summary>
	private const float _GRAVITY_ACCELERATION = 500f;

	private float _lifetime;
	private _STATE _state;

	private float _rotationalVelocity;

	private enum _STATE
	{
		NONE,
		INACTIVE,
		IN,
		ACTIVE,
		OUT
	}

	//_functions_____________________________________________________________________________________
	public StickerRewardSparkle(float x = 0, float y = 0, float z = 0)
	: base(ASSET.NONE, SPRITE.sparkle_01, "StickerRewardSparkle", x, y, z, 0, 0, 0, 1, 0, 0, 0)
	{
		_state = _STATE.NONE;

		_setState(_STATE.IN);
	}

	//______________________________________________________________________________________________
	override public void dispose()
	{
		base.dispose();
	}

	//______________________________________________________________________________________________
	override public void update(float dt)
	{
		base.update(dt);

		switch (_state)
		{
			case _STATE.IN:
				if (_lifetime > 0)
				{
					rotation += _rotationalVelocity * dt;

					_velocity.y += _GRAVITY_ACCELERATION * dt;
					_updatePosFromVelocity(dt);

					_lifetime -= dt;
					if (_lifetime < 0)
					{
						_lifetime = 0;
					}

					// Clamping the lifetime at zero keeps alpha within 0 to 1. Example: with 0.1 s
					// left, alpha is (0.25 - 0.1) / 0.25 = 0.6.
					alpha = (_IN_LIFE - _lifetime) / _IN_LIFE;

					if(_lifetime <= 0)
					{
						_onLifeOver();
					}
				}
				break;
			// ACTIVE leaves alpha at 1, where IN ended.
			case _STATE.ACTIVE:
				if(_lifetime > 0)
				{
					rotation += _rotationalVelocity * dt;

					_velocity.y += _GRAVITY_ACCELERATION * dt;
					_updatePosFromVelocity(dt);

					_lifetime -= dt;
					if (_lifetime <= 0)
					{
						_onLifeOver();
					}
				}
				break;
			case _STATE.OUT:
				if (_lifetime > 0)
				{
					rotation += _rotationalVelocity * dt;

					_velocity.y += _GRAVITY_ACCELERATION * dt;
					_updatePosFromVelocity(dt);

					_lifetime -= dt;
					if (_lifetime < 0)
					{
						_lifetime = 0;
					}

					// Example: with 0.1 s left, alpha is 0.1 / 0.25 = 0.4. At zero the sparkle is
					// fully transparent.
					alpha = _lifetime / _OUT_LIFE;

					if (_lifetime <= 0)
					{
						_onLifeOver();
					}
				}
				break;
		}
	}

	//______________________________________________________________________________________________
	private void _onLifeOver()
	{
		// INACTIVE and NONE have no successor, so the sequence ends at INACTIVE.
		switch (_state)
		{
			case _STATE.IN:
				_setState(_STATE.ACTIVE);
				break;
			case _STATE.ACTIVE:
				_setState(_STATE.OUT);
				break;
			case _STATE.OUT:
				_setState(_STATE.INACTIVE);
				break;
		}
	}

	//______________________________________________________________________________________________
	private void _setState(_STATE pState)
	{
		// The state is stored first, then the switch sets up that state's lifetime and look.
		_state = pState;

		switch (_state)
		{
			case _STATE.INACTIVE:
				_lifetime = 0;
				visible = false;
				// Once hidden and flagged with doDelete, the sparkle is not moved again, because
				// update ignores INACTIVE.
				doDelete = true;
				break;
			case _STATE.IN:
				switch(SoltaRa.instance.random.getRandomInt(0, 3))
				{
					case 0:
						setSprite(SPRITE.sparkle_01);
						break;
					case 1:
						setSprite(SPRITE.sparkle_02);
						break;
					case 2:
						setSprite(SPRITE.sparkle_03);
						break;
					case 3:
						setSprite(SPRITE.sparkle_04);
						break;
				}

				// Each launch starts at 0,0 in local coordinates.
				x = 0;
				y = 0;

				_rotationalVelocity = SoltaRa.instance.random.getRandomFloat(_MIN_ROTATIONAL_VEL, _MAX_ROTATIONAL_VEL);

				// A speed of 200 to 400 is set along x and then rotated to the random launch
				// angle.
				_velocity.to(SoltaRa.instance.random.getRandomFloat(_MIN_START_VEL, _MAX_START_VEL), 0, 0);
				_velocity.rotateTo(SoltaRa.instance.random.getRandomFloat(_MIN_VEL_ANGLE, _MAX_VEL_ANGLE));

				_setRandomColor();

				visible = true;
				_lifetime = _IN_LIFE;
				break;
			case _STATE.ACTIVE:
				_lifetime = _ACTIVE_LIFE;
				break;
			case _STATE.OUT:
				_lifetime = _OUT_LIFE;
				break;
		}
    }

	//______________________________________________________________________________________________
	private void _setRandomColor()
	{
		int red = 255;
		int green = 255;
		int blue = 255;

		// Picks one of five tints by index. An index outside 0 to 4 keeps white.
		int index = SoltaRa.instance.random.getRandomInt(0, 4);
		switch (index)
		{
			case 0:
				red = 237;
				green = 240;
				blue = 144;
				break;
			case 1:
				red = 144;
				green = 240;
				blue = 170;
				break;
			case 2:
				red = 110;
				green = 204;
				blue = 235;
				break;
			case 3:
				red = 144;
				green = 152;
				blue = 240;
				break;
			case 4:
				red = 240;
				green = 144;
				blue = 198;
				break;
		}

		setColorInt(red, green, blue, 255);
	}
}
