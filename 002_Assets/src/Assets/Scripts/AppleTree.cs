public class AppleTree : SpineAnimatedElement
{
	// Declarations
	private STATE_APPLE_TREE _stateAppleTree;

	// Constructor
	public AppleTree(WMTweener tweener,
		string id = "AppleTree",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.AppleTree, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateAppleTree = STATE_APPLE_TREE.NONE;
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

	// State: STATE_APPLE_TREE
	private void _setStateAppleTree(STATE_APPLE_TREE state)
	{
		_stateAppleTree = state;

		switch (_stateAppleTree)
		{
			case STATE_APPLE_TREE.GROW_APPLE:
			visible = true;
			setAnimation(0, SPINE_ANIM.AppleTree_appear, 1, false);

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
			case "apple_appear":
			//---------------------------------------------------//

			ConstantsEvent.requestAnimation(CHARACTER.APPLE, SPINE_ANIM.AppleCharacter_appear, false);

			break;

			//---------------------------------------------------//
			case "pick_apple":
			//---------------------------------------------------//

			ConstantsLocalization.playSound(SOUND.A_pluck, 0.25f, 1.0f);

			break;
		}
	}

	// Event: Request animation
	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.APPLE_TREE){ return; }
		SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM>("animation");

		switch (animation)
		{
			//-------------------------------------------------------------------------------------//
			case SPINE_ANIM.AppleTree_pick:
			//-------------------------------------------------------------------------------------//

				setAnimation(0, SPINE_ANIM.AppleTree_pick, 1, false, false);

				break;
		}
	}

	// Set [STATE_APPLE_TREE] to [GROW_APPLE]
	public void growApple()
	{
		_setStateAppleTree(STATE_APPLE_TREE.GROW_APPLE);
	}

	private enum STATE_APPLE_TREE
	{
		NONE,
		GROW_APPLE
	}
}
