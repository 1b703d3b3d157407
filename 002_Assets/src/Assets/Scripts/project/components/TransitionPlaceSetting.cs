/*
 * Drives the place-setting transition animation and reports its end points to the owning
 * ScreenTransition. When "in" finishes, it tells the screen the slide-in is complete and starts
 * the idle animation; when "out" finishes, it reports the slide-out; when "idle" finishes, it does
 * nothing.
 */
using UnityEngine;
using Spine;

public class TransitionPlaceSetting : SpineAnimatedElement
{
	private ScreenTransition _screen;
	
	public TransitionPlaceSetting(ScreenTransition screen, float x = 0, float y = 0, float z = 0) : base(ASSET.TransitionPlaceSetting, "TransitionPlaceSetting", x, y, z)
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
			// The idle animation is set only after the screen's slide-in handler has run.
			setAnimation(0, SPINE_ANIM.TransitionPlaceSetting_idle, 1, false, true);
			return;
			case "out":
			_screen.onSlideOutComplete();
			return;
			case "idle":
			return;
		}
	}
}
