/*
 * Spine animation for the pan asset, linked to its owning pan. When the one-shot "Heat_Start"
 * animation finishes while that pan is still heating up, it moves the pan on to sizzling.
 */
using UnityEngine;

public class PanAnimation : SpineAnimatedElement
{
	private PanCookware _pan;
	
	public PanAnimation(PanCookware pan, string id = "PanAnimation", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(ASSET.Pan, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_pan = pan;
	}

	public override void dispose()
	{
		base.dispose();
		
		_pan = null;
	}
	
	protected override void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// The finished animation is read from the track that just completed. Any animation name
		// other than "Heat_Start" is ignored.
		string animationName = state.GetCurrent(trackIndex).animation.Name;
		switch (animationName)
		{
			case "Heat_Start":
				switch(_pan.statePan)
				{
					case PanCookware.STATE_PAN.HEAT_UP:
						_pan.sizzle();
						break;
				}
				break;
		}
	}
}
