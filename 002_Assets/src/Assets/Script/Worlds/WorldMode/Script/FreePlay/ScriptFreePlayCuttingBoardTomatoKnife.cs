/// <summary>
/// Gives the basic knife-chop script its tomato settings: voice line VO_039 with the matching
/// character animation, TOMATO as toy item and food state, and _carrotEnter set to true for the
/// base to act on.
/// </summary>
public class ScriptFreePlayCuttingBoardTomatoKnife : ScriptFreePlayBasicKnifeChop
{
	public ScriptFreePlayCuttingBoardTomatoKnife(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override SOUND _voLine
	{
		get
		{
			return SOUND.VO_039;
		}
	}
	protected override SPINE_ANIM _voAnim
	{
		get
		{
			return SPINE_ANIM.CarrotGameplayCharacter_VO_039;
		}
	}
	protected override TOY_ITEM _toyItem
	{
		get
		{
			return TOY_ITEM.TOMATO;
		}
	}
	protected override STATE_FOOD _stateFood
	{
		get
		{
			return STATE_FOOD.TOMATO;
		}
	}
	protected override bool _carrotEnter
	{
		get
		{
			return true;
		}
	}
}
