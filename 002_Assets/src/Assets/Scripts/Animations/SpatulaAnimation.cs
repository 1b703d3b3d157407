/*
 * Wraps the Spatula Spine asset as an animated element, passing the placement, rotation and scale
 * arguments to the base constructor. Dispose and update defer to the base class. When an animation
 * finishes, the handler reads the name of the animation on the finished track and, for "Standard
 * Cut", raises the item-action-complete event for the knife before the base handling runs.
 */
using Spine.Unity;

using System.Collections.Generic;
using Spine;

public class SpatulaAnimation : SpineAnimatedElement 
{
	//--------------------------------------
	// MEMBERS
	//--------------------------------------
	
	//--------------------------------------
	// CONSTRUCTOR
	//--------------------------------------
	
	public SpatulaAnimation(string id = "SpatulaAnimation", float x = 0, float y = 0, float z = 0,
	                          float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0,
	                          float scaleY = 0, float scaleZ = 0) :
		base(ASSET.Spatula, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		
	}
	
	//--------------------------------------
	// DISPOSE
	//--------------------------------------
	
	public override void dispose()
	{
		base.dispose();
	}
	
	//--------------------------------------
	// PUBLIC METHODS
	//--------------------------------------
	
	public override void update(float dt)
	{
		base.update(dt);
	}
	
	//--------------------------------------
	// PRIVATE METHODS
	//--------------------------------------
	
	protected override void _handleAnimationComplete(AnimationState state, int trackIndex, int loop)
	{
		// The name is taken from the current entry of the track that just completed, so each track
		// is matched separately.
		switch(state.GetCurrent(trackIndex).Animation.Name)
		{

		case "Standard Cut":
			ConstantsEvent.itemActionComplete(TOY_ITEM.KNIFE);
			
			break;

		}
		
		// This runs after the switch for every completed animation, whether or not its name
		// matched a case.
		base._handleAnimationComplete(state,trackIndex,loop);
	}
	
}
