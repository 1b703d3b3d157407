/// <summary>
/// Runs the pot-on-cutting-board step of free play by giving the combo-cookware base the cutting
/// board and pot identities and voice settings, and by routing toy events to the next script.
/// Cutting board events decide what follows when the pot is lifted or a pan is placed; stove-top
/// attach events start a food intro or a stove cookware branch. Cutting board branches queue a
/// script and mark this one complete, while stove food intros go through _checkPrimedAndFire and
/// return early. Every path that does not return hands the event on to the base handler.
/// </summary>
public class ScriptFreePlayCuttingBoardPot : ScriptFreePlayComboCookwareBase
{
	public ScriptFreePlayCuttingBoardPot(WorldMode pWorld) : base(pWorld)
	{
	}
	protected override STATE_HARDWARE _stateHardware
	{
		get
		{
			return STATE_HARDWARE.CUTTINGBOARD;
		}
	}
	protected override TOY_SENDER _senderHardware
	{
		get
		{
			return TOY_SENDER.CUTTING_BOARD;
		}
	}
	protected override STATE_COOKWARE _stateCookware
	{
		get
		{
			return STATE_COOKWARE.POT;
		}
	}
	protected override TOY_ITEM _itemCookware
	{
		get
		{
			return TOY_ITEM.POT;
		}
	}
	/// <summary>
	/// Entry voice line handed to the combo-cookware base.
	/// </summary>
	protected override SOUND _voEnterLine
	{
		get
		{
			return SOUND.VO_180;
		}
	}
	/// <summary>
	/// The food voice line is supplied as a Spine animation value rather than a SOUND; the base
	/// decides how it is used.
	/// </summary>
	protected override SPINE_ANIM _voFoodLine
	{
		get
		{
			return SPINE_ANIM.CarrotGameplayCharacter_VO_044;
		}
	}
	protected override bool _repeatVoFoodLine
	{
		get
		{
			return false;
		}
	}
	/// <summary>
	/// Dispatches on the sender first, then the event, and reads the live cookware and food state
	/// of the cutting board or stove rather than the toy item alone, so the same event can lead to
	/// different scripts.
	/// </summary>
	protected override void _handleScriptStepItem(TOY_SENDER toySender, TOY_ITEM toyItem, TOY_EVENT toyEvent, float value)
	{
		switch (toySender)
		{
		case TOY_SENDER.CUTTING_BOARD:
			switch (toyEvent)
			{
			case TOY_EVENT.DETACHED:
				if (toyItem == TOY_ITEM.POT)
				{
					// Once the pot is off, the cookware still on the board picks the branch; any
					// cookware state other than NONE or PAN, such as POT, queues nothing here and
					// only reaches the base handler.
					switch (_world.cuttingBoard.currentState.stateCookware)
					{
					case STATE_COOKWARE.NONE:
						// With no cookware left, the food on the board picks its branch: a carrot
						// there queues the carrot branch and completes this script, and an empty
						// board (NONE) goes back to the branching start. A food value without a
						// case queues nothing.
						switch (_world.cuttingBoard.currentState.stateFood)
						{
						case STATE_FOOD.APPLE:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.BROCCOLI:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.BURGER:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_HAMBURGER_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.CARROT:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CARROT_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.CHEESE:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CHEESE_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.CORN:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CORN_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.EGG:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_EGG_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.PIE:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIE_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.PIZZA:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIZZA_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.TOMATO:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_BRANCH);
							_setScriptComplete();
							break;
						case STATE_FOOD.NONE:
							_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_BRANCHING_START);
							_setScriptComplete();
							break;
						}
						break;
					case STATE_COOKWARE.PAN:
						_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PAN);
						_setScriptComplete();
						break;
					}
				}
				break;
			// Placing a pan on the board goes straight to the pan script; attaching any other item
			// here does nothing beyond the base call.
			case TOY_EVENT.ATTACHED:
				if (toyItem == TOY_ITEM.PAN)
				{
					_world.queueScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PAN);
					_setScriptComplete();
				}
				break;
			}
			break;
		case TOY_SENDER.STOVE_TOP:
			// Only attach events on the stove are handled; detaches fall through to the base.
			if (toyEvent == TOY_EVENT.ATTACHED)
			{
				switch (_world.stove.currentState.stateCookware)
				{
				// With an empty stove, a food item goes through _checkPrimedAndFire with its food
				// state and intro script, then returns so the base handler never sees that event;
				// pot and pan fire their stove branch and still reach the base.
				case STATE_COOKWARE.NONE:
					switch (toyItem)
					{
					case TOY_ITEM.CORN:
						this._checkPrimedAndFire(toySender, STATE_FOOD.CORN, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CORN);
						return;
					case TOY_ITEM.BURGER:
						this._checkPrimedAndFire(toySender, STATE_FOOD.BURGER, SCRIPT.SCRIPT_FREE_PLAY_INTRO_HAMBURGER);
						return;
					case TOY_ITEM.TOMATO:
						this._checkPrimedAndFire(toySender, STATE_FOOD.TOMATO, SCRIPT.SCRIPT_FREE_PLAY_INTRO_TOMATO);
						return;
					case TOY_ITEM.CHEESE:
						this._checkPrimedAndFire(toySender, STATE_FOOD.CHEESE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CHEESE);
						return;
					case TOY_ITEM.EGG:
						this._checkPrimedAndFire(toySender, STATE_FOOD.EGG, SCRIPT.SCRIPT_FREE_PLAY_INTRO_EGG);
						return;
					case TOY_ITEM.PIZZA:
						this._checkPrimedAndFire(toySender, STATE_FOOD.PIZZA, SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIZZA);
						return;
					case TOY_ITEM.PIE:
						this._checkPrimedAndFire(toySender, STATE_FOOD.PIE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIE);
						return;
					case TOY_ITEM.APPLE:
						this._checkPrimedAndFire(toySender, STATE_FOOD.APPLE, SCRIPT.SCRIPT_FREE_PLAY_INTRO_APPLE);
						return;
					case TOY_ITEM.CARROT:
						this._checkPrimedAndFire(toySender, STATE_FOOD.CARROT, SCRIPT.SCRIPT_FREE_PLAY_INTRO_CARROT);
						return;
					case TOY_ITEM.BROCCOLI:
						this._checkPrimedAndFire(toySender, STATE_FOOD.BROCCOLI, SCRIPT.SCRIPT_FREE_PLAY_INTRO_BROCCOLI);
						return;
					case TOY_ITEM.POT:
						this._fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_POT);
						break;
					case TOY_ITEM.PAN:
						this._fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_PAN);
						break;
					}
					break;
				// Cookware already on the stove wins over the attached item: a pan or pot there
				// fires its own stove branch whatever was placed.
				case STATE_COOKWARE.PAN:
					this._fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_PAN);
					break;
				case STATE_COOKWARE.POT:
					this._fireBranchScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_POT);
					break;
				}
			}
			break;
		}
		// Reached by every path except the stove food intros, including after a script has been
		// queued and this one completed.
		base._handleScriptStepItem(toySender, toyItem, toyEvent, value);
	}
}
