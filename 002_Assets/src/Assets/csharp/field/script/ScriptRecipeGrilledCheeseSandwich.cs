/*
 * Drives a three-step grilled cheese recipe page: put the pan on the stove top, add the cheese,
 * then turn the stove switch to medium heat. For the current step, _setSenderAndItem sets the toy
 * input that is expected. The VO methods play narration and attach _setInputTimer to the step's
 * last clip, and the animation methods play the response. Step 0 advances from the pan tween's
 * completion callback. Steps 1 and 2 advance when the shared _timer runs out in _update, and after
 * step 2 that countdown first walks through plating the sandwich.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptRecipeGrilledCheeseSandwich : ScriptRecipeBase
{
	private Element                 _container;
	private Stove					_stove;
	private CheeseFood				_cheese;
	private CheeseFood				_plateSandwich;
	/// <summary>
	/// Seconds left before _update acts for the current step; zero or below means nothing is
	/// pending.
	/// </summary>
	private float					_timer;
	/// <summary>
	/// Set once the sandwich has landed on the plate, so the next timer expiry advances the step
	/// instead of replaying the plating.
	/// </summary>
	private bool					_finalPlateShown;

	//__________________________________________________________________________________________________
	public ScriptRecipeGrilledCheeseSandwich(WorldMode pWorld) : base(pWorld)
	{
		_timer = 0;
		_finalPlateShown = false;

		_container = _recipeBook.rightPage.addElement<Element>(new Element(ASSET.NONE, "Container", 75, 0,0				,0,0,0		,1,0,0,0));

		_blueBG = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.bluesoft, "Element", 5,-30,-0.1f	,0,0,0		,1.2f,0,0,0));
		                                    
		_stove = _container.addElement<Stove>(new Stove(_world.getTweener(), "Stove", 5,-10,-1.0f	,0,0,0		,1.0f,1.0f,1.0f,1.0f));

		_pan = _container.addElement<PanCookware>(new PanCookware(null, _world.getTweener(), "Pan", 0,-120,-1.2f,0,0,0	,1.0f,1.0f,1.0f,1.0f));

		_cheese = _container.addElement<CheeseFood>(new CheeseFood(_world.getTweener(), "Cheese", 0,-28,-1.2f		,0,0,0		,1.0f,1.0f,1.0f,1.0f));

		_plateSandwich = _container.addElement<CheeseFood>(new CheeseFood(_world.getTweener(), "Cheese", 45,85,-2.0f		,0,0,0		,1.0f,1.0f,1.0f,1.0f));

		_pan.visible = false;
		_stove.visible = true;
		_cheese.visible = false;
		_plateSandwich.visible = false;

		_stove.scale = 0.35f;

		// The container is built at scale 0, so nothing shows until step 0's start animation pops
		// it in.
		_container.scale = 0;
		_container.visible = true;

		_container.render();
	}
	
	//__________________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();
		_stove = null;
		_plateSandwich = null;
		_cheese = null;
		_container = null; 
	}

	//__________________________________________________________________________________________________
	protected override void _setSenderAndItem(bool isRepeatingStep)
	{
		switch (_currentRecipeStep)
		{
		// Step 0 waits for the pan attached to the stove top, step 1 for the cheese there, and
		// step 2 for the stove switch at medium heat.
		case 0:		_stepEvent.item = TOY_ITEM.PAN; _stepEvent.sender = TOY_SENDER.STOVE_TOP; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		case 1:		_stepEvent.item = TOY_ITEM.CHEESE; _stepEvent.sender = TOY_SENDER.STOVE_TOP; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		case 2:		_stepEvent.item = TOY_ITEM.NONE; _stepEvent.sender = TOY_SENDER.STOVE_SWITCH; _stepEvent.toyEvent = TOY_EVENT.STOVE_HEAT_MED; break;
		}
	}

	//__________________________________________________________________________________________________
	protected override void _playStepStartVO()
	{
		switch (_currentRecipeStep)
		{
		case 0:		VOManager.instance.queueClip(SOUND.VO_384, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		// clearQueueAndPlay drops anything still queued; _setInputTimer goes with the queued
		// second clip, not the first.
		case 1:		VOManager.instance.clearQueueAndPlay(SOUND.VO_371, VO_QUEUE_ID.DEFAULT, 1.0f); VOManager.instance.queueClip(SOUND.VO_381, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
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
		// Only the last step has finish narration, a clip chosen by
		// ConstantsVO.getRecipeRewardListVO.
		case 2:	VOManager.instance.clearQueueAndPlay(ConstantsVO.getRecipeRewardListVO(), VO_QUEUE_ID.DEFAULT, 1.0f);break;
		}
	}

	//__________________________________________________________________________________________________
	protected override void _playStepStartAnimation()
	{
		switch (_currentRecipeStep)
		{
		// The stove scale is set again just before the container, still at scale 0, pops in.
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
		// The pan grows from 0 to 0.5 while fading in, then drops from y -120 to -50; the drop
		// tween is given 0.2f, matching the grow time, and its completion calls _onPanLand, so
		// step 0 sets no timer.
		case 0:		_pan.scale = 0;
					_pan.visible = true;
					_world.getTweener().tween(_pan, 0.2f, new Dictionary<string, float>{{"scale", 0.5f},{"alpha", 1.0f}}, false, EASE.EASE_QUAD, 0f, string.Empty);
					_world.getTweener().tween(_pan, 0.4f, new Dictionary<string, float>{{"y", -50}}, false, EASE.EASE_QUAD_IN, 0.2f, string.Empty).onComplete(_onPanLand); break;
		// After the cheese landing starts, the 1.0 s timer lets _update advance to step 2.
		case 1:		_cheese.scale = 0.3f; _cheese.visible = true; _cheese.performCheeseSanwichLand();_timer = 1.0f; break;
		// Starts the 1.5 s wait before _update begins plating.
		case 2:		_stove.switchToLow(); _pan.sizzle(); _timer = 1.5f; break;
		}
	}

	//__________________________________________________________________________________________________
	protected override void _update(float dt)
	{
		base._update(dt);

		// The countdown runs only while positive, and the switch fires once, on the frame the
		// value crosses zero; a case that does not set _timer again leaves the script waiting.
		if (_timer > 0)
		{
			_timer -= dt;
			
			if (_timer <= 0)
			{
				switch (_currentRecipeStep)
				{
				case 0:		break;
				case 1:		_goToNextStep(); break;
				// Step 2 takes three expiries: at 1.5 s the empty plate fades in and 1.2 s is set;
				// then the sandwich lands on the plate and 5.0 s is set; the third expiry
				// advances, 7.7 s after the finish animation began.
				case 2:		if(!_finalPlateShown){
								// _plateSandwich is hidden from the constructor on, so its
								// visibility tells the first expiry from the second.
								if(!_plateSandwich.isVisible){
									
									_plateSandwich.setToEmptyPlate(); _plateSandwich.scale = 0.4f; _plateSandwich.alpha = 0; _plateSandwich.visible = true;
									_world.getTweener().tween(_plateSandwich, 0.4f, new Dictionary<string, float>{{"alpha", 1.0f}}, true, EASE.EASE_QUAD, 0, string.Empty);
									_timer = 1.2f;
								}else{
									_plateSandwich.performCheeseSanwichLandPlate();
									_finalPlateShown = true;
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
		// Completion callback of the pan drop tween; _update does nothing for step 0, so this is
		// what advances it here.
		_pan.handleEnterComplete();
		_goToNextStep();
	}
}
