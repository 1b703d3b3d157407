/*
 * Models the stove-top hardware element. It keeps a three-level heat setting, a child Spine
 * animation that plays the transition between levels, and an RFID pool of foods, utensils and
 * cookware built by per-item factory methods. Callers get pooled elements through the typed
 * request methods and list active foods with getActiveFoods. Heat changes all go through
 * _setStateStove, which picks the animation from the old and new levels. The previous, current and
 * primed state objects are exposed to callers and are disposed along with the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Stove : Hardware, ISubStateElement
{
	public enum StateStove
	{
		Off,
		Low,
		High
	}

	/// <summary>
	/// z given to every pooled item created by the factory methods.
	/// </summary>
	private const float _CHILD_Z = -0.2f;
	private HardwareStateInformation _previousState;
	private HardwareStateInformation _currentState;
	private HardwareStateInformation _primedState;
	private RFIDPoolManager _poolManager;
	private SpineAnimatedElement _stoveAnimation;
	private bool _flagIsEmpty;
	/// <summary>
	/// Starts at the enum default, Off, before the constructor's switchToOff call.
	/// </summary>
	private StateStove _stateStove;

	public Stove(WMTweener tweener, string id="Stove", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1, float scaleX=1, float scaleY=1, float scaleZ=1) : base(tweener, TOY_SENDER.STOVE_TOP, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Initialize the fields.
		_poolManager = new RFIDPoolManager();
		_previousState = new HardwareStateInformation();
		_currentState = new HardwareStateInformation();
		_primedState = new HardwareStateInformation();
		_flagIsEmpty = true;

		// Instantiate the stove animation element.
		_stoveAnimation = new SpineAnimatedElement(ASSET.Stove, "Stove Animation", 0, 0, 0, 0, 0, 0, 1, 0.667f, 0.667f, 0);
		addElement<SpineAnimatedElement>(_stoveAnimation);

		// Instantiate the RFID pool.
		_poolManager.createPool(TOY_ITEM.TOMATO, _createTomato, 5);
		_poolManager.createPool(TOY_ITEM.APPLE, _createApple, 5);
		_poolManager.createPool(TOY_ITEM.BURGER, _createBurger, 5);
		_poolManager.createPool(TOY_ITEM.BROCCOLI, _createBroccoli, 5);
		_poolManager.createPool(TOY_ITEM.CARROT, _createCarrot, 5);
		_poolManager.createPool(TOY_ITEM.CORN, _createCorn, 5);
		_poolManager.createPool(TOY_ITEM.EGG, _createEgg, 5);
		_poolManager.createPool(TOY_ITEM.PIZZA, _createPizza, 5);
		_poolManager.createPool(TOY_ITEM.PIE, _createPie, 5);
		_poolManager.createPool(TOY_ITEM.CHEESE, _createCheese, 5);
		_poolManager.createPool(TOY_ITEM.KNIFE, _createKnife, 5);
		_poolManager.createPool(TOY_ITEM.SPATULA, _createSpatula, 5);
		_poolManager.createPool(TOY_ITEM.PAN, _createPan, 5);
		_poolManager.createPool(TOY_ITEM.POT, _createPot, 5);

		// Set the stove off by default.
		switchToOff();
	}
	
	/// <summary>
	/// Gets the state information of the Stove before the last change.
	/// </summary>
	public HardwareStateInformation previousState { get { return _previousState; } }
	
	/// <summary>
	/// Gets the state information of the Stove.
	/// </summary>
	public HardwareStateInformation currentState { get { return _currentState; } }
	
	/// <summary>
	/// Gets the last primed state information of the Stove.
	/// </summary>
	public HardwareStateInformation primedState { get { return _primedState; } }

	/// <summary>
	/// Gets the state of the stove heat.
	/// </summary>
	public StateStove stateStove { get { return _stateStove; } }

	/// <summary>
	/// Gets whether the stove is empty.
	/// </summary>
	public bool isEmpty { get { return _flagIsEmpty; } }
	
	public override void dispose()
	{
		// Dispose of the objects.
		_previousState.dispose();
		// The state objects and the pool are disposed before the base dispose; every field is then
		// nulled, including _stoveAnimation, which is not disposed here.
		_currentState.dispose();
		_primedState.dispose();
		_poolManager.dispose();
		
		// Dispose of the superclass.
		base.dispose();
		
		// Dereference the fields.
		_previousState = null;
		_currentState = null;
		_primedState = null;
		_stoveAnimation = null;
		_poolManager = null;
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
	}

	protected override void _handleEnterComplete(params object[] parameters)
	{
		// Call the superclass.
		base._handleEnterComplete();
	}

	/// <summary>
	/// The element is hidden before the base handler runs.
	/// </summary>
	protected override void _handleLeaveComplete(params object[] parameters)
	{
		// Make the element invisible as the leave has fully completed.
		visible = false;
		
		// Call the superclass.
		base._handleLeaveComplete();
	}

	/// <summary>
	/// Chooses the animation from the pair of old and new levels; for example, Low to High plays
	/// Stove_Hot1_to_Hot2. A same-level call such as Off to Off, which the constructor makes,
	/// matches no inner case and plays nothing.
	/// </summary>
	private void _setStateStove(StateStove state)
	{
		// Get the previous state.
		StateStove stateOld = _stateStove;

		// Set the new state.
		_stateStove = state;

		// Play the appropriate animation based on the state transition.
		switch(stateOld)
		{
			case StateStove.Off:
				switch(_stateStove)
				{
					case StateStove.Low:
						_stoveAnimation.setAnimation(0, SPINE_ANIM.Stove_Hot0_to_Hot1, 1, false, true);
						break;
					case StateStove.High:
						_stoveAnimation.setAnimation(0, SPINE_ANIM.Stove_Hot0_to_Hot2, 1, false, true);
						break;
				}
				break;
			case StateStove.Low:
				switch(_stateStove)
				{
					case StateStove.Off:
						_stoveAnimation.setAnimation(0, SPINE_ANIM.Stove_Hot1_to_Hot0, 1, false, true);
						break;
					case StateStove.High:
						_stoveAnimation.setAnimation(0, SPINE_ANIM.Stove_Hot1_to_Hot2, 1, false, true);
						break;
				}
				break;
			case StateStove.High:
				switch(_stateStove)
				{
					case StateStove.Off:
						_stoveAnimation.setAnimation(0, SPINE_ANIM.Stove_Hot2_to_Hot0, 1, false, true);
						break;
					case StateStove.Low:
						_stoveAnimation.setAnimation(0, SPINE_ANIM.Stove_Hot2_to_Hot1, 1, false, true);
						break;
				}
				break;
		}
	}
	
	/// <summary>
	/// Immediately turns off the stove.
	/// </summary>
	public void switchToOff()
	{
		_setStateStove(StateStove.Off);
	}
	
	/// <summary>
	/// Immediately turns on the stove to low power.
	/// </summary>
	public void switchToLow()
	{
		_setStateStove(StateStove.Low);
	}
	
	/// <summary>
	/// Immediately turns on the stove to high power.
	/// </summary>
	public void switchToHigh()
	{
		_setStateStove(StateStove.High);
	}

	/// <summary>
	/// Each factory builds its item at (0, 0, _CHILD_Z), adds a shadow for foods, adds it as a
	/// child of the stove, and returns it to the pool.
	/// </summary>
	private RFIDElement _createTomato()
	{
		TomatoFood tomato = new TomatoFood(_tweener, "tomato", 0, 0, _CHILD_Z);
		tomato.addShadow(1, 1);
		addElement<TomatoFood>(tomato);
		return tomato;
	}

	private RFIDElement _createApple()
	{
		AppleFood apple = new AppleFood(_tweener, "apple", 0, 0, _CHILD_Z);
		apple.addShadow(1, 1);
		addElement<AppleFood>(apple);
		return apple;
	}

	private RFIDElement _createBroccoli()
	{
		BroccoliFood broccoli = new BroccoliFood(_tweener, "broccoli", 0, 0, _CHILD_Z);
		broccoli.addShadow(1, 1);
		addElement<BroccoliFood>(broccoli);
		return broccoli;
	}

	private RFIDElement _createCorn()
	{
		CornFood corn = new CornFood (_tweener, "corn", 0, 0, _CHILD_Z);
		corn.addShadow(1, 1);
		addElement<CornFood>(corn);
		return corn;
	}

	private RFIDElement _createCarrot()
	{
		CarrotFood carrot = new CarrotFood (_tweener, "carrot", 0, 0, _CHILD_Z);
		carrot.addShadow(1, 1);
		addElement<CarrotFood>(carrot);
		return carrot;
	}

	private RFIDElement _createPizza()
	{
		PizzaFood pie = new PizzaFood(_tweener, "pizza", 0, 0, _CHILD_Z);
		// Pizza and pie get a 2 by 2 shadow, while most foods use 1 by 1; burger and egg use their
		// own sizes.
		pie.addShadow(2, 2);
		addElement<PizzaFood>(pie);
		return pie;
	}

	private RFIDElement _createPie()
	{
		PieFood pie = new PieFood(_tweener, "pie", 0, 0, _CHILD_Z);
		pie.addShadow(2, 2);
		addElement<PieFood>(pie);
		return pie;
	}

	private RFIDElement _createBurger()
	{
		BurgerFood burger = new BurgerFood(_tweener, "burger", 0, 0, _CHILD_Z);
		burger.addShadow(1.45f, 1.75f);
		addElement<BurgerFood>(burger);
		return burger;
	}

	private RFIDElement _createEgg()
	{
		EggFood egg = new EggFood(_tweener, "egg", 0, 0, _CHILD_Z);
		egg.addShadow(1.75f, 1.75f);
		addElement<EggFood>(egg);
		// The egg, pot and pan each get one update with a dt of 0 right after being added.
		egg.update(0);
		return egg;
	}

	private RFIDElement _createCheese()
	{
		CheeseFood cheese = new CheeseFood(_tweener, "cheese", 0, 0, _CHILD_Z);
		cheese.addShadow(1, 1);
		addElement<CheeseFood>(cheese);
		return cheese;
	}

	private RFIDElement _createKnife()
	{
		// Utensils and cookware are created without a shadow.
		KnifeUtensil knife = new KnifeUtensil(_tweener, "knife", 0, 0, _CHILD_Z);
		addElement<KnifeUtensil>(knife);
		return knife;
	}

	private RFIDElement _createSpatula()
	{
		SpatulaUtensil spatula = new SpatulaUtensil (_tweener, "spatula", 0, 0, _CHILD_Z);
		addElement<SpatulaUtensil>(spatula);
		return spatula;
	}

	private RFIDElement _createPot()
	{
		// This cookware has a stove SFX, so pass a reference of the Stove to it.
		PotCookware pot = new PotCookware(this, _tweener, "pot", 0, 0, _CHILD_Z);
		addElement<PotCookware>(pot);
		pot.update(0);
		return pot;
	}

	private RFIDElement _createPan()
	{
		// This cookware has a stove SFX, so pass a reference of the Stove to it.
		PanCookware pan = new PanCookware(this, _tweener, "pan", 0, 0, _CHILD_Z);
		addElement<PanCookware>(pan);
		pan.update(0);
		return pan;
	}

	/// <summary>
	/// Each request method takes an item from the pool by key and casts it with as, so a pooled
	/// element of another type comes back as null rather than throwing.
	/// </summary>
	public AppleFood requestApple()
	{
		AppleFood apple = _poolManager.getItem(TOY_ITEM.APPLE) as AppleFood;
		return apple;
	}

	public BroccoliFood requestBroccoli()
	{
		BroccoliFood broccoli = _poolManager.getItem(TOY_ITEM.BROCCOLI) as BroccoliFood;
		return broccoli;
	}

	public BurgerFood requestBurger()
	{
		BurgerFood burger = _poolManager.getItem(TOY_ITEM.BURGER) as BurgerFood;
		return burger;
	}

	public CarrotFood requestCarrot()
	{
		CarrotFood carrot = _poolManager.getItem (TOY_ITEM.CARROT) as CarrotFood;
		return carrot;
	}

	public CheeseFood requestCheese()
	{
		CheeseFood cheese = _poolManager.getItem(TOY_ITEM.CHEESE) as CheeseFood;
		return cheese;
	}

	public CornFood requestCorn()
	{
		CornFood corn = _poolManager.getItem (TOY_ITEM.CORN) as CornFood;
		return corn;
	}

	public EggFood requestEgg()
	{
		EggFood egg = _poolManager.getItem(TOY_ITEM.EGG) as EggFood;
		return egg;
	}

	public PieFood requestPie()
	{
		PieFood pie = _poolManager.getItem(TOY_ITEM.PIE) as PieFood;
		return pie;
	}

	public PizzaFood requestPizza()
	{
		PizzaFood pizza = _poolManager.getItem(TOY_ITEM.PIZZA) as PizzaFood;
		return pizza;
	}

	public TomatoFood requestTomato()
	{
		TomatoFood tomato = _poolManager.getItem (TOY_ITEM.TOMATO) as TomatoFood;
		return tomato;
	}

	public KnifeUtensil requestKnife()
	{
		KnifeUtensil knife = _poolManager.getItem(TOY_ITEM.KNIFE) as KnifeUtensil;
		return knife;
	}

	public SpatulaUtensil requestSpatula()
	{
		SpatulaUtensil spatula = _poolManager.getItem(TOY_ITEM.SPATULA) as SpatulaUtensil;
		return spatula;
	}

	public PanCookware requestPan()
	{
		PanCookware pan = _poolManager.getItem(TOY_ITEM.PAN) as PanCookware;
		return pan;
	}

	public PotCookware requestPot()
	{
		PotCookware pot = _poolManager.getItem(TOY_ITEM.POT) as PotCookware;
		return pot;
	}

	/// <summary>
	/// Only food keys are accepted; any other key logs an error and returns null, so callers must
	/// check the result.
	/// </summary>
	public List<Food> getActiveFoods(TOY_ITEM toyItem)
	{
		if (ConstantsKitchen.isToyItemFood(toyItem))
		{
			// Get the list of items from the pool.
			List<RFIDElement> items = _poolManager.getActiveItems(toyItem);
			
			// Convert the item types.
			return items.ConvertAll<Food>(delegate(RFIDElement x)
			{
				return x as Food;
			});
		}
		else // if
		{
			// Warn about the error!
			Debug.LogError("[Stove](getActiveFoods) Nonfood TOY_ITEM passed.");
			return null;
		} // else
	}

	/// <summary>
	/// Starts the sound for the cookware named in currentState: the pan gets startSFX(1) and the
	/// pot the default; any other cookware state does nothing.
	/// </summary>
	private void _startSFX()
	{
		switch(currentState.stateCookware)
		{
			case STATE_COOKWARE.PAN:
				requestPan().startSFX(1);
				break;
			case STATE_COOKWARE.POT:
				requestPot().startSFX();
				break;
		}
	}

	/// <summary>
	/// Stops the sound on each active pot and pan, then clears the temporary lists built for the
	/// loop.
	/// </summary>
	private void _stopSFX()
	{
		List<SpriteElement> pots = _poolManager.getActiveItems(TOY_ITEM.POT).ConvertAll<SpriteElement>(delegate(RFIDElement x)
		{
			return x;
		});
		List<PanCookware> pans = _poolManager.getActiveItems(TOY_ITEM.PAN).ConvertAll<PanCookware>(delegate(RFIDElement x)
		{
			return x as PanCookware;
		});

		foreach(PotCookware pot in pots)
			pot.stopSFX();
		foreach(PanCookware pan in pans)
			pan.stopSFX();

		pots.Clear();
		pans.Clear();
	}
}
