/// <summary>
/// An apple tree plant. Its base gets the tree's asset, character, appear and pick animations and
/// the "pick_apple" name. The "apple_appear" animation event also requests the apple character's
/// appear animation, and growApple just runs the base _grow.
/// </summary>
public class AppleTree : GardenPlant
{
	// Constructor
	public AppleTree(WMTweener tweener,
		string id = "AppleTree",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.AppleTree, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ,
			CHARACTER.APPLE_TREE, SPINE_ANIM.AppleTree_appear, SPINE_ANIM.AppleTree_pick, "pick_apple")
	{
	}

	// [Spine.AnimationState] - Animation event: its apple appears from it
	protected override void _handleAnimationEvent(global::Spine.AnimationState state, int trackIndex, global::Spine.Event e)
	{
		if (e.Data.Name == "apple_appear")
		{
			ConstantsEvent.requestAnimation(CHARACTER.APPLE, SPINE_ANIM.AppleCharacter_appear, false);
		}
		// Every event, apple_appear included, still reaches the base handler.
		base._handleAnimationEvent(state, trackIndex, e);
	}

	public void growApple()
	{
		_grow();
	}
}
