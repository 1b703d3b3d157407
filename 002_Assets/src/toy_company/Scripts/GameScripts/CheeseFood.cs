/*
 * Moves a cheese prop through idle, slice, shredding and sandwich-plating states using front and
 * back copies of one Spine animation. The slice hook and the public methods call _setStateCheese,
 * which records the state, configures both layers, plays the soft slice sound when slicing and
 * redraws. The front layer's Complete event, attached in the constructor and removed in dispose,
 * moves the two landing states on to their idle holds. Callers only start a landing, and the hold
 * follows without another call.
 */
using Spine;

public class CheeseFood : Food
{
    /// <summary>
    /// NONE comes before the first IDLE; SANDWICH_IDLE and SANDWICH_PLATE_IDLE have no public entry
    /// and are reached only through the Complete handler.
    /// </summary>
    private enum STATE_CHEESE
    {
        NONE = 0,
        IDLE,
        SLICE,
        SHRED,
        PLATE_IDLE,
        SANDWICH_PLATE_LAND,
        SANDWICH_PLATE_IDLE,
        SANDWICH_LAND,
        SANDWICH_IDLE
    }

    private STATE_CHEESE _stateCheese;

    /**
	 * @constructor
	 */
    public CheeseFood(
	WMTweener tweener,
	string id="Cheese",
	float x=0, float y=0, float z=0,
	float rotX=0, float rotY=0, float rotZ=0,
	float scale=1, float scaleX=1, float scaleY=1, float scaleZ=1)
	: base(tweener,
	TOY_ITEM.CHEESE, SPRITE.NONE,
	id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        // The layers differ only in z offset, -0.01 for the front and 0.01 for the back.
        _frontAnimation = new CheeseAnimation(this, "CheeseAnimation", 0, 0, -0.01f);
        _backAnimation = new CheeseAnimation(this, "CheeseAnimation", 0, 0, 0.01f);
        _food.addElement(_frontAnimation);
        _food.addElement(_backAnimation);

        _frontAnimation.skeletonAnimation.state.Complete += _handleFrontAnimationComplete;

        _stateCheese = STATE_CHEESE.NONE;
        _setStateCheese(STATE_CHEESE.IDLE);
    }

    //_______________________________________________________________________________________
    // DISPOSE
    //_______________________________________________________________________________________

    public override void dispose()
    {
        // Unhooks the handler before base.dispose, so the front skeleton state stops calling back
        // into this object.
        _frontAnimation.skeletonAnimation.state.Complete -= _handleFrontAnimationComplete;
        base.dispose();
    }

    //_______________________________________________________________________________________
    // VARIABLE METHODS
    //_______________________________________________________________________________________

    private void _setStateCheese(STATE_CHEESE state)
    {
        _stateCheese = state;
        switch (_stateCheese) {
		// Every state except SLICE shows only the front layer and freezes the back one at its
		// setup pose with timeScale 0.
		case STATE_CHEESE.IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Idle);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CHEESE.SLICE:
			_frontAnimation.visible = true;
			_backAnimation.visible = true;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Slice_Front, 1, false);
			_backAnimation.setAnimation(0, SPINE_ANIM.Cheese_Slice_Back, 1, false);
                ConstantsLocalization.playSound(SOUND.A_slice_soft);
			break;
		case STATE_CHEESE.SHRED:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			// Shredding uses the same short call form as idle, with no extra arguments;
			// stopShredding ends it by returning to IDLE.
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Shredding);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CHEESE.PLATE_IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			// PLATE_IDLE, SANDWICH_PLATE_IDLE and SANDWICH_IDLE hold their clips with 0 as the
			// third argument, while the two landing states pass 1.
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Sandwich_plateonly, 0, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CHEESE.SANDWICH_PLATE_LAND:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Sandwich_land_plate, 1, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CHEESE.SANDWICH_PLATE_IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Sandwich_idle_plate, 0, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CHEESE.SANDWICH_LAND:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Sandwich_land, 1, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
		case STATE_CHEESE.SANDWICH_IDLE:
			_frontAnimation.visible = true;
			_backAnimation.visible = false;
			_frontAnimation.setAnimation(0, SPINE_ANIM.Cheese_Sandwich_idle, 0, false);
			_backAnimation.setToSetupPose();
			_backAnimation.timeScale = 0;
			break;
        }
        render();
    }

    //_______________________________________________________________________________________
    // OVERRIDE METHODS
    //_______________________________________________________________________________________

    protected override void _slice()
    {
        _setStateCheese(STATE_CHEESE.SLICE);
    }

    public void performShred()
    {
        _setStateCheese(STATE_CHEESE.SHRED);
    }

    public void stopShredding()
    {
        _setStateCheese(STATE_CHEESE.IDLE);
    }

    public void performCheeseSanwichLand()
    {
        _setStateCheese(STATE_CHEESE.SANDWICH_LAND);
    }

    /// <summary>
    /// Starts the plate landing; once its clip completes on the front layer, the handler switches
    /// to SANDWICH_PLATE_IDLE.
    /// </summary>
    public void performCheeseSanwichLandPlate()
    {
        _setStateCheese(STATE_CHEESE.SANDWICH_PLATE_LAND);
    }

    public void setToEmptyPlate()
    {
        _setStateCheese(STATE_CHEESE.PLATE_IDLE);
    }

    //_______________________________________________________________________________________
    // EVENT METHODS
    //_______________________________________________________________________________________

    private void _handleFrontAnimationComplete(AnimationState state, int trackIndex, int loop)
    {
        // Runs on any front-layer completion, whatever the track or loop count. Only SANDWICH_LAND
        // and SANDWICH_PLATE_LAND move on, to SANDWICH_IDLE and SANDWICH_PLATE_IDLE, and all other
        // states ignore it.
        switch (_stateCheese) {
		case STATE_CHEESE.SANDWICH_LAND:
			_setStateCheese(STATE_CHEESE.SANDWICH_IDLE);
			break;
		case STATE_CHEESE.SANDWICH_PLATE_LAND:
			_setStateCheese(STATE_CHEESE.SANDWICH_PLATE_IDLE);
			break;
        }
    }
}
