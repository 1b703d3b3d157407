/*
 * A cutting board hardware piece that owns pools of food, utensil and cookware child elements,
 * keeps three state records (previous, current and primed) and can flash a glow overlay. The
 * constructor registers one factory per toy item with an RFIDPoolManager. Each factory builds its
 * element at the board's origin with a shared z offset, adds it as a child and returns it. The
 * request methods hand out pooled items cast to their concrete types, and getActiveFoods returns
 * the in-use items of one food type.
 */
using System.Collections.Generic;

public class CuttingBoard:Hardware, ISubStateElement
{
	/// <summary>
	/// The z offset given to every pooled child, so each one sits at a different depth from the
	/// board.
	/// </summary>
	private const float _CHILD_Z = -0.1f;

	/// <summary>
	/// Three separate records that this class only creates, exposes and disposes; it never copies
	/// between them.
	/// </summary>
	private HardwareStateInformation _previousState;
	private HardwareStateInformation _currentState;
	private HardwareStateInformation _primedState;

	private RFIDPoolManager _poolManager;

	private SpriteElement _highlight;

	//--------------------------------------
	// CONSTRUCTOR
	//--------------------------------------

	public CuttingBoard(WMTweener tweener,string id="CuttingBoard",float x=0,float y=0,float z=0,float rotX=0,float rotY=0,float rotZ=0,float scale=1,float scaleX=1,float scaleY=1,float scaleZ=1):base(tweener,TOY_SENDER.CUTTING_BOARD,SPRITE.lt_k_board,id,x,y,z,rotX,rotY,rotZ,scale,scaleX,scaleY,scaleZ)
	{
		// The pool manager is created before the createPool calls below. Each state record is its
		// own instance.
		_poolManager=new RFIDPoolManager();
		
		_previousState=new HardwareStateInformation();
		_currentState=new HardwareStateInformation();
		_primedState=new HardwareStateInformation();
		
		// foods

		_poolManager.createPool(TOY_ITEM.TOMATO,_createTomato,5);
		_poolManager.createPool(TOY_ITEM.APPLE,_createApple,5);
		_poolManager.createPool(TOY_ITEM.BURGER,_createBurger,5);
		_poolManager.createPool(TOY_ITEM.BROCCOLI,_createBroccoli,5);
		_poolManager.createPool(TOY_ITEM.CARROT,_createCarrot,5);
		_poolManager.createPool(TOY_ITEM.CORN,_createCorn,5);
		_poolManager.createPool(TOY_ITEM.EGG,_createEgg,5);
		_poolManager.createPool(TOY_ITEM.PIZZA,_createPizza,5);
		_poolManager.createPool(TOY_ITEM.PIE,_createPie,5);
		_poolManager.createPool(TOY_ITEM.CHEESE,_createCheese,5);
		
		// utensils

		_poolManager.createPool(TOY_ITEM.KNIFE,_createKnife,1);
		_poolManager.createPool(TOY_ITEM.SPATULA,_createSpatula,1);

		// cookwares

		_poolManager.createPool(TOY_ITEM.PAN,_createPan,1);
		_poolManager.createPool(TOY_ITEM.POT,_createPot,1);

		// animations

		_highlight=addElement<SpriteElement>(new SpriteElement(ASSET.NONE,SPRITE.lt_k_board_glow,"glow",0,0,0,0,0,0,2));

		_highlight.alpha=0;
	}
	//------------------------------------------------------------------
	// GETTER/SETTERS
	//------------------------------------------------------------------
	public HardwareStateInformation previousState{get{return _previousState;}}
	public HardwareStateInformation currentState{get{return _currentState;}}
	public HardwareStateInformation primedState{get{return _primedState;}}
	//------------------------------------------------------------------
	// PUBLIC
	//------------------------------------------------------------------
	public override void dispose()
	{
		// The state records and the pool are disposed before base.dispose(). Every reference is
		// then nulled, so the board cannot be used afterward.
		_previousState.dispose();
		_currentState.dispose();
		_primedState.dispose();

		_poolManager.dispose();

		base.dispose();

		_highlight=null;
		_previousState=null;
		_currentState=null;
		_primedState=null;
		_poolManager=null;
	}
	//------------------------------------------------------------------
	// PROTECTED
	//------------------------------------------------------------------
	protected override void _handleEnterComplete(params object[] parameters)
	{
		base._handleEnterComplete(parameters);
	}
	protected override void _handleLeaveComplete(params object[] parameters)
	{
		base._handleLeaveComplete(parameters);
	}
	//------------------------------------------------------------------
	// PUBLIC
	//------------------------------------------------------------------
	public void performHighlight()
	{
		// Two tweens act on the same alpha. The first goes to 1 over 0.3 with quad ease-out. The
		// second goes back to 0 over 0.3 with quad ease-in and a 0.1 delay. The fourth argument is
		// true for the first tween and false for the second.
		_tweener.tween(_highlight,0.3f,new Dictionary<string,float>(){{"alpha",1}},true,EASE.EASE_QUAD_OUT);
		_tweener.tween(_highlight,0.3f,new Dictionary<string,float>(){{"alpha",0}},false,EASE.EASE_QUAD_IN,0.1f);
	}
	//------------------------------------------------------------------
	// FACTORY
	//------------------------------------------------------------------
	private RFIDElement _createTomato()
	{
		TomatoFood result=new TomatoFood(_tweener,"tomato"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		// Tomato, apple, broccoli, corn, carrot and cheese use the default shadow. Pizza, pie,
		// burger and egg pass their own shadow sizes.
		result.addShadow();
		addElement<TomatoFood>(result);
		return result;
	}
	private RFIDElement _createApple()
	{
		AppleFood result=new AppleFood(_tweener,"apple"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow();
		addElement<AppleFood>(result);
		return result;
	}
	private RFIDElement _createBroccoli()
	{
		BroccoliFood result=new BroccoliFood(_tweener,"broccoli"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow();
		addElement<BroccoliFood>(result);
		return result;
	}
	private RFIDElement _createCorn()
	{
		CornFood result=new CornFood(_tweener,"corn"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow();
		addElement<CornFood>(result);
		return result;
	}
	private RFIDElement _createCarrot()
	{
		CarrotFood result=new CarrotFood(_tweener,"carrot"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow();
		addElement<CarrotFood>(result);
		return result;
	}
	private RFIDElement _createPizza()
	{
		PizzaFood result=new PizzaFood(_tweener,"pizza"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow(2,2);
		addElement<PizzaFood>(result);
		return result;
	}
	private RFIDElement _createPie()
	{
		PieFood result=new PieFood(_tweener,"pie"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow(2,2);
		addElement<PieFood>(result);
		return result;
	}
	private RFIDElement _createBurger()
	{
		BurgerFood result=new BurgerFood(_tweener,"burger"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow(1.45f,1.75f);
		addElement<BurgerFood>(result);
		return result;
	}
	private RFIDElement _createEgg()
	{
		EggFood result=new EggFood(_tweener,"egg"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow(1.75f,1.75f);
		addElement<EggFood>(result);
		// The egg, pot and pan each get one update(0) right after being added, so they are set up
		// with zero elapsed time before being returned to the pool.
		result.update(0);
		return result;
	}
	private RFIDElement _createCheese()
	{
		CheeseFood result=new CheeseFood(_tweener,"cheese"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		result.addShadow();
		addElement<CheeseFood>(result);
		return result;
	}

	private RFIDElement _createKnife()
	{
		// Utensils and cookware get no shadow, unlike every food.
		KnifeUtensil result=new KnifeUtensil(_tweener,"knife"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		addElement<KnifeUtensil>(result);
		return result;
	}
	private RFIDElement _createSpatula()
	{
		SpatulaUtensil result=new SpatulaUtensil(_tweener,"spatula"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		addElement<SpatulaUtensil>(result);
		return result;
	}
	private RFIDElement _createPot()
	{
		// Cookware is given the board itself as well as the tweener.
		PotCookware result=new PotCookware(this,_tweener,"pot"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		addElement<PotCookware>(result);
		result.update(0);
		return result;
	}
	private RFIDElement _createPan()
	{
		PanCookware result=new PanCookware(this,_tweener,"pan"  ,0,0,_CHILD_Z,0,0,0,1,1,1,1);
		addElement<PanCookware>(result);
		result.update(0);
		return result;
	}
	//------------------------------------------------------------------
	// FOOD
	//------------------------------------------------------------------
	public AppleFood requestApple()
	{
		// Each request method casts with "as", so a pooled item of another type comes back as null
		// instead of throwing.
		return _poolManager.getItem(TOY_ITEM.APPLE) as AppleFood;
	}
	public BroccoliFood requestBroccoli()
	{
		return _poolManager.getItem(TOY_ITEM.BROCCOLI) as BroccoliFood;
	}
	public BurgerFood requestBurger()
	{
		return _poolManager.getItem(TOY_ITEM.BURGER) as BurgerFood;
	}
	public CarrotFood requestCarrot()
	{
		return _poolManager.getItem(TOY_ITEM.CARROT) as CarrotFood;
	}
	public CheeseFood requestCheese()
	{
		return _poolManager.getItem(TOY_ITEM.CHEESE) as CheeseFood;
	}
	public CornFood requestCorn()
	{
		return _poolManager.getItem(TOY_ITEM.CORN) as CornFood;
	}
	public EggFood requestEgg()
	{
		return _poolManager.getItem(TOY_ITEM.EGG) as EggFood;
	}
	public PieFood requestPie()
	{
		return _poolManager.getItem(TOY_ITEM.PIE) as PieFood;
	}
	public PizzaFood requestPizza()
	{
		return _poolManager.getItem(TOY_ITEM.PIZZA) as PizzaFood;
	}
	public TomatoFood requestTomato()
	{
		return _poolManager.getItem(TOY_ITEM.TOMATO) as TomatoFood;
	}
	//------------------------------------------------------------------
	// UTENSILS
	//------------------------------------------------------------------
	public KnifeUtensil requestKnife()
	{
		return _poolManager.getItem(TOY_ITEM.KNIFE) as KnifeUtensil;
	}
	public SpatulaUtensil requestSpatula()
	{
		return _poolManager.getItem(TOY_ITEM.SPATULA) as SpatulaUtensil;
	}
	//------------------------------------------------------------------
	// COOKWARE
	//------------------------------------------------------------------
	public PanCookware requestPan()
	{
		return _poolManager.getItem(TOY_ITEM.PAN) as PanCookware;
	}
	public PotCookware requestPot()
	{
		return _poolManager.getItem(TOY_ITEM.POT) as PotCookware;
	}
	//------------------------------------------------------------------
	// COLLECTIONS
	//------------------------------------------------------------------
	public List<Food> getActiveFoods(TOY_ITEM toyItem)
	{
		// Only food toy items are accepted. Any other item logs an error and returns null, so
		// callers must check the result.
		if(ConstantsKitchen.isToyItemFood(toyItem))
		{
			// ConvertAll builds a new List<Food>; any item that is not a Food becomes a null entry
			// in it.
			return _poolManager.getActiveItems(toyItem).ConvertAll<Food>(x=>x as Food);
		}
		else
		{
			UnityEngine.Debug.LogError("[Stove](getActiveFoods) Nonfood TOY_ITEM passed.");
			return null;
		}
	}
}
