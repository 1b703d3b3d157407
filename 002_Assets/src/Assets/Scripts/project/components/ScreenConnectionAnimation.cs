/*
 * Plays the connection-screen Spine animation. When its "wiggle" animation finishes on any track,
 * it dispatches the FLOW.CLOSE_CONNECTION flow event; any other animation that finishes gets only
 * the base handling.
 */
using UnityEngine;
using Spine;

public class ScreenConnectionAnimation : SpineAnimatedElement
{
	// CONSTRUCTOR ====================================================================================
	public ScreenConnectionAnimation(
		float x = 0,
		float y = 0,
		float z = 0
	) : base(ASSET.ConnectionScreen, "ScreenConnectionAnimation", x, y, z, 0, 0, 0, 1, 0, 0, 0) {

    }

	// PRIVATE/PROTECTED METHODS ======================================================================
	protected override void _handleAnimationComplete(AnimationState state, int trackIndex, int loop)
	{
		base._handleAnimationComplete(state, trackIndex, loop);
		switch (state.GetCurrent(trackIndex).Animation.Name)
		{
		case "wiggle":
			ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_CONNECTION);
			return;
		}
	}
}
