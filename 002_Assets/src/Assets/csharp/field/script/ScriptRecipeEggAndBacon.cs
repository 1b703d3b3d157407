/*
 * Runs a three-step egg and bacon recipe on the recipe book's right page: put a pan on the stove
 * top, add an egg, then turn the stove switch to medium heat. _setSenderAndItem sets the toy event
 * each step waits for, and the VO and animation hooks play per-step clips and tweens. Step 0
 * advances from a tween completion callback, _onPanLand, while steps 1 and 2 advance when _update
 * runs _timer down. Step 2 has three timed phases, tracked through _plateEgg's visibility and
 * _finalEggShown: fade in the plated egg, play its landing, then wait before advancing.
 */
using UnityEngine;
using System.Collections.Generic;
using Analytics;

public class ScriptRecipeEggAndBacon : ScriptRecipeBase
{
	private Element _container;
    private Stove _stove;
    private EggFood _egg;
    /// <summary>
    /// Separate egg placed on the plate area for the end of the recipe, distinct from _egg in the
    /// pan.
    /// </summary>
    private EggFood _plateEgg;
    /// <summary>
    /// Seconds until the pending timed action; 0 or below means _update does nothing.
    /// </summary>
    private float _timer;
    /// <summary>
    /// Set once the plated egg has landed, so the next timer expiry advances instead of repeating
    /// the landing.
    /// </summary>
    private bool _finalEggShown;

	public ScriptRecipeEggAndBacon(WorldMode pWorld):base(pWorld)
	{
        _timer = 0;
        _finalEggShown = false;

        _container = _recipeBook.rightPage.addElement<Element>(new Element(ASSET.NONE, "Container", 75,  0,0, 0, 0, 0, 1, 0, 0, 0));
        _blueBG = _container.addElement<SpriteElement>(new SpriteElement(ASSET.NONE, SPRITE.bluesoft, "Element", 5,-30,-0.1f, 0, 0, 0, 1.2f, 0, 0, 0));
        _stove = _container.addElement<Stove>(new Stove(_world.getTweener(), "Stove",       5,-10,-1, 0, 0, 0, 1, 1, 1, 1));
        _pan = _container.addElement<PanCookware>(new PanCookware(null, _world.getTweener(), "Pan", 0, -120, -1.2f, 0, 0, 0, 1, 1, 1, 1));
        _egg = _container.addElement<EggFood>(new EggFood(_world.getTweener(), "Egg", -2, -20, -1.2f, 0, 0, 0, 0.3f, 1, 1, 1));
        _plateEgg = _container.addElement<EggFood>(new EggFood(_world.getTweener(), "Egg", 60, 90, -2.0f, 0, 0, 0, 1.0f, 1, 1, 1));

        _stove.visible = true;
        // Alpha 0 with visible true keeps the pan hidden but lets the step 0 tween fade it in.
        _pan.alpha = 0;
        _pan.visible = true;
        _egg.visible = false;

        // Scale 0 hides the whole scene until step 0's start animation pops the container in.
        _container.scale = 0;
        _container.visible = true;
        _container.render();
	}

	public override void dispose ()
	{
        // The pan's sound is stopped before base cleanup, while the _pan reference is still in use
        // here.
        _pan.stopSFX();
		base.dispose();

        _stove    = null;
        _egg = null;
        _plateEgg = null;
        _container = null;
    }

    protected override void _setSenderAndItem(bool isRepeatingStep)
    {
        switch (_currentRecipeStep)
        {
        case 0:
            // Step 0 expects the pan, step 1 the egg, both attached to the stove top; step 2
            // expects the stove switch at medium heat.
            _stepEvent.item = TOY_ITEM.PAN;
            _stepEvent.sender = TOY_SENDER.STOVE_TOP;
            _stepEvent.toyEvent = TOY_EVENT.ATTACHED;
            break;

        case 1:
            _stepEvent.item = TOY_ITEM.EGG;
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

    protected override void _playStepStartVO()
    {
        switch (_currentRecipeStep)
        {
            case 0:
                // Queued behind any waiting clip, with _setInputTimer as its completion callback.
                VOManager.instance.queueClip(SOUND.VO_384, VO_QUEUE_ID.DEFAULT, 1, _setInputTimer);
                break;

            case 1:
                // Clears the queue so this clip plays at once, with VO_381 following it and
                // carrying the callback.
                VOManager.instance.clearQueueAndPlay(SOUND.VO_370, VO_QUEUE_ID.DEFAULT, 1, null);
                VOManager.instance.queueClip(SOUND.VO_381, VO_QUEUE_ID.DEFAULT, 1, _setInputTimer);
                break;

            case 2:
                VOManager.instance.clearQueueAndPlay(SOUND.VO_385, VO_QUEUE_ID.DEFAULT, 1.0f, _setInputTimer);
                break;
        }
    }

    protected override void _playStepFinishVO()
    {
        switch (_currentRecipeStep)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                // Only the last step plays the reward voice-over.
                VOManager.instance.clearQueueAndPlay(ConstantsVO.getRecipeRewardListVO());
                break;
        }
    }

    protected override void _playStepStartAnimation()
    {
        switch (_currentRecipeStep)
        {
            case 0:
                // The stove is shrunk before the container grows, so it appears at 0.35 of the
                // container's scale.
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
                // Two tweens on the pan: over 0.2 s it grows from 0 to 0.5 and fades to full
                // alpha, then after a 0.2 s delay it falls from y -120 to -50 over 0.4 s; only the
                // fall's completion calls _onPanLand.
                _pan.scale = 0;
                _world.getTweener().tween(_pan, 0.2f, new Dictionary<string, float> { { "scale", 0.5f }, { "alpha", 1 } }, false, EASE.EASE_QUAD, 0);
                _world.getTweener().tween(_pan, 0.4f, new Dictionary<string, float> { { "y", -50 } }, false, EASE.EASE_QUAD_IN, 0.2f).onComplete(_onPanLand);
                break;

            case 1:
                _egg.scale = 0;
                _egg.visible = true;
                WMTweenUtils.easePopIn(_egg, _world.getTweener(), 0.3f, 0.3f, 0.4f, 0);
                // 1 second lets the 0.3 s pop-in finish before _update advances to step 2.
                _timer = 1;
                break;

            case 2:
                _stove.switchToLow();
                _pan.sizzle();
                _timer = 1.5f;
                break;
        }
    }

    protected override void _update (float dt)
    {
        base._update(dt);

        if (_timer > 0)
        {
            _timer -= dt;
            if (_timer <= 0)
            {
                switch (_currentRecipeStep)
                {
                    // Step 0 never sets _timer; its advance comes from _onPanLand.
                    case 0:
                        break;

                    case 1:
                        _goToNextStep();
                        break;

                    case 2:
                        // Phase one: fade in the plated egg over 0.4 s and wait 1.2 s. Phase two,
                        // found through the egg already being visible: play the landing, mark
                        // _finalEggShown and wait 5 s. Phase three advances.
                        if (!_finalEggShown)
                        {
                            if (!_plateEgg.isVisible)
                            {
                                _plateEgg.setToPlateIdle();
                                _plateEgg.scale = 0.35f;
                                _plateEgg.alpha = 0;
                                _plateEgg.visible = true;
                                _world.getTweener().tween(_plateEgg, 0.4f, new Dictionary<string, float> { { "alpha", 1 }}, true, EASE.EASE_QUAD, 0);
                                _timer = 1.2f;
                            }
                            else
                            {
                                _plateEgg.performEggPlateLand();
                                _finalEggShown = true;
                                _timer = 5f;
                            }
                        }
                        else
                            _goToNextStep();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Tween completion callback for the pan's fall; pParams is not used.
    /// </summary>
    private void _onPanLand(params object[] pParams)
    {
        _pan.handleEnterComplete();
        _goToNextStep();
    }
}
