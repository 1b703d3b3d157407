/*
 * Runs the pizza food item, made of a front and a back PizzaAnimation layer inside the food
 * container, three steam puffs, and a state machine that picks one Spine animation per state.
 * Public perform and set methods switch the state, and each handled state shows only the front
 * layer before re-rendering. When the front animation completes, PLATE_LAND advances to
 * PLATE_LAND_IDLE and three seconds of steam start. update counts the steam timer down and then
 * stops, hides and respaces the puffs. enterSlideInPepperoni slides the pizza in from x 1000
 * before playing the pepperoni animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class PizzaFood : Food
{
	public enum STATE_PIZZA
	{
		NONE,
		IDLE,
		OUTLINE_TRIANGLE,
		P_ANIMATION,
		PIZZA_SHAPE,
		PEPPERONI_ANIMATION_IDLE,
		PEPPERONI_ANIMATION,
		PLATE_IDLE,
		PLATE_LAND,
		PLATE_LAND_IDLE,
		ADD_CHEESE_IDLE,
	}

	private STATE_PIZZA _statePizza;
	private List<AnimatedElement> _steam;
	private bool _isSteaming;
	private float _steamTimer;

	public PizzaFood(WMTweener tweener, string id = "Pizza", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1, float scaleY = 1, float scaleZ = 1) : base(tweener, TOY_ITEM.PIZZA, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_shadowOffsetX = 20;
		_shadowOffsetY = 30;

		// Both layers use the same asset, with the front at z -0.01 and the back at 0.01; only the
		// front's completion events are listened to.
		_frontAnimation = new PizzaAnimation(this, "PizzaAnimation", 0, 0, -.01f, 0, 0, 0, .5f);
		_backAnimation = new PizzaAnimation(this, "PizzaAnimation", 0, 0, .01f, 0, 0, 0, .5f);
		_food.addElement(_frontAnimation);
		_food.addElement(_backAnimation);
		_frontAnimation.skeletonAnimation.state.Complete += _handleFrontAnimationComplete;

		_steam = new List<AnimatedElement>();
		// Three puffs sit at (-100,-100), (0,-200) and (100,-100), run at half speed, and stay
		// hidden until a steam call.
		AnimatedElement steam = new AnimatedElement(ASSET.Steam, "", -100, -100, -.1f, 0, 0, 0, .5f);
		addElement(steam);
		_steam.Add(steam);
		steam.setAnimationSpeed(.5f);
		steam.visible = false;

		steam = new AnimatedElement(ASSET.Steam, "", 0, -200, -.1f, 0, 0, 0, .5f);
		addElement(steam);
		_steam.Add(steam);
		steam.setAnimationSpeed(.5f);
		steam.visible = false;

		steam = new AnimatedElement(ASSET.Steam, "", 100, -100, -.1f, 0, 0, 0, .5f);
		addElement(steam);
		_steam.Add(steam);
		steam.setAnimationSpeed(.5f);
		steam.visible = false;

		steam = null;

		_isSteaming = false;
		_steamTimer = 0;

		_statePizza = STATE_PIZZA.NONE;
		_setStatePizza( STATE_PIZZA.IDLE);
	}

	public STATE_PIZZA statePizza{ get{return _statePizza;} }

	override public void dispose()
	{
		_frontAnimation.skeletonAnimation.state.Complete -= _handleFrontAnimationComplete;
		// The handler is removed and the list emptied before base disposal, and the list reference
		// is dropped only after base.dispose returns.
		_steam.Clear();

		base.dispose();
		_steam = null;
	}

	private void _setStatePizza(STATE_PIZZA state)
	{
		// Every handled state shows the front layer and hides the back one; NONE only stores the
		// state and renders.
		_statePizza = state;
		switch (_statePizza)
		{
			case PizzaFood.STATE_PIZZA.IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Pizza_Idle, 1, true, true);
				break;
			case PizzaFood.STATE_PIZZA.OUTLINE_TRIANGLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Triangle, 1, false, true);
				break;
			case PizzaFood.STATE_PIZZA.P_ANIMATION:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_letter_p, 1, false, true);
				break;
			case PizzaFood.STATE_PIZZA.PIZZA_SHAPE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
                _frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Pizza_Shapes, .5f, false, false);
				break;
			case PizzaFood.STATE_PIZZA.PEPPERONI_ANIMATION_IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Pizza_Pepperoni, 0, false, true);
				break;
			case PizzaFood.STATE_PIZZA.PEPPERONI_ANIMATION:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Pizza_Pepperoni, 1, false, true);
				break;
			case PizzaFood.STATE_PIZZA.PLATE_IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Plate_idle, 0, false, true);
				break;
			case PizzaFood.STATE_PIZZA.PLATE_LAND:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Plate_land, 1, false, true);
				break;
			case PizzaFood.STATE_PIZZA.PLATE_LAND_IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Plate_end, 0, false, true);
				// The thump plays on entering the landed pose, which the front completion handler
				// triggers at the end of PLATE_LAND.
				ConstantsLocalization.playSound(SOUND.A_thump);
				break;
			case PizzaFood.STATE_PIZZA.ADD_CHEESE_IDLE:
				_frontAnimation.visible = true;
				_backAnimation.visible = false;
				_frontAnimation.setAnimation(0, SPINE_ANIM.Pizza_Pizza_cheese_only, 0, false, false);
				break;
		}
		// Re-renders after every state change, including states that have no case.
		render();
	}

	override public void update(float dt)
	{
		// The timer only counts down while steaming with a positive timer, so a steam call with a
		// time of 0 or less leaves the puffs running.
		if (_isSteaming && _steamTimer > 0)
		{
			_steamTimer -= dt;
			if (_steamTimer <= 0)
			{
				_isSteaming = false;
				int n = _steam.Count;
				float pX = -100;
				// Walks the puffs from last to first, handing out x -100, 0 and 100: index 2 gets
				// -100, index 1 gets 0 and index 0 gets 100. Only x is reset, and each y stays as
				// the constructor set it.
				while (n > 0)
				{
					_steam[n - 1].stopAnimation();
					_steam[n - 1].visible = false;
					_steam[n - 1].x = pX;
					pX += 100;
					--n;
				}
			}
		}
		base.update(dt);
	}

	override protected void _slice()
	{
	}

	public void performOutlineTriangle()
	{
		_setStatePizza(STATE_PIZZA.OUTLINE_TRIANGLE);
	}

	public void performShape()
	{
		_setStatePizza(STATE_PIZZA.PIZZA_SHAPE);
	}

	public void performPAnimation()
	{
		visible = true;
		_setStatePizza(STATE_PIZZA.P_ANIMATION);
	}

	public void scaleOut()
	{
		_hideShadow();
		// Hides the shadow and then shrinks the inner food container, not the item itself, over
		// 0.3 s.
		_tweener.tween(_food, .3f, new Dictionary<string, float>{{"scaleX", 0}, {"scaleY", 0}}, true, EASE.EASE_QUAD_IN);
	}

	public void enterSlideInPepperoni(float x, float y, float z)
	{
		_enterType = ENTER_TYPE.SCALE_UP;
		_reset();
		_setStatePizza(STATE_PIZZA.PEPPERONI_ANIMATION_IDLE);
		// Starts at x 1000 and is tweened to the given x over 0.3 s; the parameters hide the
		// fields of the same names, hence this.
		this.x = 1000;
		this.y = y;
		this.z = z;
		visible = true;
		// Restores the shadow's stored scale and sets it to half alpha; this is skipped when there
		// is no shadow.
		if (_shadow != null)
		{
			_shadow.scaleX = _shadowScaleX;
			_shadow.scaleY = _shadowScaleY;
			_shadow.alpha = .5f;
		}
		_tweener.tween(this, .3f, new Dictionary<string, float>{{"x", x}}, true, EASE.EASE_QUAD_OUT).onComplete(_setPepperoniAnimation);
	}

	private void _setPepperoniAnimation()
	{
		_setStatePizza(STATE_PIZZA.PEPPERONI_ANIMATION);
	}

	public void setPizzaToPlateIdle()
	{
		_setStatePizza(STATE_PIZZA.PLATE_IDLE);
	}

	public void performPizzaPlateDrop()
	{
		_setStatePizza(STATE_PIZZA.PLATE_LAND);
	}

	public void performSteam(float time)
	{
		_isSteaming = true;
		_steamTimer = time;
		for (int n = _steam.Count; n > 0; --n)
		{
			_steam[n - 1].visible = true;
			_steam[n - 1].animate(ANIM.Steam_steam);
		}
	}

	public void performSliceSteam(float time)
	{
		_isSteaming = true;
		_steamTimer = time;
		// The puffs are packed closer for the slice: from last to first they get x -50, 0 and 50,
		// and all of them stop together once update runs the timer down.
		float x = -50;
		for (int n = _steam.Count; n > 0; --n)
		{
			_steam[n - 1].x = x;
			_steam[n - 1].visible = true;
			_steam[n - 1].animate(ANIM.Steam_steam);
			x += 50;
		}
	}

	private void _handleFrontAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// Reacts to the current state rather than the animation name; only the end of PLATE_LAND
		// advances, to the landed pose plus three seconds of slice steam.
		switch (_statePizza)
		{
			case PizzaFood.STATE_PIZZA.PLATE_LAND:
				_setStatePizza(STATE_PIZZA.PLATE_LAND_IDLE);
				performSliceSteam(3);
            	break;
		}
	}

	override public void idle()
	{
		// Base idle runs first, and then the pizza's own IDLE animation is set.
		base.idle();
		_setStatePizza(STATE_PIZZA.IDLE);
	}
}
