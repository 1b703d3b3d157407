/*
 * Sets up the shared knife-chop script for the carrot on the cutting board: voice line VO_034 with
 * its matching animation, carrot toy and food state, and _carrotEnter true.
 */
using UnityEngine;

public class ScriptFreePlayCuttingBoardCarrotKnife : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardCarrotKnife(WorldMode pWorld) : base(pWorld) { }
	
	protected override SOUND _voLine { get { return SOUND.VO_034; } }
	protected override SPINE_ANIM _voAnim { get { return SPINE_ANIM.CarrotGameplayCharacter_VO_034; } }
	protected override TOY_ITEM _toyItem { get { return TOY_ITEM.CARROT; } }
	protected override STATE_FOOD _stateFood { get { return STATE_FOOD.CARROT; } }
	protected override bool _carrotEnter { get { return true; } }
}
