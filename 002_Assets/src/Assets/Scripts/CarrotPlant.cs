/// <summary>
/// A carrot plant as a Spine element with a private state. The state starts as NONE, and growCarrot
/// moves it to GROW_CARROT, which makes the plant visible, starts the grow animation on track 0 and
/// plays the growing sound.
/// </summary>
public class CarrotPlant : SpineAnimatedElement
{
	// Declarations
	private STATE_CARROT_PLANT _stateCarrotPlant;

	// Constructor
	public CarrotPlant(WMTweener tweener,
		string id = "CarrotPlant",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.CarrotPlant, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateCarrotPlant = STATE_CARROT_PLANT.NONE;
	}

	// State: STATE_CARROT_PLANT
	private void _setStateCarrotPlant(STATE_CARROT_PLANT state)
	{
		_stateCarrotPlant = state;

		// Only GROW_CARROT acts. There is no same-state check, so calling growCarrot again replays
		// the animation and sound.
		switch (_stateCarrotPlant)
		{
			case STATE_CARROT_PLANT.GROW_CARROT:
			visible = true;
			setAnimation(0, SPINE_ANIM.CarrotPlant_grow, 1, false);

			ConstantsLocalization.playSound(SOUND.A_plant_grows, 1, 1.0f);
			break;
		}
	}

	// Set [STATE_CARROT_PLANT] to [GROW_CARROT]
	public void growCarrot()
	{
		_setStateCarrotPlant(STATE_CARROT_PLANT.GROW_CARROT);
	}

	private enum STATE_CARROT_PLANT
	{
		NONE,
		GROW_CARROT
	}
}
