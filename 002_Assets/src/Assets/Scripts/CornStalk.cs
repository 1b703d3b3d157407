public class CornStalk : SpineAnimatedElement
{
	// Declarations
	private STATE_CORN_STALK _stateCornStalk;

	// Constructor
	public CornStalk(WMTweener tweener,
		string id = "CornStalk",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.CornStalk, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateCornStalk = STATE_CORN_STALK.NONE;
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

	// State: STATE_CORN_STALK
	private void _setStateCornStalk(STATE_CORN_STALK state)
	{
		_stateCornStalk = state;

		switch (_stateCornStalk)
		{
			case STATE_CORN_STALK.GROW_CORN:
			visible = true;
			setAnimation(0, SPINE_ANIM.CornStalk_appear, 1, false);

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
			case "corn_appear":
			//---------------------------------------------------//

			ConstantsEvent.requestAnimation(CHARACTER.CORN, SPINE_ANIM.CornCharacter_appear, false);

			break;

			//---------------------------------------------------//
			case "pick_corn":
			//---------------------------------------------------//

			ConstantsLocalization.playSound(SOUND.A_pluck, 0.25f, 1.0f);

			break;
		}
	}

	// Event: Request animation
	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.CORN_STALK){ return; }
		SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM>("animation");

		switch (animation)
		{
			//-------------------------------------------------------------------------------------//
			case SPINE_ANIM.CornStalk_pick:
			//-------------------------------------------------------------------------------------//

				setAnimation(0, SPINE_ANIM.CornStalk_pick, 1, false, false);

				break;
		}
	}

	// Set [STATE_CORN_STALK] to [GROW_CORN]
	public void growCorn()
	{
		_setStateCornStalk(STATE_CORN_STALK.GROW_CORN);
	}

	private enum STATE_CORN_STALK
	{
		NONE,
		GROW_CORN
	}
}
