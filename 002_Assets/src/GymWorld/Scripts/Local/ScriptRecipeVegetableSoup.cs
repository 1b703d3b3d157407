/*
 * Drives the three-step vegetable soup recipe on the recipe book's right page: step 0 puts the
 * carrot on the cutting board, step 1 runs the faucet, and step 2 drops the carrot into the pot on
 * the stove. For each step the overrides supply the expected toy event, start voice lines and
 * animations. After each finish animation, _update counts _timer down to stage follow-up effects
 * and then calls _goToNextStep. _container starts at scale 0 and pops in at step 0, so every child
 * stays unseen until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptRecipeVegetableSoup : ScriptRecipeBase
{
	
	private Element _container;
	private Stove _stove;
	private Faucet _sink;
	private CarrotFood _carrot;
	private SpriteElement _cuttingboard;
	private SpriteElement _finalSoup;

	/// <summary>
	/// Seconds left before _update runs the current step's follow-up; values of 0 or below mean
	/// nothing is pending.
	/// </summary>
	private float _timer;
	/// <summary>
	/// These two flags move step 0's follow-up through its three stages.
	/// </summary>
	private bool _cuttingboardEntered;
	private bool _carrotEntered;
	
	public ScriptRecipeVegetableSoup( WorldMode pWorld ) : base( pWorld )
	{
		_timer = 0;
		_cuttingboardEntered = false;
		_carrotEntered = false;

		// Container around all items
		_container = _recipeBook.rightPage.addElement<Element>( new Element( ASSET.NONE, "Container", 75f ) );
		
		// Background image
		_blueBG = _container.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.bluesoft, "Element", 5f, -30f, -0.1f, 0f, 0f, 0f, 1.2f ) );

		// Stove
		_stove = _container.addElement<Stove>( new Stove( _world.getTweener(), "Stove", 5f, 10f ) );
		
		_pot = _container.addElement<PotCookware>( new PotCookware( null, _world.getTweener(), "Pot", 0f, -20f, -1.1f, 0f, 0f, 0f, 0.4f ) );

		_sink = _container.addElement<Faucet>( new Faucet( _world.getTweener(), "Faucet", 5f, -10f ) );
		
		_carrot= _container.addElement<CarrotFood>( new CarrotFood( _world.getTweener(), "Carrot", 0f, -20f, -1.1f, 0f, 0f, 0f, 0.5f ) );
		_cuttingboard = _container.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.lt_k_board, "Element", 10f, 0f ) );
		_finalSoup = _container.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.lt_k_r1_finish, "Element", 50f, 90f, - 1.3f ) );
		
		_pot.visible = false;
		_sink.visible = false;
		_carrot.visible = true;
		_stove.visible = false;
		_finalSoup.visible = false;
		_cuttingboard.visible = false;
		
		// Scale 0 with visible true keeps the container in the scene but unseen until step 0's
		// pop-in grows it.
		_container.scale = 0;
		_container.visible = true;
		_container.render();
	}
	
	public override void dispose()
	{
		// The low boil sound started in step 2 is stopped here, since nothing else in this class
		// stops it.
		SoltaRa.instance.sound.stopClip( SOUND.A_boil_low );
		
		// Running tweens on these elements are stopped before base disposal and before the fields
		// are nulled, so no tween keeps driving a released element.
		_world.getTweener().stop( _finalSoup );
		_world.getTweener().stop( _container );
		_world.getTweener().stop( _carrot );
		_world.getTweener().stop( _pot );
		_world.getTweener().stop( _stove );
		_world.getTweener().stop( _cuttingboard );
		
		base.dispose();
		_stove = null;
		_sink = null;
		_carrot = null;
		_cuttingboard = null;
		_finalSoup = null;
		_container = null;
	}
	
	// Sets the sender of the item, which should be performed after the item is chosen
	protected override void _setSenderAndItem( bool isRepeatingStep )
	{
		// Each step declares the toy event that completes it: step 0 waits for the carrot attached
		// to the cutting board, step 1 for the faucet turning on, and step 2 for the carrot
		// attached to the stove top. Other step numbers leave _stepEvent as it was.
		switch(_currentRecipeStep)
		{
		case 0 :
			_stepEvent.item = TOY_ITEM.CARROT;
			_stepEvent.sender = TOY_SENDER.CUTTING_BOARD;
			_stepEvent.toyEvent = TOY_EVENT.ATTACHED;
			break;
			
		case 1 :
			_stepEvent.item = TOY_ITEM.NONE;
			_stepEvent.sender = TOY_SENDER.FAUCET;
			_stepEvent.toyEvent = TOY_EVENT.ON;
			break;
				
		case 2 :
			_stepEvent.item = TOY_ITEM.CARROT;
			_stepEvent.sender = TOY_SENDER.STOVE_TOP;
			_stepEvent.toyEvent = TOY_EVENT.ATTACHED;
			break;
		}
	}
	
	// Step VO that is played when the step is set
	protected override void _playStepStartVO()
	{
		// Step 0 appends two clips to the queue and only the second carries _setInputTimer, so the
		// input timer starts after both. Steps 1 and 2 clear the queue before playing.
		switch( _currentRecipeStep )
		{
		case 0:
			VOManager.instance.queueClip( SOUND.VO_365 );
			VOManager.instance.queueClip( SOUND.VO_321, VO_QUEUE_ID.DEFAULT, 1f, _setInputTimer );
			break;
		
		case 1:
			VOManager.instance.clearQueueAndPlay( SOUND.VO_379, VO_QUEUE_ID.DEFAULT, 1f, _setInputTimer );
			break;
			
		case 2:
			VOManager.instance.clearQueueAndPlay( SOUND.VO_380, VO_QUEUE_ID.DEFAULT, 1f, _setInputTimer );
			break;
		}
	}
	protected override void _playStepFinishVO()
	{
		switch( _currentRecipeStep )
		{
		case 0:
			break;
			
		case 1:
			break;
			
		case 2:
			break;
		}
	}
	
	// Animation that is player when the step is set
	protected override void _playStepStartAnimation()
	{
		switch( _currentRecipeStep )
		{
		case 0:
			// The carrot is already visible inside the still-hidden container, so it is posed here
			// before the container pops in.
			_carrot.idle();
			_carrot.scale = 0.75f;
			_carrot.x = -10;
			_carrot.y = 22;
			
			// Popin on the container
			WMTweenUtils.easePopIn( _container, _world.getTweener(), 0.75f, 1f, 0.6f );
			break;
		
		case 1:
			_sink.visible = true;
			// Alpha is set to 0 before the 0.4 fade so the sink appears from transparent.
			_sink.alpha = 0f;
			_sink.scale = 0.6f ;
			
			_world.getTweener().tween( _sink, 0.4f, new Dictionary<string, float>(){{ "alpha" , 1f }}, true, EASE.EASE_QUAD);
			break;
			
		case 2:
			_stove.visible = true;
			_pot.visible = true;
			
			// Both start at scale 0 so easePopIn grows them from nothing.
			_stove.scale = 0f;
			_pot.scale = 0f;
			
			WMTweenUtils.easePopIn( _stove, _world.getTweener(), 0.2f, 0.4f, 0.4f );
			WMTweenUtils.easePopIn( _pot, _world.getTweener(), 0.2f, 0.5f, 0.4f );
			
			_pot.simmer( PotCookware.POT_SKIN.WATER );
			ConstantsLocalization.playSound( SOUND.A_boil_low,0.5f,  1f, true, true );
			_stove.switchToLow();

			break;
		}
	}
	protected override void _playStepFinishAnimation()
	{
		// Each finish animation sets how long _update waits before the step's follow-up: 1 for
		// step 0, 4 for the wash and 3 for the splash.
		switch( _currentRecipeStep )
		{
		case 0:
			_carrot.leaveScaleDown();
			_timer = 1f;
			break;
			
		case 1:
			_sink.washFood( TOY_ITEM.CARROT );
			_timer = 4f;
			break;
			
		case 2:
			_carrot.scale = 0.65f;
			_carrot.enterSplashRecipe( 0, -60f );
			_timer = 3f;
			break;
		}
	}
	
	// Loop for the animation
	protected override void _update( float dt )
	{
		base._update(dt);
		
		// The branch below runs once, on the frame the countdown crosses zero. For example, 0.02
		// left minus dt 0.033 gives -0.013 and fires; later frames skip it until a new value is
		// set.
		if( _timer > 0 )
		{
			_timer -= dt;
			
			if( _timer <= 0 )
			{
				switch( _currentRecipeStep )
				{
				case 0 :
					// Step 0 runs as three timed stages: 1 after the finish animation the board
					// pops in and 0.5 is set, then the carrot bounces back in and 2 is set, then
					// both shrink to 0 over 0.3 and the carrot tween's completion advances the
					// step, about 3.8 in total.
					if( !_carrotEntered )
					{
						if( !_cuttingboardEntered )
						{
							_cuttingboardEntered = true;
							_cuttingboard.scale = 0f;
							_cuttingboard.visible = true;
							WMTweenUtils.easePopIn( _cuttingboard, _world.getTweener(), 0.25f, 0.35f, 0.4f );
							_timer = 0.5f;
						}
						else
						{
							_carrot.enterBounceScale( 0f, 0f, -1.1f, 0.5f );
							_carrotEntered = true;
							_timer = 2;
						}
					}
					else
					{
						_world.getTweener().tween( _cuttingboard, 0.3f, new Dictionary<string, float>(){{ "scale" , 0f }} , true, EASE.EASE_QUAD);
						_world.getTweener().tween( _carrot, 0.3f, new Dictionary<string, float>(){{ "scale" , 0f }} , true, EASE.EASE_QUAD, 0, "carrotScale" ).onComplete( _goToNextStep );
					}
					
					break;
				
				case 1 :
					_sink.turnOff();
					// The step advances only when the 0.3 fade-out completes.
					_world.getTweener().tween( _sink, 0.3f, new Dictionary<string, float>(){{ "alpha" , 0f }}, true, EASE.EASE_QUAD).onComplete( _goToNextStep );
					break;
					
				case 2 :
					// Stirring to the vegetable skin, popping in the finished soup and playing a
					// reward line end the recipe; the step advances when the tweener timer
					// completes.
					_pot.startStirWaterTo( PotCookware.POT_SKIN.VEGETABLE );
					
					_finalSoup.scale = 0;
					_finalSoup.visible = true;
					WMTweenUtils.easePopIn( _finalSoup, _world.getTweener(), 0.15f, 0.55f, 0.4f );

					VOManager.instance.clearQueueAndPlay( ConstantsVO.getRecipeRewardListVO() );
					
					_world.getTweener().timer( 4, 0.3f ).onComplete( _goToNextStep );
					break;
				}
			}
		}
	}
	
}
