/*
 * One tile of a looping backdrop. On each update it checks its world x. Once the tile drifts past
 * either end of the tiled strip, it jumps by the whole strip length, count times spacing, to the
 * other end.
 */
using UnityEngine;

public class TrophyBackground : SpriteElement
{
	private readonly int _backgroundCount;
	private readonly float _backgroundSpacing;
	private readonly float _backgroundOriginX;

	//______________________________________________________________________________________________
	public TrophyBackground(int count, float spacing, float containerWidth, float x = 0, float scaleX = 1) : base(ASSET.NONE, SPRITE.ui_trophies_bg, "TrophyBackground", x, 0, 0, 0, 0, 0, 1, scaleX, 0, 0)
	{
		_backgroundCount = count;
		_backgroundSpacing = spacing;
		_backgroundOriginX = -containerWidth * 0.5f;
	}

	//______________________________________________________________________________________________
	public override void update(float  dt)
	{
		base.update(dt);
		_checkPosition(dt);
	}

	//______________________________________________________________________________________________
	private void _checkPosition(float dt)
	{
		// With TrophyTray's values (count 4, spacing and container width 995), the origin is
		// -497.5. A tile below -1492.5 then moves right by 3980, and a tile above 2487.5 moves
		// left by 3980.
		if(_rootTransform.position.x < _backgroundOriginX - _backgroundSpacing * 1f)
		{
			_pos.x += _backgroundSpacing * _backgroundCount;
		}
		else if(_rootTransform.position.x > _backgroundOriginX + _backgroundSpacing * 1f  + (_backgroundSpacing * (_backgroundCount  - 2)))
		{
			_pos.x -= _backgroundSpacing * _backgroundCount;
		}
	}
}
