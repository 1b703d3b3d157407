/// <summary>
/// Corn item whose look is driven by two stacked Spine animations through a small state machine.
/// The constructor builds both animations inside the inherited food container and enters IDLE. The
/// public methods and the _slice override only pick a state; _setStateCorn sets visibility and
/// clips for that state and then renders, so every state change passes through it.
/// </summary>
public class CornFood : Food
{
	private enum STATE_CORN
	{
		NONE,
		IDLE,
		SLICE,
		GRAY_IDLE,
		GRAY_TO_COLOR,
		PLATE
	}

	private CornFood.STATE_CORN _stateCorn;

	public CornFood(WMTweener tweener, string id = "Corn", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 1f, float scaleY = 1f, float scaleZ = 1f) : base(tweener, TOY_ITEM.CORN, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Front and back animations get the same arguments except z, -0.01 against 0.01; adding
		// both to _food means any tween on the container moves and scales them together.
		this._frontAnimation = new CornAnimation(this, "CornAnimation", 0f, 0f, -0.01f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		this._backAnimation = new CornAnimation(this, "CornAnimation", 0f, 0f, 0.01f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f);
		this._food.addElement<SpineAnimatedElement>(this._frontAnimation);
		this._food.addElement<SpineAnimatedElement>(this._backAnimation);
		// The field starts at NONE and _setStateCorn overwrites it at once, so a new corn is
		// already idle.
		this._stateCorn = CornFood.STATE_CORN.NONE;
		this._setStateCorn(CornFood.STATE_CORN.IDLE);
	}

	private void _setStateCorn(CornFood.STATE_CORN state)
	{
		this._stateCorn = state;
		switch (this._stateCorn)
		{
		case CornFood.STATE_CORN.IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Corn_Idle, 1f, true, true);
			this._backAnimation.setToSetupPose();
			this._backAnimation.timeScale = 0f;
			break;
		// SLICE is the only state that shows the back animation, so the two slice clips play as
		// separate halves; every other state hides the back and returns it to its setup pose.
		case CornFood.STATE_CORN.SLICE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = true;
			this._backAnimation.render();
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Corn_Slice_Front, 1f, false, true);
			this._backAnimation.setAnimation(0, SPINE_ANIM.Corn_Slice_Back, 1f, false, true);
			ConstantsLocalization.playSound(SOUND.A_slice_hard, 1f, 1f, true, false);
			break;
		// GRAY_IDLE and GRAY_TO_COLOR use the same clip and differ only in the third argument, 0
		// against 1, and the fifth, true against false.
		case CornFood.STATE_CORN.GRAY_IDLE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Corn_Gray_to_Color, 0f, false, true);
			this._backAnimation.setToSetupPose();
			break;
		case CornFood.STATE_CORN.GRAY_TO_COLOR:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Corn_Gray_to_Color, 1f, false, false);
			this._backAnimation.setToSetupPose();
			break;
		case CornFood.STATE_CORN.PLATE:
			this._frontAnimation.visible = true;
			this._backAnimation.visible = false;
			this._frontAnimation.setAnimation(0, SPINE_ANIM.Corn_Plate, 1f, false, false);
			this._backAnimation.setToSetupPose();
			break;
		}
		this.render();
	}

	protected override void _slice()
	{
		this._setStateCorn(CornFood.STATE_CORN.SLICE);
	}

	public override void idle()
	{
		this._setStateCorn(CornFood.STATE_CORN.IDLE);
	}

	public void performGrayIdle()
	{
		this._setStateCorn(CornFood.STATE_CORN.GRAY_IDLE);
	}

	public void performGrayToColor()
	{
		this._setStateCorn(CornFood.STATE_CORN.GRAY_TO_COLOR);
	}

	public void performPlate()
	{
		this._setStateCorn(CornFood.STATE_CORN.PLATE);
	}
}
