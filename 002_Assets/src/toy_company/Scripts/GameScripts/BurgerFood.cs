/*
 * Controls a hamburger prop whose front and back Spine layers move through idle, slice, circle,
 * spatula flip, cheese melt and plating states. Public perform methods and the idle and slice
 * overrides all go through _setStateBurger, which records the state, sets layer visibility and
 * clips, then redraws. The front layer's Complete event feeds back into the same setter, so the
 * one-shot cheese and plating clips pass to their idle holds on their own. The handler is attached
 * in the constructor and detached in dispose.
 */
using Spine;

public class BurgerFood : Food
{
    /// <summary>
    /// NONE is only the placeholder before the constructor switches to IDLE; CHEESE_IDLE and
    /// PLATE_BURGER_IDLE are reached only through the Complete handler.
    /// </summary>
    private enum STATE_BURGER
    {
        NONE = 0,
        IDLE,
        SLICE,
        CIRCLE_BURGER,
        CIRCLE_NO_BURGER,
        SPATULA_FLIP,
        CHEESE,
        CHEESE_IDLE,
        PLATE_IDLE,
        PLATE_BURGER,
        PLATE_BURGER_IDLE
    }

    private STATE_BURGER _stateBurger;

    /* constructor */
    public BurgerFood(
	WMTweener tweener,
	string id="Burger",
	float x=0, float y=0, float z=0,
	float rotX=0, float rotY=0, float rotZ=0,
	float scale=1, float scaleX=1, float scaleY=1, float scaleZ=1)
	: base(
	tweener,
	TOY_ITEM.BURGER, SPRITE.NONE,
	id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _shadowOffsetY = 0;

        // Both layers share the same animation and differ only in z offset (-0.01 and 0.01).
        _frontAnimation = new HamburgerAnimation(this, "HamburgerAnimation", 0, 0, -0.01f);
        _backAnimation = new HamburgerAnimation(this, "HamburgerAnimation", 0, 0, 0.01f);
        // Only the front layer's completions are observed; in every state except SLICE the back
        // layer is hidden.
        _frontAnimation.skeletonAnimation.state.Complete += _handleFrontAnimationComplete;
        _food.addElement(_frontAnimation);
        _food.addElement(_backAnimation);

        _stateBurger = STATE_BURGER.NONE;
        _setStateBurger(STATE_BURGER.IDLE);
    }

    //_______________________________________________________________________________________
    // DISPOSE
    //_______________________________________________________________________________________

    public override void dispose()
    {
        // Detaches the handler before the base teardown, so the Spine state no longer calls into
        // this object.
        _frontAnimation.skeletonAnimation.state.Complete -= _handleFrontAnimationComplete;
        base.dispose();
    }

    //_______________________________________________________________________________________
    // VARIABLE METHODS
    //_______________________________________________________________________________________

    private void _setStateBurger(STATE_BURGER state)
    {
        _stateBurger = state;
        switch (_stateBurger) {
		case STATE_BURGER.IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_Idle);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.SLICE:
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_Slice_Front, 1, false);
                    _backAnimation.setAnimation(0, SPINE_ANIM.Hamburger_Slice_Back, 1, false);
                // SLICE is the only burger state that plays a sound, and it uses the meat slice
                // sound rather than the hard slice one.
                ConstantsLocalization.playSound(SOUND.A_meat_slice);
			break;
		case STATE_BURGER.CIRCLE_BURGER:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_Circle, 1, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.CIRCLE_NO_BURGER:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_Circle_NoBurger, 1, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.SPATULA_FLIP:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_spatula_flip, 1, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.CHEESE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_cheesemelt, 1, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.CHEESE_IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			// CHEESE_IDLE holds its clip with 0 as the third argument, and PLATE_IDLE and
			// PLATE_BURGER_IDLE do the same with their clips.
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_cheesemelt_idle, 0, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.PLATE_IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_burger_fin_start, 0, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.PLATE_BURGER:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_burger_fin, 1, false);
			_backAnimation.setToSetupPose();
			break;
		case STATE_BURGER.PLATE_BURGER_IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Hamburger_burger_fin_idle, 0, false);
			_backAnimation.setToSetupPose();
			break;
        }

        render();
    }

    //_______________________________________________________________________________________
    // OVERRIDE METHODS
    //_______________________________________________________________________________________

    protected override void _slice()
    {
        _setStateBurger(STATE_BURGER.SLICE);
    }

    /// <summary>
    /// Public override that returns the burger to IDLE from any state.
    /// </summary>
    public override void idle()
    {
        _setStateBurger(STATE_BURGER.IDLE);
    }

    //_______________________________________________________________________________________
    // CORE METHODS
    //_______________________________________________________________________________________

    public void performCircleBurger()
    {
        _setStateBurger(STATE_BURGER.CIRCLE_BURGER);
    }

    public void performCircleNoBurger()
    {
        _setStateBurger(STATE_BURGER.CIRCLE_NO_BURGER);
    }

    public void performSpatulaFlip()
    {
        _setStateBurger(STATE_BURGER.SPATULA_FLIP);
    }

    public void performCheese()
    {
        _setStateBurger(STATE_BURGER.CHEESE);
    }

    public void performPlateIdle()
    {
        _setStateBurger(STATE_BURGER.PLATE_IDLE);
    }

    public void performPlateBurger()
    {
        _setStateBurger(STATE_BURGER.PLATE_BURGER);
    }

    //_______________________________________________________________________________________
    // EVENT METHODS
    //_______________________________________________________________________________________

    private void _handleFrontAnimationComplete(AnimationState state, int trackIndex, int loop)
    {
        // Runs on any completion on the front layer, whatever the track or loop count. Only CHEESE
        // and PLATE_BURGER advance, to CHEESE_IDLE and PLATE_BURGER_IDLE, and every other state
        // ignores the event. Because the setter runs inside the Spine event, the new clip starts
        // during that callback.
        switch (_stateBurger) {
		case STATE_BURGER.CHEESE:
			_setStateBurger(STATE_BURGER.CHEESE_IDLE);
			break;
		case STATE_BURGER.PLATE_BURGER:
			_setStateBurger(STATE_BURGER.PLATE_BURGER_IDLE);
			break;
        }
    }
}
