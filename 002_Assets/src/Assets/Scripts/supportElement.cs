/*
 * Six scene elements, each driven by a private state enum and a setter that switches on it to
 * start tweens or Spine animations on track 0. Public methods pick a state, and animation-complete
 * or animation-event handlers move the state on or drive child elements. Sun and WateringCan
 * shrink away by themselves when their one-shot animation completes, and hide once the shrink
 * tween ends. WateringCan passes its Spine pour events to a child Sprinkle. ThoughtBubble builds
 * cookware and food children in its constructor and sets them going when its "in" animation
 * completes. TomatoPlant swaps animation requests with other characters through the shared
 * dispatcher.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Fades a pour effect in and out. It starts fully transparent and is driven only by startPour and
/// endPour.
/// </summary>
public class Sprinkle : AnimatedElement
{
	// Declarations
	private STATE_SPRINKLE _stateSprinkle;
	/// <summary>
	/// Tweener is passed in from outside and shared; this element only keeps a reference to it, and
	/// dispose clears that reference.
	/// </summary>
	private WMTweener _tweener;

	// Constructor
	public Sprinkle(WMTweener tweener,
		string id = "Sprinkle",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.Sprinkle, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateSprinkle = STATE_SPRINKLE.NONE;
		_tweener = tweener;
		// Starts at alpha 0 so nothing shows until the first startPour fades it in.
		alpha = 0;
	}

	public override void dispose()
	{
		base.dispose();
		_tweener = null;
	}

	// State: STATE_SPRINKLE
	private void _setStateSprinkle(STATE_SPRINKLE state)
	{
		_stateSprinkle = state;

		// OUT only fades alpha to 0 over 0.1 seconds. IN restarts the pour animation and fades
		// alpha to 1 over 0.1 seconds. NONE changes nothing.
		switch (_stateSprinkle)
		{
			case STATE_SPRINKLE.NONE:
			break;

			case STATE_SPRINKLE.OUT:
			_tweener.tween(this, 0.1f, new Dictionary<string, float>(){ {"alpha", 0}}, true, EASE.EASE_QUAD);
			break;

			case STATE_SPRINKLE.IN:
			animate(ANIM.Sprinkle_pour);
			// Alpha is forced back to 0 before the fade, so a pour that starts while the last
			// fade-out is still running still fades in from fully transparent.
			alpha = 0;
			_tweener.tween(this, 0.1f, new Dictionary<string, float>(){ {"alpha", 1}}, true, EASE.EASE_QUAD);
			break;
		}
	}

	// Set [STATE_SPRINKLE] to [IN]
	public void startPour()
	{
		_setStateSprinkle(STATE_SPRINKLE.IN);
	}

	// Set [STATE_SPRINKLE] to [OUT]
	public void endPour()
	{
		_setStateSprinkle(STATE_SPRINKLE.OUT);
	}

	private enum STATE_SPRINKLE
	{
		NONE,
		IN,
		OUT
	}
}

/// <summary>
/// Pops in by growing from scale 0 and plays the sunshine animation once. When that animation
/// completes it shrinks to 0 and hides itself.
/// </summary>
public class Sun : SpineAnimatedElement
{
	// Declarations
	private STATE_SUN _stateSun;
	private WMTweener _tweener;

	// Constructor
	public Sun(WMTweener tweener,
		string id = "Sun",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.Sun, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateSun = STATE_SUN.NONE;
		_tweener = tweener;
	}

	public override void dispose()
	{
		// Stops any scale tween still running on this element before the base teardown, so the
		// pending shrink and its completion callback do not act on a disposed element.
		_tweener.stop(this);
		base.dispose();
		_tweener = null;
	}

	// State: STATE_SUN
	private void _setStateSun(STATE_SUN state)
	{
		_stateSun = state;

		switch (_stateSun)
		{
			case STATE_SUN.NONE:
			break;

			case STATE_SUN.IN:
			// Scale is reset to 0 first, so enter always grows from nothing to 1 over 0.2 seconds,
			// even if a leave shrink was halfway done.
			scaleY = scaleX = 0;
			visible = true;
			_tweener.tween(this, 0.2f, new Dictionary<string, float>(){ {"scaleX", 1}, {"scaleY", 1}}, true, EASE.EASE_QUAD);
			setAnimation(0, SPINE_ANIM.Sun_sunshine, 1, false);
			break;

			case STATE_SUN.OUT:
			// Visible stays true while the shrink runs. _onLeaveComplete hides the element only
			// once the scale reaches 0.
			_tweener.tween(this, 0.2f, new Dictionary<string, float>(){ {"scaleX", 0}, {"scaleY", 0}}, true, EASE.EASE_QUAD).onComplete(_onLeaveComplete);
			break;
		}
	}

	// [Spine.AnimationState] - Animation complete
	protected override void _handleAnimationComplete(global::Spine.AnimationState state, int trackIndex, int loop)
	{
		// Completion is matched by the Spine animation name. "sunshine" finishing calls leave, so
		// enter leads to sunshine, then to the shrink, then to hidden without any further call.
		// Other names are ignored.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
			//---------------------------------------------------//
			case "sunshine":
			//---------------------------------------------------//
			leave();
			break;
		}
	}

	// Set [STATE_SUN] to [IN]
	public void enter()
	{
		_setStateSun(STATE_SUN.IN);
	}

	// Set [STATE_SUN] to [OUT]
	public void leave()
	{
		_setStateSun(STATE_SUN.OUT);
	}

	// Leave is done, set visible off
	private void _onLeaveComplete(params object[] parameters)
	{
		visible = false;
	}

	private enum STATE_SUN
	{
		NONE,
		IN,
		OUT
	}
}

/// <summary>
/// A thought bubble holding a pan, a pot or an open oven, and for pan and pot an optional food. The
/// bubble's "in" animation completing starts the cookware and food animations, the sounds and a
/// delayed splash.
/// </summary>
public class ThoughtBubble : SpineAnimatedElement
{
	// Declarations
	private STATE_THOUGHT_BUBBLE _stateThoughtBubble;
	/// <summary>
	/// Container for all cookware and food children, so showContents and hideContents can scale or
	/// hide them as one group.
	/// </summary>
	private Element _content;
	private WMTweener _tweener;

	/// <summary>
	/// Only the cookware field that matches _contentType is assigned by setContents; the other two
	/// stay null. _food stays null when no food is added.
	/// </summary>
	private STATE_FOOD _stateFood;
	private PanCookware _pan;
	private PotCookware _pot;
	private SpriteElement _oven;
	private Food _food;

	public enum THOUGHT_BUBBLE_CONTENT_TYPE
	{
		PAN,
		POT,
		OVEN
	}
	private THOUGHT_BUBBLE_CONTENT_TYPE _contentType;

	/// <summary>
	/// Countdown in seconds to the food splash. IDLE sets it only for a pot with food, and update
	/// fires the splash once when it reaches 0.
	/// </summary>
	private float _enterSplashTimer;

	// Constructor
	public ThoughtBubble(WMTweener tweener,
		THOUGHT_BUBBLE_CONTENT_TYPE contentType, STATE_FOOD food,
		string id = "ThoughtBubble",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.ThoughtBubble, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_tweener = tweener;
		_contentType = contentType;
		_stateFood = food;
		_stateThoughtBubble = STATE_THOUGHT_BUBBLE.NONE;

		_enterSplashTimer = 0;

		// Container is offset to (-280, -425) at z 0.1, and every child below is placed relative
		// to it.
		_content = addElement<Element>(new Element(ASSET.NONE, "Element", -280, -425, 0.1f));

		// Contents are built once here. Each further call to setContents adds another set of
		// children to the container.
		setContents();
	}

	public override void dispose()
	{
		// Tweens are stopped on both the container and the bubble, so the hideContents shrink
		// cannot call _setContentInvisible after the container reference is cleared.
		_tweener.stop(_content);
		_tweener.stop(this);
		base.dispose();

		_content = null;
		_tweener = null;

		_pan = null;
		_pot = null;
		_oven = null;

		_food = null;
	}

	// Primes the thought bubble to be closed, just to skip any animations that might be playing
	public void primeIn()
	{
		// Only hides the bubble and leaves the state unchanged. IN sets visible back to true.
		visible = false;
	}

	// Do Thought Bubble IN
	public void doIn()
	{
		_setStateThoughtBubble(STATE_THOUGHT_BUBBLE.IN);
	}

	// Do Thought Bubble OUT
	public void doOut()
	{
		_setStateThoughtBubble(STATE_THOUGHT_BUBBLE.OUT);
	}

	public void showContents()
	{
		// The container is null after dispose, so this becomes a no-op.
		if(_content != null)
		{
			// Stopping the tween first cancels a pending hideContents shrink, whose completion
			// would otherwise hide the content right after it is shown again. Scale is then
			// restored from 0.01 to 1.
			_tweener.stop(_content);
			_content.scale = 1;
			_content.visible = true;
		}
	}

	public void hideContents()
	{
		if(_content != null)
		{
			// Shrinks the container to 0.01 over 0.2 seconds, then hides it in the completion
			// callback.
			_tweener.tween(_content, 0.2f, new WMDictionary<string,float>(){ {"scale", 0.01f}}, true, EASE.EASE_QUAD_OUT).onComplete(_setContentInvisible);
		}
	}

	public void setContents()
	{
		// Cookware is placed at the container origin at z -3.
		switch(_contentType)
		{
			//-------------------------------------------------------------------------------------//
			case THOUGHT_BUBBLE_CONTENT_TYPE.PAN:
			//-------------------------------------------------------------------------------------//
			_pan = _content.addElement<PanCookware>(new PanCookware(null, _tweener, "Pan", 0, 0, -3));
			break;

			//-------------------------------------------------------------------------------------//
			case THOUGHT_BUBBLE_CONTENT_TYPE.POT:
			//-------------------------------------------------------------------------------------//
			_pot = _content.addElement<PotCookware>(new PotCookware(null, _tweener, "Pot", 0, 0, -3));
			break;

			//-------------------------------------------------------------------------------------//
			case THOUGHT_BUBBLE_CONTENT_TYPE.OVEN:
			//-------------------------------------------------------------------------------------//
			_oven = _content.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_oven_open, "Element", 50, 20, -3, 0, 0, 0, 0));
			break;
		}

		// Only pan and pot bubbles get food; the oven sprite stands alone.
		if(_contentType != THOUGHT_BUBBLE_CONTENT_TYPE.OVEN)
		{
			// Food sits at -3.01, just beyond the cookware's -3 on z, which sets the order in
			// which the two are drawn.
			float foodDepth = -3.01f;
			// Pan foods sit 40 above the pan on y; pot foods sit 500 below the pot. For example, a
			// pot at (0, 0) puts the food at (0, -500), and a pan at (0, 0) puts it at (0, 40).
			// PIE, PIZZA and NONE add no food, so _food stays null.
			switch(_stateFood)
			{
				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.APPLE:
				//-------------------------------------------------------------------------------------//
				_food = _content.addElement<AppleFood>(new AppleFood(_tweener, "Apple", _pot.x, _pot.y - 500, foodDepth));
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.BROCCOLI:
				//-------------------------------------------------------------------------------------//
				switch(_contentType)
				{
					//-------------------------------------------------------------------------------------//
					case THOUGHT_BUBBLE_CONTENT_TYPE.PAN:
					//-------------------------------------------------------------------------------------//
					_food = _content.addElement<BroccoliFood>(new BroccoliFood(_tweener, "Broccoli", _pan.x, _pan.y + 40, foodDepth));
					break;
					//-------------------------------------------------------------------------------------//
					case THOUGHT_BUBBLE_CONTENT_TYPE.POT:
					//-------------------------------------------------------------------------------------//
					_food = _content.addElement<BroccoliFood>(new BroccoliFood(_tweener, "Broccoli", _pot.x, _pot.y - 500, foodDepth));
					break;
				}

				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.BURGER:
				//-------------------------------------------------------------------------------------//
				_food = _content.addElement<BurgerFood>(new BurgerFood(_tweener, "Burger", _pot.x, _pot.y - 500, foodDepth));
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.CARROT:
				//-------------------------------------------------------------------------------------//
				switch(_contentType)
				{
					//-------------------------------------------------------------------------------------//
					case THOUGHT_BUBBLE_CONTENT_TYPE.PAN:
					//-------------------------------------------------------------------------------------//
					_food = _content.addElement<CarrotFood>(new CarrotFood(_tweener, "Carrot", _pan.x, _pan.y + 40, foodDepth, 0, 0, -25));
					break;
					//-------------------------------------------------------------------------------------//
					case THOUGHT_BUBBLE_CONTENT_TYPE.POT:
					//-------------------------------------------------------------------------------------//
					_food = _content.addElement<CarrotFood>(new CarrotFood(_tweener, "Carrot", _pot.x, _pot.y - 500, foodDepth));
					break;
				}
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.CHEESE:
				//-------------------------------------------------------------------------------------//
				_food = _content.addElement<CheeseFood>(new CheeseFood(_tweener, "Cheese", _pot.x, _pot.y - 500, foodDepth));
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.CORN:
				//-------------------------------------------------------------------------------------//
				switch(_contentType)
				{
					//-------------------------------------------------------------------------------------//
					case THOUGHT_BUBBLE_CONTENT_TYPE.PAN:
					//-------------------------------------------------------------------------------------//
					_food = _content.addElement<CornFood>(new CornFood(_tweener, "Corn", _pan.x, _pan.y + 40, foodDepth, 0, 0, -25));
					break;
					//-------------------------------------------------------------------------------------//
					case THOUGHT_BUBBLE_CONTENT_TYPE.POT:
					//-------------------------------------------------------------------------------------//
					_food = _content.addElement<CornFood>(new CornFood(_tweener, "Corn", _pot.x, _pot.y - 500, foodDepth));
					break;
				}
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.EGG:
				//-------------------------------------------------------------------------------------//
				_food = _content.addElement<EggFood>(new EggFood(_tweener, "Egg", _pot.x, _pot.y - 500, foodDepth));
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.PIE:
				//-------------------------------------------------------------------------------------//
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.PIZZA:
				//-------------------------------------------------------------------------------------//
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.TOMATO:
				//-------------------------------------------------------------------------------------//
				_food = _content.addElement<TomatoFood>(new TomatoFood(_tweener, "Tomato", _pot.x, _pot.y - 500, foodDepth));
				break;

				//-------------------------------------------------------------------------------------//
				case STATE_FOOD.NONE:
				//-------------------------------------------------------------------------------------//
				break;
			}
		}
	}

	// State: STATE_THOUGHT_BUBBLE
	private void _setStateThoughtBubble(STATE_THOUGHT_BUBBLE state)
	{
		// The shared _stateThoughtBubble field is set before the switch, so update sees the new
		// state on its next tick.
		_stateThoughtBubble = state;

		switch (_stateThoughtBubble)
		{
			case STATE_THOUGHT_BUBBLE.NONE:
			break;

			case STATE_THOUGHT_BUBBLE.IDLE:

			// IDLE is entered from the "in" animation completing. It starts the content's own
			// animation and sound, then the bubble's idle animation.
			switch(_contentType)
			{
				//-------------------------------------------------------------------------------------//
				case THOUGHT_BUBBLE_CONTENT_TYPE.PAN:
				//-------------------------------------------------------------------------------------//

				_pan.enterScaleIn(1.5f);
				// Depth is set back to -3, the value the pan was created with, after the scale-in
				// call.
				_pan.z = -3;
				_pan.sizzle();

				ConstantsLocalization.playSound(SOUND.A_fry_high, 0.75f, 1.0f, true, true);

				if(_food != null)
				{
					// The pan's food scales up in place, at its current position.
					_food.enterScaleUp(_food.x, _food.y, _food.z, 0.7f);
				}
				break;
				//-------------------------------------------------------------------------------------//
				case THOUGHT_BUBBLE_CONTENT_TYPE.POT:
				//-------------------------------------------------------------------------------------//

				_pot.enterScaleIn(1.2f);
				_pot.z = -3;
				_pot.simmer(PotCookware.POT_SKIN.WATER);

				if(_food != null)
				{
					// Pot food does not enter at once. The splash waits 0.5 seconds and is fired
					// from update.
					_enterSplashTimer = 0.5f;
				}
				break;
				//-------------------------------------------------------------------------------------//
				case THOUGHT_BUBBLE_CONTENT_TYPE.OVEN:
				//-------------------------------------------------------------------------------------//
				WMTweenUtils.easePopIn(_oven, _tweener, 1, 2.5f, 0.4f, 0);

				// The oven pops in through the shared tween helper, and an oven ring sound plays.
				ConstantsLocalization.playSound(SOUND.A_oven_ring, 0.45f, 1.0f);

				break;
			}

			// The idle animation plays on track 0 in every content case, after that case's own
			// setup.
			setAnimation(0, SPINE_ANIM.ThoughtBubble_idle, 1, false);
			break;

			case STATE_THOUGHT_BUBBLE.IN:
			// Visible is set first because primeIn may have hidden the bubble. showContents then
			// brings back the container's full scale and visibility.
			visible = true;
			setAnimation(0, SPINE_ANIM.ThoughtBubble_in, 1, false);
			showContents();
			break;

			case STATE_THOUGHT_BUBBLE.OUT:
			// Plays the out animation, stops the low fry and low boil clips on the shared sound
			// player, then shrinks the contents away.
			setAnimation(0, SPINE_ANIM.ThoughtBubble_out, 1, false);

			SoltaRa.instance.sound.stopClip(SOUND.A_fry_low);
			SoltaRa.instance.sound.stopClip(SOUND.A_boil_low);

			hideContents();
			break;
		}
	}

	// [Update] tick.
	public override void update(float dt)
	{
		// Base update runs first, before the state-specific timers.
		base.update(dt);

		switch (_stateThoughtBubble)
		{
			//-------------------------------------------------------------------------------------//
			case STATE_THOUGHT_BUBBLE.IDLE:
			//-------------------------------------------------------------------------------------//

			// Timers
			if(_enterSplashTimer > 0)
			{
				// Time only counts down while the state is IDLE; in any other state the remaining
				// time is kept as it is. For example, at 0.5 seconds with dt 0.016 the splash
				// fires on the 32nd tick, and the outer check stops it from firing again.
				_enterSplashTimer -= dt;
				if(_enterSplashTimer <= 0)
				{
					// _food is not null here, because the timer is only set above 0 when food
					// exists.
					_food.enterSplashThoughtBubble(0, 500);
				}
			}

			break;

			//-------------------------------------------------------------------------------------//
			default:
			//-------------------------------------------------------------------------------------//
			break;
		}
	}

	// [Spine.AnimationState] - Animation complete
	protected override void _handleAnimationComplete(global::Spine.AnimationState state, int trackIndex, int loop)
	{
		// "in" finishing moves the bubble to IDLE. "out" finishing changes nothing, so the state
		// stays OUT and the bubble stays visible.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
			//---------------------------------------------------//
			case "out":
			//---------------------------------------------------//
			break;

			//---------------------------------------------------//
			case "in":
			//---------------------------------------------------//
			_setStateThoughtBubble(STATE_THOUGHT_BUBBLE.IDLE);
			break;
		}
	}

	/// <summary>
	/// Completion callback of the hideContents shrink tween.
	/// </summary>
	private void _setContentInvisible()
	{
		_content.visible = false;
	}

	private enum STATE_THOUGHT_BUBBLE
	{
		NONE,
		IDLE,
		IN,
		OUT
	}
}

/// <summary>
/// A thought bubble for guessing. It holds a sprite and a question-mark Letter that show and hide
/// together with the bubble's in and out states.
/// </summary>
public class ThoughtBubbleGuess : SpineAnimatedElement
{
	// Declarations
	private STATE_THOUGHT_BUBBLE _stateThoughtBubble;
	private SpriteElement _content;
	private Letter _questionMark;
	private WMTweener _tweener;

	// Constructor
	public ThoughtBubbleGuess(WMTweener tweener,
		string id = "ThoughtBubble",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.ThoughtBubble, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_tweener = tweener;
		_stateThoughtBubble = STATE_THOUGHT_BUBBLE.NONE;

		// Sprite starts with SPRITE.NONE and is filled in by showContents. It sits at (-300,
		// -420), the same offset showQuestionMark passes for the letter.
		_content = addElement<SpriteElement>(new SpriteElement(ASSET.BasicSprite, SPRITE.NONE, "Element", -300, -420, -0.1f));
		_questionMark = addElement<Letter>(new Letter(_tweener, "Letter", 0, 0, -0.2f));
		// The question mark stays hidden until IN calls its enter.
		_questionMark.visible = false;
	}

	public override void dispose()
	{
		base.dispose();

		_content = null;
		_questionMark = null;
		_tweener = null;
	}

	// Primes the thought bubble to be closed, just to skip any animations that might be playing
	public void primeIn()
	{
		visible = false;
	}

	// Do Thought Bubble IN
	public void doIn()
	{
		_setStateThoughtBubble(STATE_THOUGHT_BUBBLE.IN);
	}

	// Do Thought Bubble OUT
	public void doOut()
	{
		_setStateThoughtBubble(STATE_THOUGHT_BUBBLE.OUT);
	}

	public void showContents(SPRITE sprite)
	{
		// The sprite is set before the element is made visible, so the previous sprite never shows
		// for a frame.
		_content.setSprite(sprite);
		_content.visible = true;
	}

	public void hideContents()
	{
		_content.visible = false;
	}

	public void showQuestionMark()
	{
		_questionMark.enter("letter_questionmark", -300, -420);
	}

	public void hideQuestionMark()
	{
		_questionMark.leave();
	}

	// State: STATE_THOUGHT_BUBBLE
	private void _setStateThoughtBubble(STATE_THOUGHT_BUBBLE state)
	{
		_stateThoughtBubble = state;

		switch (_stateThoughtBubble)
		{
			case STATE_THOUGHT_BUBBLE.NONE:
			break;

			case STATE_THOUGHT_BUBBLE.IDLE:
			setAnimation(0, SPINE_ANIM.ThoughtBubble_idle, 1, false);
			break;

			// IN always shows the lt_k_board sprite together with the question mark.
			case STATE_THOUGHT_BUBBLE.IN:
			visible = true;
			setAnimation(0, SPINE_ANIM.ThoughtBubble_in, 1, false);
			showQuestionMark();
			showContents(SPRITE.lt_k_board);
			break;

			// Unlike ThoughtBubble, the contents are hidden at once, with no shrink tween, while
			// the out animation plays.
			case STATE_THOUGHT_BUBBLE.OUT:
			setAnimation(0, SPINE_ANIM.ThoughtBubble_out, 1, false);
			hideQuestionMark();
			hideContents();
			break;
		}
	}

	// [Spine.AnimationState] - Animation complete
	protected override void _handleAnimationComplete(global::Spine.AnimationState state, int trackIndex, int loop)
	{
		// "in" finishing moves the bubble to IDLE and plays the idle animation. "out" finishing
		// changes nothing.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
			//---------------------------------------------------//
			case "out":
			//---------------------------------------------------//
			break;

			//---------------------------------------------------//
			case "in":
			//---------------------------------------------------//
			_setStateThoughtBubble(STATE_THOUGHT_BUBBLE.IDLE);
			break;
		}
	}

	private enum STATE_THOUGHT_BUBBLE
	{
		NONE,
		IDLE,
		IN,
		OUT
	}
}

/// <summary>
/// A plant with two grow animations. Its animation events ask for the tomato character's appear
/// animation, and it answers pick requests from the shared dispatcher.
/// </summary>
public class TomatoPlant : SpineAnimatedElement
{
	// Declarations
	private STATE_TOMATO_PLANT _stateTomatoPlant;

	// Constructor
	public TomatoPlant(WMTweener tweener,
		string id = "TomatoPlant",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.TomatoPlant, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateTomatoPlant = STATE_TOMATO_PLANT.NONE;
	}

	public override void dispose()
	{
		base.dispose();
	}

	// Add all listeners
	protected override void _addEventListeners()
	{
		base._addEventListeners();

		// Subscribes to the shared dispatcher. The same handler reference is removed in
		// _removeEventListeners, which is what unsubscribes it.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
	}

	// Remove all listeners
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.REQUEST_ANIMATION, _onEventRequestAnimation);
	}

	// State: STATE_TOMATO_PLANT
	private void _setStateTomatoPlant(STATE_TOMATO_PLANT state)
	{
		// NONE has no case, so setting it only updates the field.
		_stateTomatoPlant = state;

		switch (_stateTomatoPlant)
		{
			case STATE_TOMATO_PLANT.GROW:
			// Both grow states make the plant visible, play their grow animation once on track 0
			// and play the same plant-grows sound.
			visible = true;
			setAnimation(0, SPINE_ANIM.TomatoPlant_grow, 1, false);

			ConstantsLocalization.playSound(SOUND.A_plant_grows, 1, 1.0f);
			break;

			case STATE_TOMATO_PLANT.GROW_TOMATO:
			visible = true;
			setAnimation(0, SPINE_ANIM.TomatoPlant_grow_2, 1, false);

			ConstantsLocalization.playSound(SOUND.A_plant_grows, 1, 1.0f);
			break;
		}
	}

	// [Spine.AnimationState] - Animation event
	protected override void _handleAnimationEvent(global::Spine.AnimationState state, int trackIndex, global::Spine.Event e)
	{
	    // Events are keyed by name on the Spine timeline. "tomato_appear" asks the tomato
	    // character, through the shared event helper, to play its appear animation. "pick_tomato"
	    // plays the pluck sound. Other names are ignored.
	    switch (e.Data.Name)
		{
			//---------------------------------------------------//
			case "tomato_appear":
			//---------------------------------------------------//

			ConstantsEvent.requestAnimation(CHARACTER.TOMATO, SPINE_ANIM.TomatoCharacter_appear, false);

			break;

			//---------------------------------------------------//
			case "pick_tomato":
			//---------------------------------------------------//

			ConstantsLocalization.playSound(SOUND.A_pluck, 0.25f, 1.0f);

			break;
		}
	}

	// Event: Request animation
	private void _onEventRequestAnimation(WMEvent wmEvent)
	{
		// Every listener gets every animation request, so requests meant for any other character
		// return at once.
		if (wmEvent.data.getValue<CHARACTER>("character") != CHARACTER.TOMATO_PLANT){ return; }
		SPINE_ANIM animation = wmEvent.data.getValue<SPINE_ANIM>("animation");

		// Only TomatoPlant_pick is handled; any other requested animation is ignored.
		switch (animation)
		{
			//-------------------------------------------------------------------------------------//
			case SPINE_ANIM.TomatoPlant_pick:
			//-------------------------------------------------------------------------------------//

				setAnimation(0, SPINE_ANIM.TomatoPlant_pick, 1, false, false);

				break;
		}
	}

	// Set [STATE_TOMATO_PLANT] to [GROW]
	public void grow()
	{
		_setStateTomatoPlant(STATE_TOMATO_PLANT.GROW);
	}

	// Set [STATE_TOMATO_PLANT] to [GROW_TOMATO]
	public void growTomato()
	{
		_setStateTomatoPlant(STATE_TOMATO_PLANT.GROW_TOMATO);
	}

	private enum STATE_TOMATO_PLANT
	{
		NONE,
		GROW,
		GROW_TOMATO
	}
}

/// <summary>
/// Scales in, plays a single pour animation and scales out when it completes, like Sun. Its Spine
/// pour events drive the child Sprinkle's fade.
/// </summary>
public class WateringCan : SpineAnimatedElement
{
	// Declarations
	private STATE_WATERING_CAN _stateWateringCan;
	private WMTweener _tweener;

	private Sprinkle _sprinkle;

	// Constructor
	public WateringCan(WMTweener tweener,
		string id = "WateringCan",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.WateringCan, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_stateWateringCan = STATE_WATERING_CAN.NONE;
		_tweener = tweener;
		// Sprinkle is placed at (-170, 70), at z -0.01 just off the can's z of 0, at scale 0.5,
		// and shares this can's tweener.
		_sprinkle = addElement<Sprinkle>(new Sprinkle(_tweener, "Sprinkle", -170, 70, -0.01f, 0, 0, 0, 0.5f));
	}

	public override void dispose()
	{
		// Stops the can's scale tween before teardown, so the leave completion does not fire on a
		// disposed element.
		_tweener.stop(this);
		base.dispose();
		_tweener = null;
		_sprinkle = null;
	}

	// State: STATE_WATERING_CAN
	private void _setStateWateringCan(STATE_WATERING_CAN state)
	{
		_stateWateringCan = state;

		switch (_stateWateringCan)
		{
			case STATE_WATERING_CAN.NONE:
			break;

			case STATE_WATERING_CAN.IN:
			// Scale is reset to 0 so entering always grows from nothing to 1 over 0.2 seconds.
			scaleY = scaleX = 0;
			visible = true;
			_tweener.tween(this, 0.2f, new Dictionary<string, float>(){ {"scaleX", 1}, {"scaleY", 1}}, true, EASE.EASE_QUAD);
			setAnimation(0, SPINE_ANIM.WateringCan_pour, 1, false);
			break;

			case STATE_WATERING_CAN.OUT:
			// The can stays visible while it shrinks. _onLeaveComplete hides it once the scale
			// reaches 0.
			_tweener.tween(this, 0.2f, new Dictionary<string, float>(){ {"scaleX", 0}, {"scaleY", 0}}, true, EASE.EASE_QUAD).onComplete(_onLeaveComplete);
			break;
		}
	}

	// [Spine.AnimationState] - Animation complete
	protected override void _handleAnimationComplete(global::Spine.AnimationState state, int trackIndex, int loop)
	{
		// "pour" finishing calls leave, so one enter runs the whole pour and then the exit.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
			//---------------------------------------------------//
			case "pour":
			//---------------------------------------------------//
			leave();
			break;
		}
	}

	// [Spine.AnimationState] - Animation event
	protected override void _handleAnimationEvent(global::Spine.AnimationState state, int trackIndex, global::Spine.Event e)
	{
	    // Keyed events inside the pour animation set when the sprinkle fades in and out, so the
	    // water matches the tilt of the can.
	    switch (e.Data.Name)
		{
			//---------------------------------------------------//
			case "pour_start":
			//---------------------------------------------------//
			_sprinkle.startPour();
			break;

			//---------------------------------------------------//
			case "pour_end":
			//---------------------------------------------------//
			_sprinkle.endPour();
			break;
		}
	}

	// Set [STATE_WATERING_CAN] to [IN]
	public void enter()
	{
		_setStateWateringCan(STATE_WATERING_CAN.IN);
	}

	// Set [STATE_WATERING_CAN] to [OUT]
	public void leave()
	{
		_setStateWateringCan(STATE_WATERING_CAN.OUT);
	}

	// Leave is done, set visible off
	private void _onLeaveComplete(params object[] parameters)
	{
		visible = false;
	}

	private enum STATE_WATERING_CAN
	{
		NONE,
		IN,
		OUT
	}
}
