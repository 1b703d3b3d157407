/// <summary>
/// Picks one fun-fact intro script at random for the food on the active hardware and queues it. In
/// one pass, the constructor opens a named weight group and fills it from the cutting board's or
/// stove's current food, depending on the current hardware state. It then draws one script and
/// marks itself complete. The start, add and draw calls find the same group only through the shared
/// key, so all three must use that string.
/// </summary>
public class ScriptFreePlayFunFactIntro : ScriptFreePlayBranchingStart
{
	// LOCALS
	private SCRIPT _resolutionScript;

	// CONSTANTS
	protected const string _RANDOM_WEIGHT = "script_ff_weight";

	public ScriptFreePlayFunFactIntro(WorldMode pWorld) : base(pWorld)
	{
		// A base constructor that already completed skips the whole draw, so no weight group is
		// opened.
		if(isComplete)
		{
			return;
		}

		// Opens the group ahead of the addWeight calls and the draw that name it.
		SoltaRa.instance.random.startWeight(_RANDOM_WEIGHT);

		_buildRandomList();
		_queueFFScript();
	}

	/// <summary>
	/// Only the cutting-board and stove hardware states add weights. Under any other state the
	/// group stays empty.
	/// </summary>
	private void _buildRandomList()
	{
		// Add random elements with equal weight
		switch (WorldMode.currentHardwareState)
		{
			case STATE_HARDWARE.CUTTINGBOARD:

				_addWeightsForHardware(_world.cuttingBoard);
				break;

			case STATE_HARDWARE.STOVE:

				_addWeightsForHardware(_world.stove);
				break;
		}
	}

	private void _addWeightsForHardware(ISubStateElement hardware)
	{
		// Every food adds its scripts with the same weight of 100, so none is favoured. Apple's
		// four entries each get a quarter of the 400 total, and a burger's two each get half of
		// 200. Foods without a case, such as NONE, add nothing.
		switch (hardware.currentState.stateFood)
		{
			case STATE_FOOD.APPLE:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_2, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_3, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_4, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.BROCCOLI:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_2, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_3, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_4, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.BURGER:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_HAMBURGER_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_HAMBURGER_2, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.CARROT:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_2, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_3, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_4, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.CHEESE:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CHEESE_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CHEESE_2, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.CORN:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CORN_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CORN_2, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CORN_4, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.EGG:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_EGG_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_EGG_2, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.PIE:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIE_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIE_2, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.PIZZA:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIZZA_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIZZA_2, 100, _RANDOM_WEIGHT);
				break;

			case STATE_FOOD.TOMATO:
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_1, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_2, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_3, 100, _RANDOM_WEIGHT);
				SoltaRa.instance.random.addWeight(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_4, 100, _RANDOM_WEIGHT);
				break;
		}
	}

	private void _queueFFScript()
	{
		// The draw is typed as SCRIPT. A NONE result queues nothing, but _setScriptComplete still
		// runs either way.
		SCRIPT script = SoltaRa.instance.random.getWeight<SCRIPT>(_RANDOM_WEIGHT);
		if (script != SCRIPT.NONE)
		{
			_world.queueScript(script);
		}

		_setScriptComplete();
	}
}
