/*
 * Drives a three-step tomato sauce recipe page: put the pot on the stove top, add the tomato, then
 * turn the stove switch to medium heat. _setSenderAndItem sets the expected toy input, the VO
 * methods narrate and attach _setInputTimer to the step's last clip, and the finish animations set
 * _timer. _update advances the step when _timer runs out, so no tween callback is needed. Step 2
 * has one extra expiry: the finished dish pops in and the pot is stirred from water to tomato
 * before the last advance.
 */
using UnityEngine;

public class ScriptRecipeTomatoSauce : ScriptRecipeBase
{
	private Element					_container;
	private Stove					_stove;

	private TomatoFood				_tomato;
	private SpriteElement			_finalSoup;
	/// <summary>
	/// Seconds left before _update acts; the switch fires once, on the frame the value crosses
	/// zero.
	/// </summary>
	private float					_timer;

	//__________________________________________________________________________________________________
	public ScriptRecipeTomatoSauce(WorldMode pWorld) : base(pWorld)
	{
		_timer = 0;
		
		_container = _recipeBook.rightPage.addElement<Element>(new Element(ASSET.NONE, "Container", 75, 0,0				,0,0,0		,1,0,0,0));
		
		_blueBG = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.bluesoft, "Element", 5,-30,-0.1f	,0,0,0		,1.2f,0,0,0));
		
		_stove = _container.addElement<Stove>(new Stove(_world.getTweener(), "Stove", 5,-10,-1.0f	,0,0,0		,1,1,1,1));

		_pot = _container.addElement<PotCookware>(new PotCookware(null, _world.getTweener(), "Pot", 0,0,-1.11f	,0,0,0		,0.4f,1,1,1));

		_tomato = _container.addElement<TomatoFood>(new TomatoFood(_world.getTweener(), "Tomato", 0,0,-1.10f	,0,0,0		,1,1,1,1));

		_finalSoup = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_r4_finish, "Element", 50,55,-1.30f	,0,0,0		,1,0,0,0));
		
		// The pot, tomato and finished dish start hidden, so only the stove shows when the
		// container pops in at step 0.
		_pot.visible = false;
		_stove.visible = true;
		_tomato.visible = false;
		_finalSoup.visible = false;
		
		_container.scale = 0;
		_container.visible = true;
		
		_container.render();
	}
	
	//__________________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();
		_stove = null;
		_tomato = null;
		_finalSoup = null;
		_container = null; 
	}
	
	//__________________________________________________________________________________________________
	protected override void _setSenderAndItem(bool isRepeatingStep)
	{
		switch (_currentRecipeStep)
		{
		// Step 0 expects the pot on the stove top, step 1 the tomato there, step 2 the stove
		// switch at medium heat.
		case 0:		_stepEvent.item = TOY_ITEM.POT; _stepEvent.sender = TOY_SENDER.STOVE_TOP; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		case 1:		_stepEvent.item = TOY_ITEM.TOMATO; _stepEvent.sender = TOY_SENDER.STOVE_TOP; _stepEvent.toyEvent = TOY_EVENT.ATTACHED; break;
		case 2:		_stepEvent.item = TOY_ITEM.NONE; _stepEvent.sender = TOY_SENDER.STOVE_SWITCH; _stepEvent.toyEvent = TOY_EVENT.STOVE_HEAT_MED; break;
		}
	}
	
	//__________________________________________________________________________________________________
	protected override void _playStepStartVO()
	{
		switch (_currentRecipeStep)
		{
		case 0:		VOManager.instance.queueClip(SOUND.VO_323, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
		// The queue is cleared for VO_367, and _setInputTimer goes with the queued VO_382.
		case 1:		VOManager.instance.clearQueueAndPlay(SOUND.VO_367, VO_QUEUE_ID.DEFAULT, 1.0f); VOManager.instance.queueClip(SOUND.VO_382, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer); break;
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
		// The pot is set filled and dropped to (0,-35); 1.0 s later _update advances to step 1.
		case 0:		_pot.setFilled(); _pot.visible = true; _pot.enterDrop(0,-35,-1.11f,0.4f, false); _timer = 1.0f; break;
		// The tomato is placed at y -75 at half scale before splashing in at (0,-60); 1.5 s later
		// _update advances to step 2.
		case 1:		_tomato.y = -75; _tomato.scale = 0.5f; _tomato.idle(); _tomato.visible = true; _tomato.enterSplashRecipe(0,-60); _timer = 1.5f;  break;
		// The pot simmers with its water skin; 1.5 s later _update shows the finished dish.
		case 2:		_stove.switchToLow(); _pot.simmer(PotCookware.POT_SKIN.WATER); _timer = 1.5f; break;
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
				case 0:		_goToNextStep(); break;
				case 1:		_goToNextStep(); break;
				case 2:		
					// _finalSoup is hidden from the constructor on, so its visibility marks the
					// phase: the first expiry pops it in, stirs the pot toward tomato and sets 5.0
					// s; the next advances, 6.5 s after the finish animation began.
					if(!_finalSoup.isVisible){
						_finalSoup.scale = 0; _finalSoup.visible = true;
						WMTweenUtils.easePopIn(_finalSoup, _world.getTweener(), 0.3f, 0.7f, 0.4f, 0);
						_pot.startStirWaterTo(PotCookware.POT_SKIN.TOMATO); _timer = 5.0f;
					}else{	
						_goToNextStep(); 
					} break;
				}
			}
		}
	}
}
