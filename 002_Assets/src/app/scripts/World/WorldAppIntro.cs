/*
 * Plays the app intro scene. It lays out background sprites, clouds, four plant-and-character
 * pairs and a carrot, starts each character's intro, then staggers the plants' appear animations
 * with tween timers. A looping chirping sound runs for the life of the world and is stopped in
 * dispose. A skip event from the dispatcher becomes a SKIP_HIT flow event. All setup happens in
 * _initWorld, which the World constructor calls, so the fields below are filled before this
 * constructor's body runs.
 */
using UnityEngine;

public class WorldAppIntro : World
{
	private AppleCharacter _apple;
	private AppleTree _appleTree;
	private BroccoliCharacter _broccoli;
	private BroccoliPlant _broccoliPlant;
	private TomatoCharacter _tomato;
	private TomatoPlant _tomatoPlant;
	private CornCharacter _corn;
	private CornStalk _cornStalk;
	private CarrotCharacterIntro _carrot;
	

		
	public WorldAppIntro()
	{

	}
	
	override public void dispose()
	{
		// The sound is stopped before base.dispose tears down the tween and element managers.
		SoltaRa.instance.sound.stopClip(SOUND.A_chirping_loop);
		
		base.dispose();
		
		_apple = null;
		_appleTree = null;
		_broccoli = null;
		_broccoliPlant = null;
		_tomato = null;
		_tomatoPlant = null;
		_corn = null;
		_cornStalk = null;
		_carrot = null;
	}
	
	override protected void _addEventListeners()
	{
		base._addEventListeners();
		SoltaRa.instance.dispatcher.addEventListener(EVENT.SKIP, _onEventSkip);
	}
	
	override protected void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.SKIP, _onEventSkip);
	}
	
	override protected void _initWorld () 
	{
		base._initWorld ();
		
		//add element
		_elementManager.addElement<SpriteElement>( new SpriteElement(ASSET.NONE, SPRITE.lt_k_intro_bg_back, "Element", 0, 0, 0.6f, 0f, 0f, 0f, 1f, 0, 0, 0) );
		_elementManager.addElement<SpriteElement>( new SpriteElement(ASSET.NONE, SPRITE.lt_k_intro_bg_front, "Element", 0, 0, 0.4f, 0f, 0f, 0f, 1f, 0, 0, 0) );
		
		//add clouds
		_elementManager.addElement<Cloud>( new Cloud(SPRITE.lt_k_intro_cloud1, "Cloud", -48f, -183f, 0.5f, 1f, 1f, 1f, 1f) );
		_elementManager.addElement<Cloud>( new Cloud(SPRITE.lt_k_intro_cloud2, "Cloud", -248f, -206f, 0.5f, 1f, 1f, 1f, 1f) );
		_elementManager.addElement<Cloud>( new Cloud(SPRITE.lt_k_intro_cloud3, "Cloud", 230f, -192f, 0.5f, 1f, 1f, 1f, 1f) );
		
		//set sequence start points
		float _appleStartX = 230f;
		// The plant in each pair is placed at the start point and its character is offset from it;
		// for example, the apple sits at 230 - 50 = 180 and 30 + 10 = 40.
		float _appleYGround = 30f;
		
		_appleTree = _elementManager.addElement<AppleTree>( new AppleTree(_tween, "AppleTree", _appleStartX, _appleYGround, 0.3f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );
		_apple = _elementManager.addElement<AppleCharacter>( new AppleCharacter(_tween, "AppleCharacter", _appleStartX - 50f, _appleYGround + 10f, 0.2f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );
		
		float _broccoliStartX = 105f;
		float _broccoliYGround = 90f;
		
		_broccoliPlant = _elementManager.addElement<BroccoliPlant>( new BroccoliPlant(_tween, "BroccoliPlant", _broccoliStartX, _broccoliYGround, 0.1f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );
		_broccoli = _elementManager.addElement<BroccoliCharacter>( new BroccoliCharacter(_tween, "BroccoliCharacter", _broccoliStartX, _broccoliYGround, -0.1f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );

		float _tomatoStartX = -50f;
		float _tomatoYGround = 75f;
		
		_tomatoPlant = _elementManager.addElement<TomatoPlant>( new TomatoPlant(_tween, "TomatoPlant", _tomatoStartX, _tomatoYGround, 0.1f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );
		// The tomato character lands at -50 - 10 = -60 and 75 + 15 = 90.
		_tomato = _elementManager.addElement<TomatoCharacter>( new TomatoCharacter(_tween, "TomatoCharacter", _tomatoStartX - 10f, _tomatoYGround + 15f, 0f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );

		float _cornStartX = -200f;
		float _cornYGround = 100f;
		
		_cornStalk = _elementManager.addElement<CornStalk>( new CornStalk(_tween, "CornStalk", _cornStartX, _cornYGround, -0.1f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );
		// The corn character sits 165 to the right of its stalk, at -35.
		_corn = _elementManager.addElement<CornCharacter>( new CornCharacter(_tween, "CornCharacter", _cornStartX + 165, _cornYGround, -0.2f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );

		float _carrotStartX = 420f;
		float _carrotYGround = 120f;
		
		_carrot = _elementManager.addElement<CarrotCharacterIntro>( new CarrotCharacterIntro(_tween, "CarrotCharacterIntro", _carrotStartX, _carrotYGround, 0f, 0f, 0f, 0f, 0.4f, 0, 0, 0) );
		
		//start characters
		_apple.startIntroSequence();
		_broccoli.startIntroSequence();
		_tomato.startIntroSequence();
		_corn.startIntroSequence();
		
		// The timers fire in the order broccoli 0.5, corn 0.75, apple 1, tomato 1.25. The world
		// tween only advances in World.update while neither pause flag is set.
		_tween.timer(0.5f, 0).onComplete(_doBroccoliSequence);
		_tween.timer(0.75f, 0).onComplete(_doCornSequence);
		_tween.timer(1, 0).onComplete(_doAppleSequence);
		_tween.timer(1.25f, 0).onComplete(_doTomatoSequence);
		
		ConstantsLocalization.playSound(SOUND.A_chirping_loop, 0.1f, 1f, true, true);
		
		_carrot.startIntroSequence();
		// Runs one zero-time element update here, because World.update does not update elements
		// until start() puts the world in the gameplay state.
		_elementManager.update(0f);
	}
	
	private void _doAppleSequence(params object[] parameters)
	{
		_appleTree.setAnimation(0, SPINE_ANIM.AppleTree_appear, 1f, false, true);
	}
	
	private void _doBroccoliSequence(params object[] parameters)
	{
		_broccoliPlant.setAnimation(0, SPINE_ANIM.BroccoliPlant_appear, 1f, false, true);
		// Broccoli is the only pair whose character also gets a call when its plant appears.
		_broccoli.queueAppear();
	}
	
	private void _doTomatoSequence(params object[] parameters)
	{
		_tomatoPlant.setAnimation(0, SPINE_ANIM.TomatoPlant_appear, 1f, false, true);
	}
	
	private void _doCornSequence(params object[] parameters)
	{
		_cornStalk.setAnimation(0, SPINE_ANIM.CornStalk_appear, 1f, false, true);
	}
	
	//======================================
	//  EVENT
	//======================================
	
	private void _onEventSkip(WMEvent wmEvent)
	{
		// Turns the dispatcher's SKIP event into a flow event. It is added and removed together
		// with the base listeners.
		ConstantsEvent.dispatchFlowEvent(FLOW.SKIP_HIT);
	}
}
