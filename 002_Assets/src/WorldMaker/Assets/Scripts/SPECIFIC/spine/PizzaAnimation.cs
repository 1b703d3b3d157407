/// <summary>
/// A Spine element for the pizza asset, used as the pizza's front and back layers. It makes itself
/// visible whenever an animation starts and plays the pop sound on a Spine event named "pop". Other
/// event names are ignored, and the base event handler is not called.
/// </summary>
public class PizzaAnimation : SpineAnimatedElement
{
	public PizzaAnimation(PizzaFood pizza, string id = "PizzaAnimation", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(ASSET.Pizza, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ){}

	override protected void _handleAnimationStart(Spine.AnimationState state, int trackIndex)
	{
		base._handleAnimationStart(state, trackIndex);
		visible = true;
	}

	override protected void _handleAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		switch (e.Data.Name)
		{
			case "pop": 
			    ConstantsLocalization.playSound(SOUND.A_pop);
				break;
		}
	}
}
