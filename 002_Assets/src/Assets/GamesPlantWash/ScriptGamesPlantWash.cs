/*
 * Three plant variants of the wash game script. Each passes its world straight to the base
 * constructor and overrides only the plant toy item and three hint voice animations, so all other
 * behaviour comes from ScriptGamesPlantWash.
 */
using UnityEngine;

public class ScriptGamesPlantWashCarrot : ScriptGamesPlantWash {

	public ScriptGamesPlantWashCarrot(WorldGamesPlant pWorld) : base(pWorld) { }

	protected override TOY_ITEM _plantToyItem{get{ return TOY_ITEM.CARROT;}}

	/// <summary>
	/// Hints one and three return the same clip and hint two returns a different one. The same
	/// pattern holds in every variant here.
	/// </summary>
	protected override SPINE_ANIM _hint1Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_154; }}
	protected override SPINE_ANIM _hint2Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_160; }}
	protected override SPINE_ANIM _hint3Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_154; }}
}

public class ScriptGamesPlantWashCorn : ScriptGamesPlantWash {

	public ScriptGamesPlantWashCorn(WorldGamesPlant pWorld) : base(pWorld) { }

	protected override TOY_ITEM _plantToyItem{get { return TOY_ITEM.CORN; }}

	/// <summary>
	/// Corn and Tomato also use CarrotGameplayCharacter clips and differ only in clip numbers.
	/// </summary>
	protected override SPINE_ANIM _hint1Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_152; }}
	protected override SPINE_ANIM _hint2Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_158; }}
	protected override SPINE_ANIM _hint3Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_152; }}
}

public class ScriptGamesPlantWashTomato : ScriptGamesPlantWash {

	public ScriptGamesPlantWashTomato(WorldGamesPlant pWorld) : base(pWorld) { }

	/// <summary>
	/// Tomato's first and third hints share clip 156.
	/// </summary>
	protected override TOY_ITEM _plantToyItem{get { return TOY_ITEM.TOMATO; }}

	protected override SPINE_ANIM _hint1Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_156; }}
	protected override SPINE_ANIM _hint2Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_162; }}
	protected override SPINE_ANIM _hint3Dialog{get{ return SPINE_ANIM.CarrotGameplayCharacter_VO_156; }}
}
