/*
 * A tray that scrolls trophies sideways. handleInput drags it by the touch deltas, clamped so the
 * trophies stay within a fixed range. Releasing turns the last drag step into a velocity, which
 * update decays by friction until the tray stops and TROPHY_TRAY_STOPPED is sent. Four mirrored
 * TrophyBackground tiles are added as children and wrap around to make the backdrop endless.
 */
using UnityEngine;

public class TrophyTray : Element
{
	private const int _BACKGROUND_COUNT = 4;
	private const float _BACKGROUND_WIDTH = 996f;
	/// <summary>
	/// The tiles are spaced 995 apart, one less than _BACKGROUND_WIDTH.
	/// </summary>
	private const float _BACKGROUND_SCROLL_PADDING = -1f;
	private const float _FRICTION = 0.9f;

	private readonly int _trophyCount;
	private readonly float _trophySpacing;
	private readonly float _trophyOriginX;

	private Vector3 _lastPosition;
	private Vector3 _currentPosition;

	private WMPoint _workPoint;

	//______________________________________________________________________________________________
	public TrophyTray(int count, float trophyOriginX, float spacing, float x = 0) : base(ASSET.NONE, "TrophyTray", x, 0, 0, 0, 0, 0, 1, 0, 0, 0)
	{
		_workPoint = new WMPoint();

		_trophyCount = count;
		_trophySpacing = spacing;
		_trophyOriginX = trophyOriginX;

		_lastPosition = _pos.vector3;
		_currentPosition = _pos.vector3;

		// Add to tray
		const float width = _BACKGROUND_WIDTH + _BACKGROUND_SCROLL_PADDING;
		// The tiles sit at -995, 0, 995 and 1990, and every second one is mirrored with a scaleX
		// of -1.
		this.addElement<TrophyBackground>(new TrophyBackground(_BACKGROUND_COUNT, width, width, -width, 1f));
		this.addElement<TrophyBackground>(new TrophyBackground(_BACKGROUND_COUNT, width, width, 0f, -1f));
		this.addElement<TrophyBackground>(new TrophyBackground(_BACKGROUND_COUNT, width, width, width, 1f));
		this.addElement<TrophyBackground>(new TrophyBackground(_BACKGROUND_COUNT, width, width, width * 2.0f, -1f));
	}

	//______________________________________________________________________________________________
	override public void dispose()
	{
		base.dispose();

		_workPoint = null;
	}

	//______________________________________________________________________________________________
	public override void update(float dt)
	{
		base.update(dt);

		// Friction scales the velocity by 0.9 on each update, regardless of dt. From a length of
		// 10 it falls below 0.01 after 66 updates. The velocity is then zeroed and the stop event
		// is sent once.
		if(_velocity.length != 0)
		{
			_velocity.multiply(_FRICTION);

			if(_velocity.length < 0.01f)
			{
				_velocity.to(0, 0, 0);
				SoltaRa.instance.dispatcher.dispatchEvent(new WMEvent(EVENT.TROPHY_TRAY_STOPPED));
				Debug.Log("TROPHY TRAY STOPPED EVENT");
			}

			_updatePosFromVelocity(dt);
		}
	}

	//______________________________________________________________________________________________
	public void handleInput(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		_workPoint.toPoint(pointer.viewportAtXYZ(pointer.currentPos.x, pointer.currentPos.y, pointer.currentPos.z));

		switch (inputType)
		{
			case INPUT_TYPE.TOUCH:
				switch (inputPhase)
				{
					case INPUT_PHASE.DOWN:
					case INPUT_PHASE.MOVE:
						if (pointer.down)
						{
							// step 1 of 2: translate(delta) the images based on WMPointer drag deltaPos position
							addPosition(pointer.deltaPos.x, 0);
						}
						break;
					case INPUT_PHASE.UP:
						// step 2 of 2: apply velocity to the images based on the last drag delta
						applyVelocity();
						break;
				}
				break;
		}
	}

	//______________________________________________________________________________________________
	public void addPosition(float x, float y)
	{
		// Dragging cancels any running fling.
		setVelocity(0, 0);

		// The last and current positions keep only the latest step, which applyVelocity reads.
		_lastPosition = _pos.vector3;
		_pos.addTo(x, y, 0);

		// x is kept between -origin - (count - 1) * spacing and -origin. Example: an origin of
		// 100, a spacing of 300 and 5 trophies give a range of -1300 to -100.
		if(_pos.x > -_trophyOriginX)
		{
			_pos.x = -_trophyOriginX;
		}
		else if(_pos.x < -_trophyOriginX - ((_trophyCount - 1) * _trophySpacing))
		{
			_pos.x = -_trophyOriginX - ((_trophyCount - 1) * _trophySpacing);
		}

		_currentPosition = _pos.vector3;
	}

	//______________________________________________________________________________________________
	public void setVelocity(float x, float y)
	{
		_velocity.to(x, y, 0);
	}

	//______________________________________________________________________________________________
	public void applyVelocity()
	{
		// The release velocity is the last drag step alone, not an average.
		_velocity.to(_currentPosition.x - _lastPosition.x, _currentPosition.y - _lastPosition.y, 0);

		// With no movement the velocity is zero, so update would never send the stop event; it is
		// sent here instead.
		if(_currentPosition.x == _lastPosition.x)
		{
			SoltaRa.instance.dispatcher.dispatchEvent(new WMEvent(EVENT.TROPHY_TRAY_STOPPED));
		}
	}

	//______________________________________________________________________________________________
	public bool hasNoVelocity()
	{
		// Checks only x, within a band of 0.5, which is looser than the 0.01 length that ends a
		// fling.
		if (_velocity.x < 0.5f && _velocity.x > -0.5f)
		{
			return true;
		}

		return false;
	}
}
