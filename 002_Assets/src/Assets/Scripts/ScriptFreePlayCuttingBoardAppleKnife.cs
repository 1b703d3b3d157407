/*
 * Sets up the shared knife-chop script for the apple on the cutting board: voice line VO_033 with
 * its matching animation, apple toy and food state, and _carrotEnter true.
 */
using UnityEngine;

public class ScriptFreePlayCuttingBoardAppleKnife : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardAppleKnife(WorldMode pWorld) : base(pWorld) { }
	
	protected override SOUND _voLine { get { return SOUND.VO_033; } }
	protected override SPINE_ANIM _voAnim { get { return SPINE_ANIM.CarrotGameplayCharacter_VO_033; } }
	protected override TOY_ITEM _toyItem { get { return TOY_ITEM.APPLE; } }
	protected override STATE_FOOD _stateFood { get { return STATE_FOOD.APPLE; } }
	protected override bool _carrotEnter { get { return true; } }
}
