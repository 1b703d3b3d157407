/*
 * A square keypad button for one digit of the age gate. It shows the digit as a large centred
 * label. When clicked, it plays the select sound and hands its digit to
 * ConstantsEvent.enterAgeGateNumber.
 */
using UnityEngine;

public class ButtonAgeGateNumber : ButtonBase
{
	//_members_|_types______________________________________________________________________________
	private int _numberInt;
	//_properties____________________________________________________________________________________
	protected override float _customHitWidth
	{
		// The hit area is a fixed 100 by 100, whatever the size of the pad sprite.
		get
		{
			return 100f;
		}
	}
	protected override float _customHitHeight
	{
		get
		{
			return 100f;
		}
	}

	//_functions_____________________________________________________________________________________
	public ButtonAgeGateNumber(WMTweener tween, int numberInt, float x = 0, float y = 0, float z = 0)
	: base(tween, ASSET.NONE, SPRITE.numberpad_bg, "ButtonAgeGateNumber", x, y, z, 0, 0, 0, 1, 0, 0, 0)
	{
		clickSoundOverride = SOUND.A_select;
		dispatcher.addEventListener(EVENT.CLICK, _onClick);
		_numberInt = numberInt;
		this.addElement<TextLocalized>(new TextLocalized(numberInt.ToString(), size: 360, anchor: TMPro.TextContainerAnchors.Middle, horizontalAlignment: TMPro.TextAlignmentOptions.Center));
	}
	//_private_______________________________________________________________________________________
	private void _onClick(WMEvent wmEvent)
	{
		// Reports the digit given to the constructor.
		ConstantsEvent.enterAgeGateNumber(_numberInt);
	}
}
