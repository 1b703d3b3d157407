/// <summary>
/// A Spine element for the broccoli asset that makes itself visible whenever an animation starts on
/// it. Its dispose and update overrides only pass through to the base, and the broccoli argument is
/// not stored.
/// </summary>
public class BroccoliAnimation : SpineAnimatedElement
{
	public BroccoliAnimation(BroccoliFood broccoli, string id = "BroccoliAnimation", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(ASSET.Broccoli, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ){}

	override public void dispose()
	{
		base.dispose();
	}

	override public void update(float dt)
	{
		base.update(dt);
	}

	override protected void _handleAnimationStart(Spine.AnimationState state, int trackIndex)
	{
		base._handleAnimationStart(state, trackIndex);
		visible = true;
	}
}
