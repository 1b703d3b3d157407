/*
 * A trophy made of a TrophyBottom with a TrophyTop stacked on it, with its origin at the foot of
 * the base. The parts come from TrophyData when it is given. Otherwise they are picked at random,
 * and the base is limited to those listed for the chosen top. addSparkles creates a sparkle
 * spawner over the top part, and startSparkles and stopSparkles switch it on and off. update ticks
 * the spawner only while sparkling.
 */
using UnityEngine;

public class Trophy : SpriteElement
{
	private TrophyTop _top;
	private TrophyBottom _bottom;

	private TrophyTopType _topType;
	public TrophyTopType topType
	{
		get
		{
			return _topType;
		}
	}

	private TrophyBottomType _bottomType;
	public TrophyBottomType bottomType
	{
		get
		{
			return _bottomType;
		}
	}

	private TrophyColor _trophyColor;
	public TrophyColor trophyColor
	{
		get
		{
			return _trophyColor;
		}
	}

	private TrophyRewardSparkleSpawner _trophyRewardSparkleSpawner;
	private float _trophyHeight;
	public float trophyHeight
	{
		get
		{
			return _trophyHeight;
		}
	}
	/// <summary>
	/// Guards startSparkles and stopSparkles so each acts only on a change of state.
	/// </summary>
	private bool _isSparkling;

	//______________________________________________________________________________________________
	public Trophy(float x, float y, float z, float scale) : this(x, y, z, scale, null)
	{
	}

	//______________________________________________________________________________________________
	public Trophy(float x, float y, float z, float scale, TrophyData trophyData) : base(ASSET.NONE, SPRITE.NONE, "Trophy", x, y, z, 0, 0, 0, scale, 0, 0, 0)
	{
		if(trophyData != null)
		{
			_topType = trophyData.trophyTopType;
			_bottomType = trophyData.trophyBottomType;
			_trophyColor = trophyData.trophyColor;
		}
		else
		{
			// On the random path, the colour is drawn from all TrophyColor values; the top type
			// plays no part in that choice.
			_topType = SoltaRa.instance.random.getRandomObject<TrophyTopType>(WMUtils.getEnumArray<TrophyTopType>());
			_bottomType = _getBottomBasedOnTop(_topType);
			_trophyColor = _getColorBasedOnTop(_topType);
		}

		// origin at the foot of the base, the top standing on the base
		_bottom = addElement(new TrophyBottom(_bottomType, 0, 0, 0));
		// The sprite bounds give each part's height, and a more negative y places a part higher.
		// Example: a base 1 high and a top 2 high give a base y of -0.5, a top y of -2 and a
		// trophyHeight of 3.
		float bottomHeight = _bottom.spriteRenderer.sprite.bounds.size.y;
		_bottom.y = -bottomHeight * 0.5f;

		// A z of -0.01 separates the top from the base in depth.
		_top = addElement(new TrophyTop(_topType, _trophyColor, 0, 0, -0.01f));
		float topHeight = _top.spriteRenderer.sprite.bounds.size.y;
		_top.y = -(bottomHeight + topHeight * 0.5f);

		_trophyHeight = bottomHeight + topHeight;
		_isSparkling = false;
	}

	//______________________________________________________________________________________________
	public override void dispose()
	{
		// The spawner is not added with addElement here, so it is stopped and disposed before
		// base.dispose.
		if(_trophyRewardSparkleSpawner != null)
		{
			_trophyRewardSparkleSpawner.stop();
			_trophyRewardSparkleSpawner.dispose();
		}
		base.dispose();
		_top = null;
		_bottom = null;
		_trophyRewardSparkleSpawner = null;
	}

	//______________________________________________________________________________________________
	private TrophyBottomType _getBottomBasedOnTop(TrophyTopType pTopType)
	{
		TrophyBottomType[] types = null;

		// Tops 1, 2, 3, 7, 9, 10 and 11 may not use bases 5 or 7. Tops 4 and 6 may not use bases
		// 3, 8 or 9. Any other top can use every base.
		switch (pTopType)
		{
			case TrophyTopType.Type1:
			case TrophyTopType.Type2:
			case TrophyTopType.Type3:
			case TrophyTopType.Type7:
			case TrophyTopType.Type9:
			case TrophyTopType.Type10:
			case TrophyTopType.Type11:
				types = new TrophyBottomType[] { TrophyBottomType.Type1, TrophyBottomType.Type2, TrophyBottomType.Type3, TrophyBottomType.Type4, TrophyBottomType.Type6, TrophyBottomType.Type8, TrophyBottomType.Type9 };
				break;
			case TrophyTopType.Type4:
				types = new TrophyBottomType[] { TrophyBottomType.Type1, TrophyBottomType.Type2, TrophyBottomType.Type4, TrophyBottomType.Type5, TrophyBottomType.Type6, TrophyBottomType.Type7 };
				break;
			case TrophyTopType.Type6:
				types = new TrophyBottomType[] { TrophyBottomType.Type1, TrophyBottomType.Type2, TrophyBottomType.Type4, TrophyBottomType.Type5, TrophyBottomType.Type6, TrophyBottomType.Type7 };
				break;
			default:
				types = WMUtils.getEnumArray<TrophyBottomType>();
				break;
		}

		return SoltaRa.instance.random.getRandomObject<TrophyBottomType>(types);
	}

	//______________________________________________________________________________________________
	private TrophyColor _getColorBasedOnTop(TrophyTopType pTopType)
	{
		TrophyColor[] types = null;

		types = WMUtils.getEnumArray<TrophyColor>();

		return SoltaRa.instance.random.getRandomObject<TrophyColor>(types);
	}

	//______________________________________________________________________________________________
	public override void update(float dt)
	{
		// The spawner is ticked before the base update, and only between startSparkles and
		// stopSparkles.
		if(_isSparkling && _trophyRewardSparkleSpawner != null)
		{
			_trophyRewardSparkleSpawner.update(dt);
		}

		base.update(dt);
	}

	//______________________________________________________________________________________________
	public void addSparkles()
	{
		// A repeat call does nothing, so each trophy gets at most one spawner.
		if(_trophyRewardSparkleSpawner != null)
		{
			return;
		}

		// The y passed is -(trophyHeight - topHeight / 2), which equals the top's y. The top
		// sprite's width and height are passed with it.
		_trophyRewardSparkleSpawner = new TrophyRewardSparkleSpawner(this, -(_trophyHeight - 0.5f * _top.spriteRenderer.sprite.bounds.size.y), _top.spriteRenderer.sprite.bounds.size.x, _top.spriteRenderer.sprite.bounds.size.y);
	}

	//______________________________________________________________________________________________
	public void startSparkles()
	{
		// addSparkles must have run first, since the spawner is created only there.
		if(!_isSparkling)
		{
			_isSparkling = true;
			_trophyRewardSparkleSpawner.start();
		}
	}

	//______________________________________________________________________________________________
	public void stopSparkles()
	{
		if(_isSparkling)
		{
			_isSparkling = false;
			_trophyRewardSparkleSpawner.stop();
		}
	}

	//______________________________________________________________________________________________
	public float getTopOriginY()
	{
		return _top.y;
	}
}
