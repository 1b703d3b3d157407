/*
 * Sets up the shared knife-chop script for corn on the cutting board: voice line VO_036 with its
 * matching animation, corn toy and food state, and _carrotEnter true.
 */
using UnityEngine;

public class ScriptFreePlayCuttingBoardCornKnife : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardCornKnife(WorldMode pWorld) : base(pWorld) { }
	
	protected override SOUND _voLine { get { return SOUND.VO_036; } }
	protected override SPINE_ANIM _voAnim { get { return SPINE_ANIM.CarrotGameplayCharacter_VO_036; } }
	protected override TOY_ITEM _toyItem { get { return TOY_ITEM.CORN; } }
	protected override STATE_FOOD _stateFood { get { return STATE_FOOD.CORN; } }
	protected override bool _carrotEnter { get { return true; } }
}
