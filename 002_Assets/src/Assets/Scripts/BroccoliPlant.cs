public class BroccoliPlant : SpineAnimatedElement
{
	// Declarations
	private STATE_BROCCOLI_PLANT _stateBroccoliPlant;

	// Constructor
	public BroccoliPlant(WMTweener tweener,
		string id = "BroccoliPlant",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.BroccoliPlant, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateBroccoliPlant = STATE_BROCCOLI_PLANT.NONE;
	}

	public override void dispose()
	{
		base.dispose();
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

	// State: STATE_BROCCOLI_PLANT
	private void _setStateBroccoliPlant(STATE_BROCCOLI_PLANT state)
	{
		_stateBroccoliPlant = state;

		switch (_stateBroccoliPlant)
		{
			case STATE_BROCCOLI_PLANT.GROW_BROCCOLI:
			visible = true;
			setAnimation(0, SPINE_ANIM.BroccoliPlant_appear, 1, false);

			ConstantsLocalization.playSound(SOUND.A_plant_grows, 1, 1.0f);
			break;
		}
	}

	// [Spine.AnimationState] - Animation event
	protected override void _handleAnimationEvent(global::Spine.AnimationState state, int trackIndex, global::Spine.Event e)
	{
	    switch (e.Data.Name)
		{
			//---------------------------------------------------//
			case "pick_broccoli":
			//---------------------------------------------------//

			ConstantsLocalization.playSound(SOUND.A_pluck, 0.25f, 1.0f);

			break;
		}
	}

	// Event: Request animation
	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.BROCCOLI_PLANT){ return; }
		SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM>("animation");

		switch (animation)
		{
			//-------------------------------------------------------------------------------------//
			case SPINE_ANIM.BroccoliPlant_pick:
			//-------------------------------------------------------------------------------------//

				setAnimation(0, SPINE_ANIM.BroccoliPlant_pick, 1, false, false);

				break;
		}
	}

	// Set [STATE_BROCCOLI_PLANT] to [GROW_BROCCOLI]
	public void growApple()
	{
		_setStateBroccoliPlant(STATE_BROCCOLI_PLANT.GROW_BROCCOLI);
	}

	private enum STATE_BROCCOLI_PLANT
	{
		NONE,
		GROW_BROCCOLI
	}
}
