/*
 * The base part of a trophy. The constructor records the TrophyBottomType and swaps the
 * placeholder sprite for the matching ui_trophybase sprite. The static lookup can be called
 * without an instance.
 */
using UnityEngine;

public class TrophyBottom : SpriteElement
{
	private TrophyBottomType _trophyBottomType;

	//______________________________________________________________________________________________
	public TrophyBottom(TrophyBottomType trophyBottomType, float x, float y, float z) : base(ASSET.NONE, SPRITE.ui_trophybase_1, "TrophyBottom", x, y, z, 0, 0, 0, 1, 0, 0, 0)
	{
		_trophyBottomType = trophyBottomType;

		// The sprite passed to the base constructor is replaced at once by the one for the type.
		SPRITE sprite = getSpriteFromTrophyBottomType(_trophyBottomType);
		setSprite(sprite);
	}

	//______________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();
	}

	//______________________________________________________________________________________________
	public static SPRITE getSpriteFromTrophyBottomType(TrophyBottomType trophyBottomType)
	{
		// Types 1 to 9 map to the base sprite with the same number. Any other value returns
		// SPRITE.NONE.
		SPRITE returnSprite = SPRITE.NONE;

		switch (trophyBottomType)
		{
			case TrophyBottomType.Type1:
				returnSprite = SPRITE.ui_trophybase_1;
				break;
			case TrophyBottomType.Type2:
				returnSprite = SPRITE.ui_trophybase_2;
				break;
			case TrophyBottomType.Type3:
				returnSprite = SPRITE.ui_trophybase_3;
				break;
			case TrophyBottomType.Type4:
				returnSprite = SPRITE.ui_trophybase_4;
				break;
			case TrophyBottomType.Type5:
				returnSprite = SPRITE.ui_trophybase_5;
				break;
			case TrophyBottomType.Type6:
				returnSprite = SPRITE.ui_trophybase_6;
				break;
			case TrophyBottomType.Type7:
				returnSprite = SPRITE.ui_trophybase_7;
				break;
			case TrophyBottomType.Type8:
				returnSprite = SPRITE.ui_trophybase_8;
				break;
			case TrophyBottomType.Type9:
				returnSprite = SPRITE.ui_trophybase_9;
				break;
		}

		return returnSprite;
	}
}
