/*
 * Runs a three-step apple sauce recipe on the recipe book's right page: place a pot on the stove
 * top, add an apple, then turn the stove switch to medium heat. The base class hooks are filled
 * per step: _setSenderAndItem sets the toy event to wait for, the VO and animation methods play
 * the matching clips and tweens, and _playStepFinishAnimation loads _timer. _update counts _timer
 * down each frame and calls _goToNextStep when it runs out, so every step here advances from that
 * timer rather than from a tween callback.
 */
using UnityEngine;
using Analytics;

public class ScriptRecipeAppleSauce : ScriptRecipeBase
{
	/// <summary>
	/// Parent of every scene element, so scaling or popping it in moves the whole scene together.
	/// </summary>
	private Element _container;
    private Stove _stove;
    private AppleFood _apple;
    private SpriteElement _appleSauce;
    /// <summary>
    /// Seconds left before the current step's finish sequence continues; _update only counts while
    /// it is above 0, so 0 means nothing is pending.
    /// </summary>
    private float _timer;

	public ScriptRecipeAppleSauce(WorldMode pWorld):base(pWorld)
	{
        _timer = 0;

        _container = _recipeBook.rightPage.addElement<Element>(new Element(ASSET.NONE, "Container", 75,  0,0, 0, 0, 0, 1, 0, 0, 0));
        _blueBG = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.bluesoft, "Element", 5,-30,-0.1f, 0, 0, 0, 1.2f, 0, 0, 0));
        _stove = _container.addElement<Stove>(new Stove(_world.getTweener(), "Stove",       5,-10,-1, 0, 0, 0, 1, 1, 1, 1));
        _pot = _container.addElement<PotCookware>(new PotCookware(null, _world.getTweener(), "Pot", 0, 0, -1.11f, 0, 0, 0, 0.4f, 1, 1, 1));
        _apple = _container.addElement<AppleFood>(new AppleFood(_world.getTweener(), "Apple", 0, 0, -1.1f, 0, 0, 0, 1, 1, 1, 1));
        // Finished apple sauce image, kept hidden until the first timer expiry of step 2.
        _appleSauce = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.lt_k_r8_finish, "Element", 40, 65, -1.3f, 0, 0, 0, 1, 0, 0, 0));

        _pot.visible = false;
        _stove.visible = true;
        _apple.visible = false;
        _appleSauce.visible = false;

        // Scale 0 keeps the whole scene invisible until step 0's start animation pops the
        // container in.
        _container.scale = 0;
        _container.visible = true;
        _container.render();
	}
	
	public override void dispose ()
	{
		// Base cleanup runs first, then the local element references are dropped.
		base.dispose();

        _stove    = null;
        _apple = null;
        _appleSauce = null;
        _container = null;
    }

    /// <summary>
    /// Steps outside 0 to 2 leave _stepEvent as it was.
    /// </summary>
    protected override void _setSenderAndItem(bool isRepeatingStep)
    {
		switch (_currentRecipeStep)
        {
		case 0:
			_stepEvent.item = TOY_ITEM.POT;
			_stepEvent.sender = TOY_SENDER.STOVE_TOP;
			_stepEvent.toyEvent = TOY_EVENT.ATTACHED;
			break;

		case 1:
			_stepEvent.item = TOY_ITEM.APPLE;
			_stepEvent.sender = TOY_SENDER.STOVE_TOP;
			_stepEvent.toyEvent = TOY_EVENT.ATTACHED;
			break;

		case 2:
			_stepEvent.item = TOY_ITEM.NONE;
			_stepEvent.sender = TOY_SENDER.STOVE_SWITCH;
			_stepEvent.toyEvent = TOY_EVENT.STOVE_HEAT_MED;
			break;
		}
	}

	protected override void _playStepStartVO ()
    {
		switch (_currentRecipeStep)
        {
		case 0:
			// Queued rather than cleared and played, so it plays after any clip already waiting;
			// _setInputTimer is passed as its completion callback.
			VOManager.instance.queueClip(SOUND.VO_323, VO_QUEUE_ID.DEFAULT, 1, _setInputTimer);
			break;

		case 1:
			// The queue is cleared so this clip plays now, and VO_382 is queued behind it carrying
			// the _setInputTimer callback.
			VOManager.instance.clearQueueAndPlay(SOUND.VO_368, VO_QUEUE_ID.DEFAULT, 1, null);
			VOManager.instance.queueClip(SOUND.VO_382, VO_QUEUE_ID.DEFAULT, 1, _setInputTimer);
			break;
			
		case 2:
			VOManager.instance.clearQueueAndPlay(SOUND.VO_385, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer);
			break;
		}
	}

	protected override void _playStepFinishVO ()
    {
		switch (_currentRecipeStep)
        {
		case 0:
			break;

		case 1:
			break;

		case 2:
			VOManager.instance.clearQueueAndPlay(ConstantsVO.getRecipeRewardListVO());
			break;
		}
	}

	protected override void _playStepStartAnimation ()
    {
		switch (_currentRecipeStep)
        {
		case 0:
			// Shrunk before the container grows, so the stove ends at 0.35 of the container's
			// scale.
			_stove.scale = 0.35f;
			WMTweenUtils.easePopIn(_container, _world.getTweener(), 0.75f, 1, 0.6f, 0);
			break;
			
		case 1:
			break;
			
		case 2:
			break;
		}
	}

	protected override void _playStepFinishAnimation()
    {
		switch (_currentRecipeStep)
        {
		case 0:
            // The pot appears only once step 0 succeeds; the 1-second timer gives the drop time
            // before _update moves to step 1.
            _pot.setFilled();
            _pot.visible = true;
            _pot.enterDrop(0, -35, -1.11f , 0.4f, false);
			_timer = 1;
			break;

		case 1:
            _apple.y = -75;
			_apple.scale = 0.5f;
			_apple.idle ();
            _apple.visible = true;
            _apple.enterSplashRecipe(0, -60);
            _timer = 1.5f;
			break;

		case 2:
			_stove.switchToLow ();
			_pot.simmer(PotCookware.POT_SKIN.WATER);
			_timer = 1.5f;
			break;
		}
	}
	
	protected override void _update (float dt)
	{
        base._update(dt);
		
        // Example: with _timer at 1.5 and dt about 0.0167 (60 frames per second), the switch below
        // runs on roughly the 90th frame.
        if (_timer > 0)
        {
            _timer -= dt;
            if (_timer <= 0)
            {
                switch (_currentRecipeStep)
                {
                case 0:
                    _goToNextStep();
                    break;

                case 1:
                    _goToNextStep();
                    break;

                case 2:
                    // Step 2 uses the timer twice: the first expiry reveals the sauce, starts the
                    // stir and waits 5 seconds; the second, with the sauce already visible,
                    // advances.
                    if (!_appleSauce.isVisible)
                    {
                        _appleSauce.scale = 0;
                        _appleSauce.visible = true;
                        WMTweenUtils.easePopIn(_appleSauce, _world.getTweener(), 0.3f, 0.6f, 0.4f, 0);
                        _pot.startStirWaterTo(PotCookware.POT_SKIN.APPLE);
                        _timer = 5f;
                    }
                    else
                        _goToNextStep();
                    break;
                }
            }
        }
	}
}
