/*
 * Picks one intro script for a combo food through a weighted draw and queues it. The constructor
 * starts a weight list under a shared tag, fills it from the current hardware (cutting board or
 * stove) and the food the subclass reports, then draws once. If the fun-fact intro is drawn, the
 * subclass's resolution script for that hardware may be queued after it, and the foods on the
 * hardware are sent out. A separate check runs when a pan or pot is already on the hardware and
 * fires a cookware branch script instead.
 */
using UnityEngine;

public class ScriptFreePlayComboFoodIntro : ScriptFreePlayBranchingStart
{
	/// <summary>
	/// Tag passed to startWeight, to each addWeight and to getWeight in this class, which ties the
	/// entries built in _buildRandomList to the single draw in _queueResolutionScript.
	/// </summary>
	protected const string _RANDOM_WEIGHT = "script_intro_weight";

	public ScriptFreePlayComboFoodIntro(WorldMode pWorld) : base(pWorld)
	{		
		// When the script is already complete after the base constructor, no intro is drawn or
		// queued.
		if (isComplete)
		{
			return;
		}
		
		// The order matters: the tag is started, then filled, then drawn from.
		SoltaRa.instance.random.startWeight(_RANDOM_WEIGHT);
		_buildRandomList();
		_queueResolutionScript();
	}

	protected virtual void _buildRandomList()
	{
		// Example: on the cutting board with pizza, the entries are CUTTING_BOARD_NONE 150,
		// CUTTING_BOARD_LOVE 50, RANDOM_CUTTING_BOARD_5 50 and the fun-fact intro 50, for 300 in
		// total. Any other food, including the default NONE, gets RANDOM_CUTTING_BOARD_3 in place
		// of LOVE.
		switch (WorldMode.currentHardwareState)
		{
			case STATE_HARDWARE.CUTTINGBOARD:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_CUTTING_BOARD_NONE, weight: 150.0, tag: _RANDOM_WEIGHT);
							
				if (_foodItem != STATE_FOOD.PIZZA && _foodItem != STATE_FOOD.PIE)
				{
					SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_CUTTING_BOARD_3, weight: 50.0, tag: _RANDOM_WEIGHT);
				}
		
				if (_foodItem == STATE_FOOD.PIZZA || _foodItem == STATE_FOOD.PIE)
				{
					SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_LOVE, weight: 50.0, tag: _RANDOM_WEIGHT);
				}
				
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_CUTTING_BOARD_5, weight: 50.0, tag: _RANDOM_WEIGHT);
				break;

			case STATE_HARDWARE.STOVE:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_STOVE_NONE, weight: 150.0, tag: _RANDOM_WEIGHT);
		
				// Only pie or pizza add STOVE_1, so any other food leaves STOVE_NONE at 150
				// against the fun-fact intro at 50.
				if (_foodItem == STATE_FOOD.PIE || _foodItem == STATE_FOOD.PIZZA)
				{
					SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_STOVE_1, weight: 50.0, tag: _RANDOM_WEIGHT);
				}
				break;
		}
		
		// This entry is added for every hardware state, so the list is never empty, even when
		// neither case above matched.
		SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO, weight: 50.0, tag: _RANDOM_WEIGHT);
	}

	/// <summary>
	/// These are defaults for subclasses. While the resolution scripts stay SCRIPT.NONE, nothing is
	/// queued after the fun-fact intro.
	/// </summary>
	protected virtual TOY_ITEM _toyItem { get { return TOY_ITEM.NONE; } }
	protected virtual STATE_FOOD _foodItem { get { return STATE_FOOD.NONE; } }
	protected virtual SCRIPT _resolutionScriptCuttingBoard { get { return SCRIPT.NONE; } }
	protected virtual SCRIPT _resolutionScriptStove { get { return SCRIPT.NONE; } }
	protected virtual SCRIPT _funFactIntroScript { get { return SCRIPT.NONE; } }
	
	private void _queueResolutionScript()
	{
		// The drawn script is queued in every case, and only the fun-fact intro leads to the
		// follow-up steps below.
		SCRIPT scriptToRun = SoltaRa.instance.random.getWeight<SCRIPT>(_RANDOM_WEIGHT);
		_world.queueScript(scriptToRun);

		switch (scriptToRun)
		{
			case SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO:
				// The resolution script is queued after the intro, and the food is sent out even
				// when no resolution script is set. Other hardware states do neither.
				switch (WorldMode.currentHardwareState)
				{
					case STATE_HARDWARE.CUTTINGBOARD:
						if (_resolutionScriptCuttingBoard != SCRIPT.NONE) { _world.queueScript(_resolutionScriptCuttingBoard); }
						_tellFoodToEnter(_world.cuttingBoard);
						break;
					case STATE_HARDWARE.STOVE:
						if (_resolutionScriptStove != SCRIPT.NONE) { _world.queueScript(_resolutionScriptStove); }
						_tellFoodToEnter(_world.stove);
						break;
				}
				break;
		}

		// The script completes whichever entry was drawn.
		_setScriptComplete();
	}

	/// <summary>
	/// By default, foods on the given hardware are removed with removeAllFoodsFling. Subclasses can
	/// override this.
	/// </summary>
	protected virtual void _tellFoodToEnter(ISubStateElement hardware)
	{
		removeAllFoodsFling(hardware);
	}

	/// <summary>
	/// When a pan or pot already sits on the current hardware, the world's cached-event flag is set
	/// before the matching branch script fires. If there is no cookware or another hardware state,
	/// nothing fires.
	/// </summary>
	protected override void _checkInitialStates()
	{
		ISubStateElement hardware = null;

		switch (WorldMode.currentHardwareState)
		{
			case STATE_HARDWARE.CUTTINGBOARD:
				hardware = _world.cuttingBoard;
				switch (hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.PAN:
						(_world as WorldFreePlay).setShouldUseCachedEvent(true);
						_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PAN);
						break;
					case STATE_COOKWARE.POT:
						(_world as WorldFreePlay).setShouldUseCachedEvent(true);
						_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_POT);
						break;
				}
				break;
			case STATE_HARDWARE.STOVE:
				hardware = _world.stove;
				switch (hardware.currentState.stateCookware)
				{
					case STATE_COOKWARE.PAN:
						(_world as WorldFreePlay).setShouldUseCachedEvent(true);
						_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_PAN);
						break;
					case STATE_COOKWARE.POT:
						(_world as WorldFreePlay).setShouldUseCachedEvent(true);
						_fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_POT);
						break;
				}
				break;
		}
	}
}
