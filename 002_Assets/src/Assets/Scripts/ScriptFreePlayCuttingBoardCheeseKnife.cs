/*
 * Sets up the shared knife-chop script for cheese on the cutting board: voice line VO_040 with its
 * matching animation, cheese toy and food state, and _carrotEnter true.
 */
using UnityEngine;

public class ScriptFreePlayCuttingBoardCheeseKnife : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardCheeseKnife(WorldMode pWorld) : base(pWorld) { }
	
	protected override SOUND _voLine { get { return SOUND.VO_040; } }
	protected override SPINE_ANIM _voAnim { get { return SPINE_ANIM.CarrotGameplayCharacter_VO_040; } }
	protected override TOY_ITEM _toyItem { get { return TOY_ITEM.CHEESE; } }
	protected override STATE_FOOD _stateFood { get { return STATE_FOOD.CHEESE; } }
	protected override bool _carrotEnter { get { return true; } }
}
