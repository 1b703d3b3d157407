/*
 * The upper part of a trophy. It keeps its TrophyTopType and TrophyColor, shows the matching
 * ui_trophytop sprite and is tinted with the colour from getColorFromTrophyColor. Both lookups are
 * static and need no instance.
 */
using UnityEngine;

public class TrophyTop : SpriteElement
{
	private TrophyTopType _trophyTopType;

	private TrophyColor _trophyColor;
	public TrophyColor trophyColor
	{
		get
		{
			return _trophyColor;
		}
	}

	//______________________________________________________________________________________________
	public TrophyTop(TrophyTopType trophyTopType, TrophyColor trophyColor, float x, float y, float z) : base(ASSET.NONE, SPRITE.ui_trophytop_1, "TrophyTop", x, y, z, 0, 0, 0, 1, 0, 0, 0)
	{
		_trophyTopType = trophyTopType;
		_trophyColor = trophyColor;

		SPRITE sprite = getSpriteFromTrophyTopType(_trophyTopType);
		setSprite(sprite);

		// The tint is written to the inherited _color field.
		_color = getColorFromTrophyColor(_trophyColor);
	}

	//______________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();
	}

	//______________________________________________________________________________________________
	public static SPRITE getSpriteFromTrophyTopType(TrophyTopType trophyTopType)
	{
		// Types 1 to 11 map to the top sprite with the same number. Any other value returns
		// SPRITE.NONE.
		SPRITE returnSprite = SPRITE.NONE;

		switch (trophyTopType)
		{
			case TrophyTopType.Type1:
				returnSprite = SPRITE.ui_trophytop_1;
				break;
			case TrophyTopType.Type2:
				returnSprite = SPRITE.ui_trophytop_2;
				break;
			case TrophyTopType.Type3:
				returnSprite = SPRITE.ui_trophytop_3;
				break;
			case TrophyTopType.Type4:
				returnSprite = SPRITE.ui_trophytop_4;
				break;
			case TrophyTopType.Type5:
				returnSprite = SPRITE.ui_trophytop_5;
				break;
			case TrophyTopType.Type6:
				returnSprite = SPRITE.ui_trophytop_6;
				break;
			case TrophyTopType.Type7:
				returnSprite = SPRITE.ui_trophytop_7;
				break;
			case TrophyTopType.Type8:
				returnSprite = SPRITE.ui_trophytop_8;
				break;
			case TrophyTopType.Type9:
				returnSprite = SPRITE.ui_trophytop_9;
				break;
			case TrophyTopType.Type10:
				returnSprite = SPRITE.ui_trophytop_10;
				break;
			case TrophyTopType.Type11:
				returnSprite = SPRITE.ui_trophytop_11;
				break;
		}

		return returnSprite;
	}

	//______________________________________________________________________________________________
	public static Color getColorFromTrophyColor(TrophyColor trophyColor)
	{
		// Unlisted colours fall back to white. Blue and Green use Unity's built-in colours. The
		// others are 0 to 255 channel values divided by 255: Gold is 255, 215, 0 and Purple is
		// 128, 0, 128. The three-argument Color constructor sets alpha to 1.
		Color returnColor = Color.white;

		switch (trophyColor)
		{
			case TrophyColor.Blue:
				returnColor = Color.blue;
				break;
			case TrophyColor.Bronze:
				// Works out as 218, 165, 32 on the 0 to 255 scale.
				returnColor = new Color(0.85490196078f, 0.64705882353f, 0.12549019607f);
				break;
			case TrophyColor.Gold:
				returnColor = new Color(1.0f, 0.84313725490f, 0.0f);
				break;
			case TrophyColor.Green:
				returnColor = Color.green;
				break;
			case TrophyColor.Purple:
				returnColor = new Color(0.50196078431f, 0.0f, 0.50196078431f);
				break;
		}

		return returnColor;
	}
}
