/*
 * Sets up the shared knife-chop script for the egg on the cutting board: voice line VO_041 with
 * its matching animation, egg toy and food state, and _carrotEnter true.
 */
using UnityEngine;

public class ScriptFreePlayCuttingBoardEggKnife : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardEggKnife(WorldMode pWorld) : base(pWorld) { }
	
	protected override SOUND _voLine { get { return SOUND.VO_041; } }
	protected override SPINE_ANIM _voAnim { get { return SPINE_ANIM.CarrotGameplayCharacter_VO_041; } }
	protected override TOY_ITEM _toyItem { get { return TOY_ITEM.EGG; } }
	protected override STATE_FOOD _stateFood { get { return STATE_FOOD.EGG; } }
	protected override bool _carrotEnter { get { return true; } }
}
