/*
 * Drives the sandwich transition animation and reports its end points to the owning
 * ScreenTransition. When "in" finishes, it tells the screen the slide-in is complete and switches
 * to idle; when "out" finishes, it reports the slide-out; when "idle" finishes, it does nothing.
 */
using UnityEngine;
using Spine;

public class TransitionSandwich : SpineAnimatedElement
{
	private ScreenTransition _screen;
	
	public TransitionSandwich(ScreenTransition screen, float x = 0, float y = 0, float z = 0) : base(ASSET.TransitionSandwich, "TransitionSandwich", x, y, z)
	{
		_screen = screen;
	}
	
	public override void dispose()
	{
		base.dispose();
		
		_screen = null;
	}
	
	protected override void _handleAnimationComplete(AnimationState state, int trackIndex, int loop)
	{
		base._handleAnimationComplete(state, trackIndex, loop);
		switch (state.GetCurrent (trackIndex).Animation.Name) 
		{
			case "in":
			_screen.onSlideInComplete();
			// The idle animation starts only after the screen's slide-in handler has returned.
			setAnimation (0, SPINE_ANIM.TransitionSandwich_idle, 1, false, true);
			return;
			case "out":
			_screen.onSlideOutComplete();
			return;
			case "idle":
			return;
		}
	}
}
