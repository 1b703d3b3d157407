/*
 * Drives a three-step hamburger recipe page: put the pan on the stove top, add the burger, then
 * turn the stove switch to medium heat. _setSenderAndItem sets the expected toy input for each
 * step, the VO methods narrate and attach _setInputTimer to the step's last clip, and the
 * animation methods play the response. Step 0 advances from the pan drop callback. Steps 1 and 2
 * advance as the shared _timer runs out in _update, with step 2 first fading in the plate and then
 * plating the burger.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptRecipeHamburger : ScriptRecipeBase
{
	private Element 				_container;

	private Stove					_stove;

	private BurgerFood 				_burger;
	private BurgerFood 				_plateBurger;
	/// <summary>
	/// Seconds left before _update acts for the current step; it fires on the frame the value
	/// crosses zero.
	/// </summary>
	private float					_timer;
	/// <summary>
	/// Marks that the burger is on the plate, so the following expiry advances the step.
	/// </summary>
	private bool					_finalBurgerShown;

	//__________________________________________________________________________________________________
	public ScriptRecipeHamburger(WorldMode pWorld) : base(pWorld)
	{
		_timer = 0;
		_finalBurgerShown = false;

		_container = _recipeBook.rightPage.addElement<Element>(new Element(ASSET.NONE, "Container", 75, 0,0				,0,0,0		,1,0,0,0));

		_blueBG = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.bluesoft, "Element", 5,-30,-0.1f	,0,0,0		,1.2f,0,0,0));
		
		_stove = _container.addElement<Stove>(new Stove(_world.getTweener(), "Stove", 5,-10,-1.0f	,0,0,0		,1.0f,1.0f,1.0f,1.0f));

		_pan = _container.addElement<PanCookware>(new PanCookware(null, _world.getTweener(), "Pan", 0,-120,-1.2f,0,0,0	,1.0f,1.0f,1.0f,1.0f));

		_burger = _container.addElement<BurgerFood>(new BurgerFood(_world.getTweener(), "Burger", -2,-20,-1.2f	,0,0,0		,0.3f,1.0f,1.0f,1.0f));

		_plateBurger = _container.addElement<BurgerFood>(new BurgerFood(_world.getTweener(), "Burger", 45,80,-2.0f	,0,0,0		,1.0f,1.0f,1.0f,1.0f));

		_stove.visible = true;
		// The pan is kept visible at alpha 0; step 0's finish tween raises alpha to 1 as it grows,
		// so no visibility toggle is needed there.
		_pan.alpha = 0;
		_pan.visible = true;
		_burger.visible = false;
		_plateBurger.visible = false;

		_container.scale = 0;
		_container.visible = true;
		
		_container.render();
	}
	
	//__________________________________________________________________________________________________
	public override void dispose()
	{
		// The pan's sound and any tween on _plateBurger are stopped before base.dispose, while the
		// references are still set.
		_pan.stopSFX();
		_world.getTweener().stop(_plateBurger);
		
		base.dispose();
		_stove = null;
		_burger = null;
		_plateBurger = null;
		_container = null; 
	}
	
	//__________________________________________________________________________________________________
	protected override void _setSenderAndItem(bool isRepeatingStep)
	{
		switch (_currentRecipeStep)
		{
		case 0:		_stepEvent.item = TOY_ITEM.PAN; _stepEvent.sender = TOY_SENDER.STOVE_TOP; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		// Step 0 expects the pan on the stove top, step 1 the burger there, step 2 the stove
		// switch at medium heat.
		case 1:		_stepEvent.item = TOY_ITEM.BURGER; _stepEvent.sender = TOY_SENDER.STOVE_TOP; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		case 2:		_stepEvent.item = TOY_ITEM.NONE; _stepEvent.sender = TOY_SENDER.STOVE_SWITCH; _stepEvent.toyEvent = TOY_EVENT.STOVE_HEAT_MED; break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepStartVO()
	{
		switch (_currentRecipeStep)
		{
		case 0:		VOManager.instance.queueClip(SOUND.VO_384, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		// The queue is cleared for VO_372, and _setInputTimer goes with the queued VO_381 that
		// follows it.
		case 1:		VOManager.instance.clearQueueAndPlay(SOUND.VO_372, VO_QUEUE_ID.DEFAULT, 1.0f); VOManager.instance.queueClip(SOUND.VO_381, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		case 2:		VOManager.instance.clearQueueAndPlay(SOUND.VO_385, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepFinishVO()
	{
		switch (_currentRecipeStep)
		{
		case 0:	break;
		case 1:	break;
		case 2:	VOManager.instance.clearQueueAndPlay(ConstantsVO.getRecipeRewardListVO(), VO_QUEUE_ID.DEFAULT, 1.0f);break;
		}
	}

	//__________________________________________________________________________________________________
	protected override void _playStepStartAnimation()
	{
		switch (_currentRecipeStep)
		{
		// Pops in the container, built at scale 0, with the stove at 0.35 scale.
		case 0:		_stove.scale = 0.35f; WMTweenUtils.easePopIn(_container, _world.getTweener(), 0.75f, 1.0f, 0.6f, 0); break;
		case 1:	break;
		case 2:	break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepFinishAnimation()
	{
		switch (_currentRecipeStep)
		{
		// Grows the pan to 0.5 while fading it in, then drops it from y -120 to -50 with 0.2f
		// matching the grow time; _onPanLand on completion advances the step.
		case 0:		_pan.scale = 0;
					_world.getTweener().tween(_pan, 0.2f, new Dictionary<string, float>{{"scale", 0.5f},{"alpha", 1.0f}}, false, EASE.EASE_QUAD, 0f, string.Empty);
					_world.getTweener().tween(_pan, 0.4f, new Dictionary<string, float>{{"y", -50}}, false, EASE.EASE_QUAD_IN, 0.2f, string.Empty).onComplete(_onPanLand); break;
		// The burger pops in from scale 0 to 0.3, and the 1.0 s timer then lets _update advance to
		// step 2.
		case 1:		_burger.scale = 0; _burger.visible = true; WMTweenUtils.easePopIn(_burger, _world.getTweener(), 0.3f, 0.3f, 0.4f, 0); _timer = 1.0f; break;
		// 1.5 s of sizzling passes before _update starts plating.
		case 2:		_stove.switchToLow(); _pan.sizzle(); _timer = 1.5f; break;
		}
	}

	//__________________________________________________________________________________________________
	protected override void _update(float dt)
	{
		base._update(dt);

		// Counts down only while positive; each case either sets a new time, advances, or does
		// nothing.
		if (_timer > 0)
		{
			_timer -= dt;
			
			if (_timer <= 0)
			{
				switch (_currentRecipeStep)
				{
				case 0:		break;
				case 1:		_goToNextStep(); break;
				// Three expiries: at 1.5 s the plate fades in and 1.2 s is set; then the burger is
				// plated and 5.0 s is set; then the step advances, 7.7 s in all.
				case 2:		if(!_finalBurgerShown){
							// _plateBurger starts hidden, so its visibility tells the first expiry
							// from the second.
							if(!_plateBurger.isVisible){
								// The plate is put in its idle look at scale 0.5 and alpha 0
								// before being shown, so the tween fades it in.
								_plateBurger.performPlateIdle(); _plateBurger.scale = 0.5f; _plateBurger.alpha = 0; _plateBurger.visible = true;
								_world.getTweener().tween(_plateBurger, 0.4f, new Dictionary<string, float>{{"alpha", 1.0f}}, true, EASE.EASE_QUAD, 0, string.Empty);
								_timer = 1.2f;
							}else{
								_plateBurger.performPlateBurger();
								_finalBurgerShown = true;
								_timer = 5.0f;
							}
							
							} else { _goToNextStep(); } break;
				}
			}
		}
	}
	
	//__________________________________________________________________________________________________
	private void _onPanLand(params object[] pParams)
	{
		// Completion callback of the pan drop; _update has no action for step 0, so this advances
		// it.
		_pan.handleEnterComplete();
		_goToNextStep();
	}
}
