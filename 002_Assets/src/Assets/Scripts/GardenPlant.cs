/// <summary>
/// A plant of the garden (AppleTree, CornStalk, BroccoliPlant): it grows with its appear animation,
/// plays its pick animation when its character is asked to, and plucks on its pick event.
/// </summary>
public abstract class GardenPlant : SpineAnimatedElement
{
	// Declarations
	private readonly CHARACTER _character;
	private readonly SPINE_ANIM _appearAnimation;
	private readonly SPINE_ANIM _pickAnimation;
	private readonly string _pickEvent;

	// Constructor
	protected GardenPlant(ASSET asset, string id,
		float x, float y, float z,
		float rotX, float rotY, float rotZ,
		float scale,
		float scaleX, float scaleY, float scaleZ,
		CHARACTER character, SPINE_ANIM appearAnimation, SPINE_ANIM pickAnimation, string pickEvent)
		: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_character = character;
		_appearAnimation = appearAnimation;
		_pickAnimation = pickAnimation;
		_pickEvent = pickEvent;
	}

	// Add all listeners
	protected override void _addEventListeners()
	{
		base._addEventListeners();

		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
	}

	// Remove all listeners
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
	}

	protected void _grow()
	{
		visible = true;
		setAnimation(0, _appearAnimation, 1, false);

		ConstantsLocalization.playSound(SOUND.A_plant_grows, 1, 1.0f);
	}

	// [Spine.AnimationState] - Animation event
	protected override void _handleAnimationEvent(global::Spine.AnimationState state, int trackIndex, global::Spine.Event e)
	{
		if (e.Data.Name == _pickEvent)
		{
			ConstantsLocalization.playSound(SOUND.A_pluck, 0.25f, 1.0f);
		}
	}

	// Event: Request animation
	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER>("character") != _character){ return; }

		if (wmEvent.data.getValue<SPINE_ANIM>("animation") == _pickAnimation)
		{
			setAnimation(0, _pickAnimation, 1, false, false);
		}
	}
}
