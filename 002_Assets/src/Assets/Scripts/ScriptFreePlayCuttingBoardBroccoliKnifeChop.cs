/*
 * Sets up the shared knife-chop script for broccoli on the cutting board: voice line VO_035 with
 * its matching animation, broccoli toy and food state, and _carrotEnter set to true.
 */
using UnityEngine;

public class ScriptFreePlayCuttingBoardBroccoliKnifeChop : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardBroccoliKnifeChop(WorldMode pWorld) : base(pWorld) { }
	
	protected override SOUND _voLine { get { return SOUND.VO_035; } }
	protected override SPINE_ANIM _voAnim { get { return SPINE_ANIM.CarrotGameplayCharacter_VO_035; } }
	protected override TOY_ITEM _toyItem { get { return TOY_ITEM.BROCCOLI; } }
	protected override STATE_FOOD _stateFood { get { return STATE_FOOD.BROCCOLI; } }
	protected override bool _carrotEnter { get { return true; } }
}
