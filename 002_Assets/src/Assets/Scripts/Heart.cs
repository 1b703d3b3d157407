/*
 * A Spine heart that, on doIn, pops from a tiny scale to full size, drifts upward and sways
 * sideways while its one-shot animation plays, then hides itself when that animation completes.
 * doOut hides it at once. All motion runs on the tweener passed to the constructor.
 */
using Spine;

public class Heart : SpineAnimatedElement
{
	// PRIVATE VARIABLES
	private STATE_HEART _stateHeart;
	
	private WMTweener _tweener;
		
	// CONSTRUCTOR
	public Heart(
		WMTweener tweener,
		string id = "Heart",
		float x = 0,
		float y = 0,
		float z = 0,
		float rotX = 0,
		float rotY = 0,
		float rotZ = 0,
		float scale = 1,
		float scaleX = 0,
		float scaleY = 0,
		float scaleZ = 0)
			: base(
				ASSET.Heart,
				id,
				x,
				y,
				z,
				rotX,
				rotY,
				rotZ,
				scale,
				scaleX,
				scaleY,
				scaleZ
			) 
	{
		_tweener = tweener;

		_stateHeart = STATE_HEART.NONE;

		visible = false;
	}

	// PUBLIC METHODS
	public override void dispose()
	{
		base.dispose();

		_tweener = null;
	}

	public void primeIn() 
	{
		visible = false;
	}

	private void show()
	{
		visible = true;
	}

	public void doIn() 
	{
		scale = 0.1f;
		int floatDirection;
		// A result of 0 sways left first; any other value sways right first.
		int random = SoltaRa.instance.random.getRandomInt (0, 1);
		if (random == 0)
			floatDirection = -1;
		else
			floatDirection = 1;

		_setStateHeart (STATE_HEART.IN);

		_tweener.tween(this, 0.3f, new WMDictionary<string,float>()
			{   
				{ "scale", 1.0f }
			}, true, EASE.EASE_OUT, 0, "defaultScale");
		// Targets are fixed from the position at call time: starting at y = 300 the heart rises to
		// 200 over one second.
		_tweener.tween(this, 1, new WMDictionary<string, float>()
			{   
				{ "y", this.y - 100 }
			}, true, EASE.EASE_OUT, 0, "defaultY");	

		// Sway out and back: with x = 100 and floatDirection = -1 the first target is 90 and the
		// second 110, each over 0.45s.
		_tweener.tween (this, 0.45f, new WMDictionary<string, float>()
			{   
				{ "x", this.x + 10 * floatDirection }
			}, true, EASE.EASE_OUT, 0, "defaultX");
		_tweener.tween (this, 0.45f, new WMDictionary<string, float>()
			{   
				{ "x", this.x + 10 * (floatDirection * -1) }
			}, false, EASE.EASE_IN, 0, "defaultX");
	}
	
	public void doOut() 
	{
		_setStateHeart (STATE_HEART.OUT);
	}

	// PRIVATE METHODS
	private void _setStateHeart (STATE_HEART state)
	{
		_stateHeart = state;
		
		switch (_stateHeart)
		{
			// IN starts the non-looping heart animation; its completion is what later triggers
			// OUT.
			case STATE_HEART.IN: setAnimation(0, SPINE_ANIM.Heart_animation, 1, false); show(); break;
			case STATE_HEART.OUT:		visible = false;									break;
		}
	}

	// HANDLERS
	protected override void _handleAnimationComplete(AnimationState state, int trackIndex, int loop){

		// Completion is matched by the name of the animation on the finished track; only
		// "animation" hides the heart.
		string animationName = state.GetCurrent(trackIndex).animation.Name;

		switch(animationName) {
			case "animation": _setStateHeart (STATE_HEART.OUT); break;
		}
	}

	// CLASSES
	private enum STATE_HEART
	{
		NONE,
		IN,
		OUT
	}
}
