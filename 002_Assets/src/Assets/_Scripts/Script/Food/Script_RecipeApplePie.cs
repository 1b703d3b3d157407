/*
 * Runs the apple pie scene on the recipe book's right page, driven by the base script's step index
 * and state. Each step sets the toy event it waits for, plays start voice and animation, then
 * finish voice and animation. One shared countdown, _timer, is armed by those animations and by
 * _onPieLand. When it expires, _update reads the current step and state and either sets up the
 * next visuals or calls _goToNextStep. Step 1 finishes twice: first it starts a six-second oven
 * bake, then it advances.
 */
using System.Collections.Generic;

public class ScriptRecipeApplePie : ScriptRecipeBase
{
	private Element _container;
	private PieFood _pie;
	private SpriteElement _cuttingboard;
	private Kitchen _kitchen;
	private SpriteElement _piePan;
	/// <summary>
	/// Shared countdown in seconds; when it expires, _update handles the current step and state.
	/// </summary>
	private float _timer;
	/// <summary>
	/// Separate countdown for one mid-bake voice line, armed at 3 s when baking starts.
	/// </summary>
	private float _voTimer;
	/// <summary>
	/// Set once step 1's bake starts, so the next expiry of _timer advances instead of restarting
	/// the bake.
	/// </summary>
	private bool _isPieBaking;
	
	public ScriptRecipeApplePie( WorldMode pWorld ) : base(pWorld)
	{
		_timer = 0;
		_voTimer = 0;
		_isPieBaking = false;
		_container = _recipeBook.rightPage.addElement<Element>(new Element(
			ASSET.NONE, "Container", 
			75f, 0f, 0f, 
			0f, 0f, 0f, 1f));
		_blueBG = _container.addElement<SpriteElement>(new SpriteElement(
			ASSET.NONE, SPRITE.bluesoft, "Element", 
			5f, -30f, -0.1f, 
			0f, 0f, 0f, 1.2f));
		_cuttingboard = _container.addElement<SpriteElement>(new SpriteElement(
			ASSET.NONE, SPRITE.lt_k_board, "Element",  
			0f, 0f, -1f, 
			0f, 0f, 0f));
		_pie = _container.addElement<PieFood>(new PieFood(_world.getTweener(), "Pie", -65f, -10f, -1.1f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		
		_piePan = _container.addElement<SpriteElement>(new SpriteElement(
			ASSET.NONE, SPRITE.cookware_pizzapan, "Element", 
			60f, -10f, -1.1f, 
			0f, 0f, 0f));
		
		_kitchen = _container.addElement<Kitchen>(new Kitchen(
			_world.getTweener(), "Kitchen", 
			-115f, -130f, -1f, 
			0f, 0f, 0f, 0.5f));
		
		_pie.visible = true;
		_piePan.visible = true;
		_kitchen.visible = false;
		// Zero scale hides the container while it stays flagged visible; step 0's pop-in grows it.
		_container.scale = 0f;
		_container.visible = true;
		_container.render();
	}
	
	override public void dispose()
	{
		base.dispose();
		_cuttingboard = null;
		_pie = null;
		_piePan = null;
		_kitchen = null;
		_container = null;
	}
	
	/// <summary>
	/// Steps 0 and 2 wait for the pie attached to the cutting board; step 1 waits for the oven door
	/// to open.
	/// </summary>
	override protected void _setSenderAndItem(bool isRepeatingStep)
	{
		switch(_currentRecipeStep)
		{
		case 0:
			_stepEvent.item = TOY_ITEM.PIE;
			_stepEvent.sender = TOY_SENDER.CUTTING_BOARD;
			_stepEvent.toyEvent = TOY_EVENT.ATTACHED;
			break;
		case 1:
			_stepEvent.item = TOY_ITEM.NONE;
			_stepEvent.sender = TOY_SENDER.OVEN_DOOR;
			_stepEvent.toyEvent = TOY_EVENT.OPEN;
			break;
		case 2:
			_stepEvent.item = TOY_ITEM.PIE;
			_stepEvent.sender = TOY_SENDER.CUTTING_BOARD;
			_stepEvent.toyEvent = TOY_EVENT.ATTACHED;
			break;
		}
	}
	
	/// <summary>
	/// Each step's last clip passes _setInputTimer as its callback. Step 0 queues two clips in
	/// order, while steps 1 and 2 clear the queue first.
	/// </summary>
	override protected void _playStepStartVO() 
	{
		switch(_currentRecipeStep)
		{
		case 0:
		{
			VOManager.instance.queueClip(SOUND.VO_374, VO_QUEUE_ID.DEFAULT);
			VOManager.instance.queueClip(SOUND.VO_253, VO_QUEUE_ID.DEFAULT, 1f, _setInputTimer);
			break;
		}				
		case 1:
		{
			VOManager.instance.clearQueueAndPlay(SOUND.VO_387, VO_QUEUE_ID.DEFAULT, 1f, _setInputTimer);
			break;
		}
		case 2:
		{
			VOManager.instance.clearQueueAndPlay(SOUND.VO_321, VO_QUEUE_ID.DEFAULT, 1f, _setInputTimer);
			break;
		}
		}
	}
	
	/// <summary>
	/// Only step 2 plays a finish line, the reward list.
	/// </summary>
	override protected void _playStepFinishVO() 
	{
		switch(_currentRecipeStep)
		{
		case 0:
		{
			break;
		}				
		case 1:
		{
			break;
		}
		case 2:
		{
			VOManager.instance.clearQueueAndPlay(ConstantsVO.getRecipeRewardListVO());
			break;
		}
		}
	}
	
	override protected void _playStepStartAnimation() 
	{
		switch(_currentRecipeStep)
		{
		case 0:
		{
			_cuttingboard.scale = 0.35f;
			_pie.scaleX = 0.25f;
			_pie.scaleY = 0.27f;
			_pie.idle();
			_piePan.scaleX = 0.65f;
			_piePan.scaleY = 0.85f;
			WMTweenUtils.easePopIn(_container, _world.getTweener(), 0.75f, 1f, 0.6f, 0f);
			break;
		}				
		case 1:
		{
			// Fades out the step 0 visuals; when the 1 s timer expires in TO_STEP, _update shows
			// the oven idle.
			WMTweenUtils.easePopOutAlpha(_piePan, _world.getTweener(), 0.25f, 0f);
			WMTweenUtils.easePopOutAlpha(_pie, _world.getTweener(), 0.25f, 0f);
			WMTweenUtils.easePopOutAlpha(_cuttingboard, _world.getTweener(), 0.25f);
			WMTweenUtils.easePopOutAlpha(_blueBG, _world.getTweener(), 0.25f);
			
			// Timer until recover
			_timer = 1f;
			break;
		}
		
		case 2:
		{
			// Fades the kitchen out; 0.8 s later _update brings the board and pie back for the
			// last step.
			_world.getTweener().tween(_kitchen, 0.4f, new Dictionary<string, float>{
				{"alpha", 0f},
			});
			_timer = 0.8f;
			break;
		}
		}
	}
	
	override protected void _playStepFinishAnimation() 
	{
		switch(_currentRecipeStep)
		{
		case 0:
		{
			// After this fade, _setupPiePanDrop moves the pie up so it can drop onto the pan.
			_world.getTweener().tween(_pie, 0.2f, new Dictionary<string, float>{
				{"alpha", 0f},
			}).onComplete(_setupPiePanDrop);
			
			// Bounces the pan on y and nudges its x while restating its scale; completion plays
			// the metal thump.
			_world.getTweener().tween(_piePan, 0.1f, new Dictionary<string, float>{
				{"y", 4f},
			}, true, EASE.EASE_QUAD, 0.2f, "y");
			
			_world.getTweener().tween(_piePan, 0.3f, new Dictionary<string, float>{
				{"y", -4f},
			}, false, EASE.EASE_QUAD, 0f, "y");
			
			_world.getTweener().tween(_piePan, 0.4f, new Dictionary<string, float>{
				{"x", -4f},
				{"scaleX", 0.65f},
				{"scaleY", 0.85f},
			}, true, EASE.EASE_QUAD, 0.2f, "scaleAndX").onComplete(_onPanMoved);
			
			_world.getTweener().tween(_pie, 0.2f, new Dictionary<string, float>{
				{"scale", 0.25f},
				{"alpha", 1f},
			}, false, EASE.EASE_QUAD, 0f);
			
			// Drops the pie to y -12 after a 0.2 s delay; _onPieLand then arms 1.5 s, after which
			// step 0 advances.
			_world.getTweener().tween(_pie, 0.4f, new Dictionary<string, float>{
				{"y", -12f},
			}, false, EASE.EASE_QUAD_IN, 0.2f).onComplete(_onPieLand);
			break;
		}				
		case 1:
		{
			// After 2.5 s, _update closes the oven and starts the bake.
			_kitchen.performCircleOvenOpen();
			
			// Timer until recover
			_timer = 2.5f;
			break;
		}
		case 2:
		{
			// Five seconds after the plate landing, _update advances past the last step.
			_pie.performPlateLand();
			
			// Timer until recover
			_timer = 5f;
			break;
		}
		}
	}
	
	override protected void _update(float dt)
	{
		base._update(dt);
		// Image Timer
		if(_timer > 0f)
		{
			_timer -= dt;
			if(_timer <= 0f)
			{
				switch(_currentRecipeStep)
				{
				case 0:
				{
					switch(_scriptState)
					{
					case RECIPE_SCRIPT_STATE.TO_STEP:
						break;
					case RECIPE_SCRIPT_STATE.FINISH_STEP:
						_goToNextStep();
						break;
					}
					break;
				}				
				case 1:
				{
					switch(_scriptState)
					{
					case RECIPE_SCRIPT_STATE.TO_STEP:
						_kitchen.enterAlphaCircleCloseIdle();
						break;
					case RECIPE_SCRIPT_STATE.FINISH_STEP:
						// Example: the 2.5 s expiry starts the bake, with _timer at 6 and _voTimer
						// at 3. VO_184 plays at 3 s, and at 6 s this else branch advances.
						if(!_isPieBaking)
						{
							_isPieBaking = true;
							_kitchen.performCircleOvenClose();
							
							// Set Oven Timer
							_world.resetTimer(6f);
							_world.setTimerOn();
							ConstantsEvent.fireEvent(EVENT.SHOW_HUD_TIMER);
							VOManager.instance.clearQueueAndPlay(SOUND.VO_329);
							
							_timer = 6f;
							_voTimer = 3f;
						}
						else
						{
							_goToNextStep();
						}
						break;
					}
					break;
				}
				case 2:
				{
					switch(_scriptState)
					{
					case RECIPE_SCRIPT_STATE.TO_STEP:
						// Restores the items faded out in step 1: full alpha, zero scale and the
						// pie raised, then pops them in and reopens input.
						_cuttingboard.visible = true;
						_pie.visible = true;
						
						_cuttingboard.alpha = 1f;
						_cuttingboard.scale = 0f;
						_blueBG.alpha = 1f;
						_pie.alpha = 1f;
						_pie.scale = 0f;
						_pie.y = -30f;
						_pie.performPlateIdle();
						
						WMTweenUtils.easePopIn(_cuttingboard, _world.getTweener(), 0.25f, 0.35f, 0.4f, 0f);
						WMTweenUtils.easePopIn(_pie, _world.getTweener(), 0.25f, 0.4f, 0.4f, 0f);
						WMTweenUtils.easePopIn(_blueBG, _world.getTweener(), 0.25f, 1.2f, 0.4f, 0f);
						
						// Turn on input
						_setInputTimer();
						
						break;
					case RECIPE_SCRIPT_STATE.FINISH_STEP:
						_goToNextStep();
						break;
					}
					break;
				}
				}
			}
		}
		
		// VO Timer
		if(_voTimer > 0f)
		{
			// Plays VO_184 once, on the frame this countdown crosses zero.
			_voTimer -= dt;
			if(_voTimer <= 0f)
			{
				VOManager.instance.clearQueueAndPlay(SOUND.VO_184);
			}
		}
	}
	
	/// <summary>
	/// Tween callback: parks the pie at y -140, above its landing spot, before the drop.
	/// </summary>
	private void _setupPiePanDrop(params object[] pParams)
	{
		_pie.x = -8f;
		_pie.y = -140f;
	}
	
	private void _onPanMoved(params object[] pParams)
	{
		// Play bump sfx
		ConstantsLocalization.playSound(SOUND.A_thump_metal);
	}
	
	/// <summary>
	/// The 1.5 s set here only advances when the state is FINISH_STEP; in TO_STEP, step 0 ignores
	/// the expiry.
	/// </summary>
	private void _onPieLand(params object[] pParams)
	{
		// Play bump sfx
		ConstantsLocalization.playSound(SOUND.A_thump);
		_timer = 1.5f;
	}
}
