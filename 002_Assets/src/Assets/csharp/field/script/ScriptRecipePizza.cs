/*
 * Drives a three-step pizza recipe page: place the pizza on the cutting board, open the oven door,
 * then place the pizza on the cutting board again. Unlike the stove pages, _update also checks
 * _scriptState, so one _timer drives both the start and the finish phase of each step, and the
 * action on expiry depends on which phase set it. Step 1 runs a 6 s bake that turns on the world
 * timer and HUD timer, with a second countdown, _voTimer, for a clip partway through. Tween
 * callbacks play thump sounds, and for step 0 they start the timer that ends the step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptRecipePizza : ScriptRecipeBase
{
	private Element 				_container;
	private PizzaFood 				_pizza;
	private SpriteElement			_cuttingboard;
	private Kitchen					_kitchen;
	private SpriteElement			_piePan;
	/// <summary>
	/// Seconds until _update acts; which action runs depends on both _currentRecipeStep and
	/// _scriptState.
	/// </summary>
	private float					_timer;
	/// <summary>
	/// Separate countdown for the mid-bake clip, set only when the bake starts.
	/// </summary>
	private float					_voTimer;
	/// <summary>
	/// Set when the bake starts and never cleared here, so in step 1 the second FINISH_STEP expiry
	/// advances instead of starting another bake.
	/// </summary>
	private bool					_isPizzaBaking;
	
	//__________________________________________________________________________________________________
	public ScriptRecipePizza(WorldMode pWorld) : base(pWorld)
	{
		_timer = 0;
		_voTimer = 0;
		_isPizzaBaking = false;

		_container = _recipeBook.rightPage.addElement<Element>(new Element(ASSET.NONE, "Container", 75, 0,0					,0,0,0		,1,0,0,0));

		_blueBG = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.bluesoft, "Element", 5,-30,-0.1f		,0,0,0		,1.2f,0,0,0));

		_cuttingboard = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_board, "Element",0,0,-1	,0,0,0		,1,0,0,0));

		_pizza = _container.addElement<PizzaFood>(new PizzaFood(_world.getTweener(), "Pizza", -65,-10,-1.1f	,0,0,0		,1.0f,1.0f,1.0f,1.0f));

		_piePan = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.cookware_pizzapan, "Element", 60,-10,-1.1f	,0,0,0		,1,0,0,0));

		_kitchen = _container.addElement<Kitchen>(new Kitchen(_world.getTweener(), "Kitchen", -115, -130, -1, 0,0,0, 0.5f));

		_piePan.visible = true;
		_pizza.visible = true;
		// The kitchen starts hidden while the board, pizza and pie pan are shown for step 0.
		_kitchen.visible = false;

		_container.scale = 0;
		_container.visible = true;
		
		_container.render();
	}
	
	//__________________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();
		_cuttingboard = null;
		_piePan = null;
		_pizza = null;
		_kitchen = null;
		_container = null; 
	}
	
	//__________________________________________________________________________________________________
	protected override void _setSenderAndItem(bool isRepeatingStep)
	{
		switch (_currentRecipeStep)
		{
		// Steps 0 and 2 both expect the pizza attached to the cutting board; step 1 expects the
		// oven door to open.
		case 0:		_stepEvent.item = TOY_ITEM.PIZZA; _stepEvent.sender = TOY_SENDER.CUTTING_BOARD; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		case 1:		_stepEvent.item = TOY_ITEM.NONE; _stepEvent.sender = TOY_SENDER.OVEN_DOOR; _stepEvent.toyEvent = TOY_EVENT.OPEN; break;
		case 2:		_stepEvent.item = TOY_ITEM.PIZZA; _stepEvent.sender = TOY_SENDER.CUTTING_BOARD; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepStartVO()
	{
		switch (_currentRecipeStep)
		{
		// Both clips are queued without clearing first; _setInputTimer is attached only to VO_253.
		case 0:		VOManager.instance.queueClip(SOUND.VO_373, VO_QUEUE_ID.DEFAULT, 1.0f);VOManager.instance.queueClip(SOUND.VO_253, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		case 1:		VOManager.instance.clearQueueAndPlay(SOUND.VO_387, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		case 2:		VOManager.instance.clearQueueAndPlay(SOUND.VO_321, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepFinishVO()
	{
		switch (_currentRecipeStep)
		{
		case 0:		break;
		case 1:		break;
		case 2:		VOManager.instance.clearQueueAndPlay(ConstantsVO.getRecipeRewardListVO(), VO_QUEUE_ID.DEFAULT, 1.0f);break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepStartAnimation()
	{
		switch (_currentRecipeStep)
		{
		// Prop sizes are set here, just before the container, built at scale 0, pops in; the pizza
		// gets different x and y scales.
		case 0:		_cuttingboard.scale = 0.35f; _pizza.scaleX = 0.25f; _pizza.scaleY = 0.27f; _pizza.idle(); _piePan.scale = 0.65f; WMTweenUtils.easePopIn(_container, _world.getTweener(), 0.75f, 1.0f, 0.6f, 0); break;
		// Fades out the pie pan, pizza, board and background and sets 1.0 s; that expiry, in
		// TO_STEP, calls _kitchen.enterAlphaCircleCloseIdle.
		case 1:		WMTweenUtils.easePopOutAlpha(_piePan, _world.getTweener(), 0.25f, 0); WMTweenUtils.easePopOutAlpha(_pizza, _world.getTweener(), 0.25f, 0); WMTweenUtils.easePopOutAlpha(_cuttingboard, _world.getTweener(), 0.25f, 0); WMTweenUtils.easePopOutAlpha(_blueBG, _world.getTweener(), 0.25f, 0); _timer = 1.0f; break;
		// Fades the kitchen out and sets 0.8 s; that expiry, in TO_STEP, brings the board, pizza
		// and background back.
		case 2:		_world.getTweener().tween(_kitchen, 0.4f, new Dictionary<string, float>{{"alpha", 0}}, true, EASE.EASE_QUAD, 0, string.Empty);  _timer = 0.8f; break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepFinishAnimation()
	{
		switch (_currentRecipeStep)
		{
		// The pizza shrinks to 0, then _setupPizzaPanDrop moves it to (-10,-100); the later tweens
		// grow it to 0.25 and, after 0.2f matching the shrink, drop it to y -10, where
		// _onPizzaLand starts the timer that ends step 0.
		case 0:		_world.getTweener().tween(_pizza, 0.2f, new Dictionary<string, float>{{"scale", 0}}, true, EASE.EASE_QUAD, 0, string.Empty).onComplete(_setupPizzaPanDrop);
					// The pie pan bobs in y while its x and scale tween finishes with a metal
					// thump in _onPanMoved; none of these pan tweens advances the step.
					_world.getTweener().tween(_piePan, 0.1f, new Dictionary<string, float>{{"y", 5}}, true, EASE.EASE_QUAD, 0.2f, "y");
					_world.getTweener().tween(_piePan, 0.3f, new Dictionary<string, float>{{"y", -5}}, false, EASE.EASE_QUAD, 0, "y");
					_world.getTweener().tween(_piePan, 0.4f, new Dictionary<string, float>{{"x", -5},{"scale",0.65f}}, true, EASE.EASE_QUAD, 0.2f, "scaleAndX").onComplete(_onPanMoved);
					

					_world.getTweener().tween(_pizza, 0.2f, new Dictionary<string, float>{{"scale", 0.25f}}, false, EASE.EASE_QUAD, 0, string.Empty);
					_world.getTweener().tween(_pizza, 0.4f, new Dictionary<string, float>{{"y",-10}}, false, EASE.EASE_QUAD_IN, 0.2f, string.Empty).onComplete(_onPizzaLand); break;
		// Opens the oven and sets 2.5 s; that expiry, in FINISH_STEP, starts the bake.
		case 1:		_kitchen.performCircleOvenOpen(); _timer = 2.5f; break;
		// The pizza drops onto the plate, and 5.0 s later the FINISH_STEP expiry advances.
		case 2:		_pizza.performPizzaPlateDrop(); _timer = 5.0f; break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _update(float dt)
	{
		base._update(dt);
		
		if (_timer > 0)
		{
			_timer -= dt;
			
			if (_timer <= 0)
			{
				switch (_currentRecipeStep)
				{
				// Step 0 sets no start-phase timer, so only the FINISH_STEP expiry from
				// _onPizzaLand acts here.
				case 0:		switch(_scriptState)
				{
				case RECIPE_SCRIPT_STATE.TO_STEP:	break;
				case RECIPE_SCRIPT_STATE.FINISH_STEP:	_goToNextStep(); break;
				};break;
				case 1:		switch(_scriptState)
				{
				case RECIPE_SCRIPT_STATE.TO_STEP:	_kitchen.enterAlphaCircleCloseIdle();break;
				// The first FINISH_STEP expiry starts the bake: the oven closes, the world timer
				// is reset to 6 and turned on, the HUD timer is shown, VO_329 plays, and both
				// countdowns are set. The next expiry, 6 s later, advances, so step 1 ends 8.5 s
				// after the oven opens, with VO_185 at the 3 s mark.
				case RECIPE_SCRIPT_STATE.FINISH_STEP:	if(!_isPizzaBaking){
														_isPizzaBaking = true;
														_kitchen.performCircleOvenClose();
														_world.resetTimer(6.0f);
														_world.setTimerOn();
														ConstantsEvent.fireEvent(EVENT.SHOW_HUD_TIMER);
														VOManager.instance.clearQueueAndPlay(SOUND.VO_329, VO_QUEUE_ID.DEFAULT, 1.0f);
														_timer = 6.0f;
														_voTimer = 3.0f;
													  }else{_goToNextStep(); } break;
				};break;
				case 2:		switch(_scriptState)
				{
				case RECIPE_SCRIPT_STATE.TO_STEP:	_cuttingboard.visible = true; _pizza.visible = true;
													// Alpha is reset because step 1 faded these props
													// out, and scale 0 lets the pop-ins below grow them
													// to 0.35, 0.4 and 1.2.
													_cuttingboard.alpha = 1.0f; _cuttingboard.scale = 0; _blueBG.alpha = 1.0f; _pizza.alpha = 1.0f;  _pizza.scale = 0;_pizza.y = -15; _pizza.setPizzaToPlateIdle();
													WMTweenUtils.easePopIn(_cuttingboard, _world.getTweener(), 0.25f, 0.35f, 0.4f, 0);
													WMTweenUtils.easePopIn(_pizza, _world.getTweener(), 0.25f, 0.4f, 0.4f, 0);
													WMTweenUtils.easePopIn(_blueBG, _world.getTweener(), 0.25f, 1.2f, 0.4f, 0);
													// Input is enabled here, once the props are back, as
													// well as through the callback passed with VO_321.
													_setInputTimer();
													break;
				case RECIPE_SCRIPT_STATE.FINISH_STEP:	_goToNextStep(); break;
				};break;
				}
			}
		}

		// Runs apart from _timer and is set only when the bake starts, so VO_185 plays once, 3 s
		// into the bake, clearing anything queued.
		if (_voTimer > 0)
		{
			_voTimer -= dt;
			
			if (_voTimer <= 0)
			{
				VOManager.instance.clearQueueAndPlay(SOUND.VO_185, VO_QUEUE_ID.DEFAULT, 1.0f);
			}
		}
	}

	//__________________________________________________________________________________________________
	private void _setupPizzaPanDrop(params object[] pParams)
	{
		// Called when the shrink tween completes; it moves the hidden pizza above the pan so the y
		// tween to -10 reads as a drop.
		_pizza.x = -10;
		_pizza.y = -100;
	}
	
	//__________________________________________________________________________________________________
	private void _onPanMoved(params object[] pParams)
	{
		ConstantsLocalization.playSound(SOUND.A_thump_metal, 1.0f, 1.0f, true);
	}
	
	//__________________________________________________________________________________________________
	private void _onPizzaLand(params object[] pParams)
	{
		ConstantsLocalization.playSound(SOUND.A_thump, 1.0f, 1.0f, true);
		// The 1.5 s countdown runs while the script is in FINISH_STEP, so its expiry ends step 0.
		_timer = 1.5f;
	}
}
