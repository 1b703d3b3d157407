/*
 * Drives a garden scene made of a background Spine animation plus a sun and a watering can, all
 * added as children of this element. A small state machine picks the background animation and
 * shows or hides the sun and can, and the public perform methods are the only way to change it.
 * The background's Complete event feeds back into that state so that rake and seeds return to
 * idle. enter and leave scale the whole group in and out with the shared tweener.
 */
using System.Collections.Generic;

public class GrowSequence : Element
{
	// PRIVATE VARIABLES
	private _STATE _state;

	private Sun _sun;
	private WateringCan _wateringCan;
	private SpineAnimatedElement _background;

	private WMTweener _tweener;

	// CONSTRUCTOR
	public GrowSequence (
		WMTweener tweener,
		float x,
		float y,
		float z
	) : base (
		ASSET.NONE,
		"GrowSequnce",
		x, y, z,
		0, 0, 0,
		1,
		0, 0, 0
	) {
		_state = _STATE.NONE;

		_tweener = tweener;

		// Assets
			_background = addElement (new SpineAnimatedElement(ASSET.SingALongGarden, "SpineAnimatedElement", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0)) as SpineAnimatedElement;
			// The sun and can are placed at small negative z offsets, different from the
			// background's and from each other.
			_sun = addElement(new Sun (_tweener, "Sun", -175, -150, -0.01f, 0, 0, 0, 1, 0, 0, 0)) as Sun;
			_wateringCan = addElement(new WateringCan (_tweener, "WateringCan", 200, 50, -0.03f, 0, 0, 0, 1, 0, 0, 0)) as WateringCan;
			
		// Listeners
			_background.skeletonAnimation.state.Complete += _handleBackgroundAnimationComplete;

		// State
			visible = false;
			render();

			performIdle ();
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		_background.skeletonAnimation.state.Complete -= _handleBackgroundAnimationComplete;

		// Tweens on the children and on this element are stopped before base.dispose so none keeps
		// driving a disposed object.
		_tweener.stop (_background);
		_tweener.stop (_sun);
		_tweener.stop (_wateringCan);
		_tweener.stop (this);

		base.dispose ();

		_sun = null;
		_wateringCan = null;
		_background = null;

		_tweener = null;
	}

	public void enter() 
	{
		visible = true;
		// Scale is zeroed so the pop-in grows from nothing.
		scale = 0;

		WMTweenUtils.easePopIn(this, _tweener, 0.3f, 0.8f, 0.8f, 0.0f);
	}

	public void leave () 
	{
		_tweener.tween(this, 0.2f, new Dictionary<string,float>()
		{   
			{ "scaleX", 0.0f },
			{ "scaleY", 0.0f }
		});
	}

	// PRIVATE METHODS
		private void _setState (_STATE state, float overrideTimescale = 1)
		{
			_state = state;
			
			// IDLE always passes a timescale of 0; the other states pass overrideTimescale, which
			// only performRake can set to anything but 1. GROW reuses the idle background and is
			// the only state that brings the sun and can in.
			switch (_state)
			{
				case _STATE.IDLE:		_background.setAnimation (0, SPINE_ANIM.SingALongGarden_idle, 0, true);									_wateringCan.leave();			_sun.leave();		break;
				case _STATE.RAKE:		_background.setAnimation (0, SPINE_ANIM.SingALongGarden_rake, overrideTimescale, true);					_wateringCan.leave();			_sun.leave();		break;
				case _STATE.SEEDS:		_background.setAnimation (0, SPINE_ANIM.SingALongGarden_seeds, overrideTimescale, true);				_wateringCan.leave();			_sun.leave();		break;
				case _STATE.GROW:		_background.setAnimation (0, SPINE_ANIM.SingALongGarden_idle, overrideTimescale, true);					_wateringCan.enter();			_sun.enter();		break;
			}
		}

	// HANDLERS
		private void _handleBackgroundAnimationComplete (Spine.AnimationState state, int trackIndex, int loop)
		{
			// Rake and seeds fall back to idle when the background reports completion; idle and
			// grow are left running.
			switch (_state)
			{	
				case _STATE.SEEDS:	_setState (_STATE.IDLE);			break;
				case _STATE.RAKE:	_setState (_STATE.IDLE);			break;
			}
		}

	// PUBLIC METHODS
		public void performSeeds () { _setState (_STATE.SEEDS); }

		public void performRake (float overrideTimescale = 1) { _setState (_STATE.RAKE, overrideTimescale); }

		public void performIdle () { _setState (_STATE.IDLE); }

		public void performGrow () { _setState (_STATE.GROW); }
	
	// CLASSES
		private enum _STATE
		{
			NONE,
			IDLE,
			RAKE,
			SEEDS,
			GROW
		}
}
