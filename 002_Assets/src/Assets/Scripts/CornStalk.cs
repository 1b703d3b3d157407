/// <summary>
/// A corn stalk plant. Its base gets the stalk's asset, character, appear and pick animations and
/// the "pick_corn" name. The "corn_appear" animation event also requests the corn character's
/// appear animation, and growCorn just runs the base _grow.
/// </summary>
public class CornStalk : GardenPlant
{
	// Constructor
	public CornStalk(WMTweener tweener,
		string id = "CornStalk",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.CornStalk, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ,
			CHARACTER.CORN_STALK, SPINE_ANIM.CornStalk_appear, SPINE_ANIM.CornStalk_pick, "pick_corn")
	{
	}

	// [Spine.AnimationState] - Animation event: its corn appears from it
	protected override void _handleAnimationEvent(global::Spine.AnimationState state, int trackIndex, global::Spine.Event e)
	{
		if (e.Data.Name == "corn_appear")
		{
			ConstantsEvent.requestAnimation(CHARACTER.CORN, SPINE_ANIM.CornCharacter_appear, false);
		}
		// Every event, corn_appear included, still reaches the base handler.
		base._handleAnimationEvent(state, trackIndex, e);
	}

	public void growCorn()
	{
		_grow();
	}
}
