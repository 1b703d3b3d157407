/*
 * Sets up the shared knife-chop script for the burger on the cutting board: voice line VO_038 with
 * its matching animation, burger toy and food state, and _carrotEnter true.
 */
using UnityEngine;

public class ScriptFreePlayCuttingBoardHamburgerKnife : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardHamburgerKnife(WorldMode pWorld) : base(pWorld) { }
	
	protected override SOUND _voLine { get { return SOUND.VO_038; } }
	protected override SPINE_ANIM _voAnim { get { return SPINE_ANIM.CarrotGameplayCharacter_VO_038; } }
	protected override TOY_ITEM _toyItem { get { return TOY_ITEM.BURGER; } }
	protected override STATE_FOOD _stateFood { get { return STATE_FOOD.BURGER; } }
	protected override bool _carrotEnter { get { return true; } }
}
