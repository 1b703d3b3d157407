/*
 * One digit slot of the age gate. It holds a random target digit, shown as a word below the box,
 * and the digit the player entered, shown as a numeral inside the box. refreshTargetValue draws a
 * new target and clears the entry. enterValue records a press, and isCorrect compares the two
 * values.
 */
using UnityEngine;

public class AgeGateDisplay : Element
{
	//_members_|_types______________________________________________________________________________
	private SpriteElement _display;
	private TextLocalized _enteredNumberText;
	private TextLocalized _targetNumberText;
	private float _targetValue;
	private float _enteredValue;

	public AgeGateDisplay(float x = 0, float y = 0, float z = 0)
	: base(ASSET.NONE, "AgeGateDisplay", x, y, z, 0, 0, 0, 1, 0, 0, 0)
	{
		// Infinity and NaN never compare equal, so isCorrect stays false until a target is drawn
		// and a matching digit is entered.
		_targetValue = float.PositiveInfinity;
		_enteredValue = float.NaN;

		_display = this.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.numberentry_bg, "NumberBackground", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
		// The entered digit is a child of the box sprite, so it sits on the box. The target word
		// is a child of this element, placed at y -60.
		_enteredNumberText = _display.addElement<TextLocalized>(new TextLocalized("blank", size: 360, anchor: TMPro.TextContainerAnchors.Middle, horizontalAlignment: TMPro.TextAlignmentOptions.Center));
		_targetNumberText = this.addElement<TextLocalized>(new TextLocalized("blank", size: 150, anchor: TMPro.TextContainerAnchors.Middle, horizontalAlignment: TMPro.TextAlignmentOptions.Center, y: -60));
		_enteredNumberText.setColor(0, 0, 0, 1);
		_targetNumberText.setColor(1, 1, 1, 1);
	}

	//______________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();
		_display = null;
		_targetNumberText = null;
	}

	//______________________________________________________________________________________________
	public void refreshTargetValue()
	{
		// Drawn with getRandomInt(1, 9). It is stored as a float so it can be compared with the
		// float entry.
		_targetValue = SoltaRa.instance.random.getRandomInt(1, 9);
		// NaN again, so a fresh target never counts as already matched.
		_enteredValue = float.NaN;
		_clearEnteredText();
		_updateTargetText((int)_targetValue);
	}

	//______________________________________________________________________________________________
	public bool isCorrect()
	{
		if (_targetValue == _enteredValue)
		{
			return true;
		}
		return false;
	}

	//______________________________________________________________________________________________
	public bool enterValue(int value)
	{
		// The value is kept and shown even when it is wrong; AgeGate then rerolls the code.
		_enteredValue = value;
		_updateEnteredText(value);
		return isCorrect();
	}

	//______________________________________________________________________________________________
	private void _updateTargetText(int value)
	{
		// Maps 0 to 9 to their word text. Any other value leaves the previous text in place.
		switch(value)
		{
			case 0:
				_targetNumberText.text = "zero";
				break;
			case 1:
				_targetNumberText.text = "one";
				break;
			case 2:
				_targetNumberText.text = "two";
				break;
			case 3:
				_targetNumberText.text = "three";
				break;
			case 4:
				_targetNumberText.text = "four";
				break;
			case 5:
				_targetNumberText.text = "five";
				break;
			case 6:
				_targetNumberText.text = "six";
				break;
			case 7:
				_targetNumberText.text = "seven";
				break;
			case 8:
				_targetNumberText.text = "eight";
				break;
			case 9:
				_targetNumberText.text = "nine";
				break;
		}
	}

	//______________________________________________________________________________________________
	private void _updateEnteredText(int value)
	{
		_enteredNumberText.text = value.ToString();
	}

	//______________________________________________________________________________________________
	private void _clearEnteredText()
	{
		_enteredNumberText.text = "blank";
	}
}
