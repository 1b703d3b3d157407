/*
 * Builds the age gate: four digit displays in a row and a 3 by 3 keypad of ButtonAgeGateNumber for
 * the digits 1 to 9. Each display gets a random target digit, shown as a word. Digits pressed on
 * the keypad arrive as ENTER_AGE_GATE_NUMBER events on the shared SoltaRa dispatcher and fill the
 * displays from left to right. A wrong digit raises the error flow and draws a fresh code for all
 * four displays. The fourth right digit disables the keypad and dispatches AGE_GATE_SUCCESS.
 */
using UnityEngine;

public class AgeGate : Element
{
	//_members_|_types______________________________________________________________________________
	private SpriteElement _background;
	private ButtonAgeGateNumber[] _numberButtons;
	private AgeGateDisplay _display1;
	private AgeGateDisplay _display2;
	private AgeGateDisplay _display3;
	private AgeGateDisplay _display4;
	private ButtonAgeGateNumber _button1;
	private ButtonAgeGateNumber _button2;
	private ButtonAgeGateNumber _button3;
	private ButtonAgeGateNumber _button4;
	private ButtonAgeGateNumber _button5;
	private ButtonAgeGateNumber _button6;
	private ButtonAgeGateNumber _button7;
	private ButtonAgeGateNumber _button8;
	private ButtonAgeGateNumber _button9;

	public AgeGate(WMTweener tweener, float x = 0, float y = 0, float z = 0)
	: base(ASSET.NONE, "AgeGate", x, y, z, 0, 0, 0, 1, 0, 0, 0)
	{
		// The displays sit 70 units apart, at x -105, -35, 35 and 105, on a row at y -100.
		_display1 = this.addElement<AgeGateDisplay>(new AgeGateDisplay(-105, -100, 0));
		_display2 = this.addElement<AgeGateDisplay>(new AgeGateDisplay(-035, -100, 0));
		_display3 = this.addElement<AgeGateDisplay>(new AgeGateDisplay(+035, -100, 0));
		_display4 = this.addElement<AgeGateDisplay>(new AgeGateDisplay(+105, -100, 0));

		// The keypad columns are at x -95, 0 and 95. The rows start at y 0 and step by 85, so the
		// third row is at 170.
		float xDistance = 95;
		float yDistance = 85;

		float yPos = 0;

		_button1 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 1, -xDistance, yPos, 0));
		_button2 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 2, 0, yPos, 0));
		_button3 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 3, +xDistance, yPos, 0));
		yPos += yDistance;
		_button4 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 4, -xDistance, yPos, 0));
		_button5 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 5, 0, yPos, 0));
		_button6 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 6, +xDistance, yPos, 0));
		yPos += yDistance;
		_button7 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 7, -xDistance, yPos, 0));
		_button8 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 8, 0, yPos, 0));
		_button9 = this.addElement<ButtonAgeGateNumber>(new ButtonAgeGateNumber(tweener, 9, +xDistance, yPos, 0));

		// Draws the first code. Until then, every display holds a target that no entry can match.
		_refreshCode();
	}

	//______________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();
		_display1 = null;
		_display2 = null;
		_display3 = null;
		_display4 = null;
		_button1 = null;
		_button2 = null;
		_button3 = null;
		_button4 = null;
		_button5 = null;
		_button6 = null;
		_button7 = null;
		_button8 = null;
		_button9 = null;
	}

	//______________________________________________________________________________________________
	protected override void _addEventListeners()
	{
		base._addEventListeners();
		// Paired with the removal in _removeEventListeners, so the handler is dropped along with
		// the gate's other listeners.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.ENTER_AGE_GATE_NUMBER, _onEnterAgeGateNumber);
	}

	//______________________________________________________________________________________________
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.ENTER_AGE_GATE_NUMBER, _onEnterAgeGateNumber);
	}

	//______________________________________________________________________________________________
	public void _onEnterAgeGateNumber(WMEvent wmEvent)
	{
		// Routes the digit to the first display that is not yet correct, checking from the fourth
		// back to the first. Example: with displays 1 and 2 correct, a press goes to display 3. If
		// it matches, nothing else happens and the next press goes to display 4.
		bool isLegit = false;

		if(_display1.isCorrect() && _display2.isCorrect() && _display3.isCorrect())
		{
			isLegit = _display4.enterValue(wmEvent.data.getValue<int>("value"));
			if(isLegit)
			{
				disableButtons();
				SoltaRa.instance.dispatcher.dispatchEvent(new WMEvent(EVENT.AGE_GATE_SUCCESS));
			}
		}
		else if(_display1.isCorrect() && _display2.isCorrect())
		{
			isLegit = _display3.enterValue(wmEvent.data.getValue<int>("value"));
		}
		else if(_display1.isCorrect())
		{
			isLegit = _display2.enterValue(wmEvent.data.getValue<int>("value"));
		}
		else
		{
			isLegit = _display1.enterValue(wmEvent.data.getValue<int>("value"));
		}

		// Any wrong digit, on any display, opens the error flow and rerolls all four targets,
		// which also clears the entered digits. The whole code then has to be entered again from
		// the start.
		if(!isLegit)
		{
			ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_AGE_GATE_ERROR);
			_refreshCode();
		}
	}

	//______________________________________________________________________________________________
	private void _refreshCode()
	{
		_display1.refreshTargetValue();
		_display2.refreshTargetValue();
		_display3.refreshTargetValue();
		_display4.refreshTargetValue();
	}

	//______________________________________________________________________________________________
	public void disableButtons()
	{
		_button1.disable();
		_button2.disable();
		_button3.disable();
		_button4.disable();
		_button5.disable();
		_button6.disable();
		_button7.disable();
		_button8.disable();
		_button9.disable();
	}
}
