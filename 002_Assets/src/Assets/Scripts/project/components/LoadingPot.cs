/*
 * Shows an animated pot that starts simmering and can be switched to a rapid boil, with a Boil
 * effect placed between a back and a front Spine layer. The constructor builds the effect and both
 * layers, applies the water skin and enters the simmer state. boil() moves the pot to the boil
 * state, which speeds up the effect and swaps the looping sound. enter() and shake() only tween
 * this element's scale, position and rotation through the shared tweener. Each state change stops
 * the other boil clip before it starts its own, and dispose stops both clips.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadingPot : Element {
    // =================================================================================================================
    // ENUMS ===========================================================================================================

    protected enum STATE_POT 
    {
        NONE,
        SIMMER,
        BOIL
    }

    protected enum POT_SKIN 
    {
        WATER,
        TOMATO,
        MILK
    }


    // =================================================================================================================
    // MEMBERS =========================================================================================================

    private STATE_POT _statePot;

    private WMTweener _tweener;

    private Boil _boil;

    private SpineAnimatedElement _frontAnimation;
    private SpineAnimatedElement _backAnimation;

    /// <summary>
    /// The target scale for enter() is the overall scale argument times the per-axis one, which
    /// gives 1 by 1 with the defaults.
    /// </summary>
    private float _baseScaleX;
    private float _baseScaleY;

    // =================================================================================================================
    // CONSTRUCTORS ====================================================================================================

    public LoadingPot(
        WMTweener pTweener,
        string pId = "LoadingPot",
        float pX = 0,
        float pY = 0,
        float pZ = 0,
        float pRotX = 0,
        float pRotY = 0,
        float pRotZ = 0,
        float pScale = 1,
        float pScaleX = 1,
        float pScaleY = 1,
        float pScaleZ = 1
        ) : 
        base(ASSET.NONE, pId, pX, pY, pZ, pRotX, pRotY, pRotZ, pScale, pScaleX, pScaleY, pScaleZ)
    {
        _baseScaleX = pScaleX * pScale;
        _baseScaleY = pScaleY * pScale;

        _tweener = pTweener;

        // The boil effect sits 30 units below the pot's origin.
        _boil = new Boil(_tweener, 0, -30, 0);
        addElement(_boil);

        // The two layers differ only in z, -0.1 and 0.1, which places them on either side of the
        // boil effect at z 0.
        _frontAnimation = new PotAnimation("PotAnimation", 0, 0, -0.1f, 0, 0, 0, 0.5f, 0, 0, 0); 
        _backAnimation = new PotAnimation("PotAnimation", 0, 0, 0.1f, 0, 0, 0, 0.5f, 0, 0, 0); 

        addElement(_backAnimation);
        addElement(_frontAnimation);

        // No case handles NONE, so only the SIMMER call below changes what is shown.
        _statePot = STATE_POT.NONE;

        // The skin has to be set after both layers exist, because _setSkin calls into each of
        // them.
        _setSkin(POT_SKIN.WATER);
        _setStatePot(STATE_POT.SIMMER);
    }

    /// <summary>
    /// Whichever boil clip the last state change started is stopped here, before base.dispose tears
    /// down the children.
    /// </summary>
    public override void dispose() {
        // Sound workaround
        SoltaRa.instance.sound.stopClip(SOUND.A_boil_low);
        SoltaRa.instance.sound.stopClip(SOUND.A_boil_high);

        base.dispose();

        _boil = null;
        _tweener = null;
        _frontAnimation = null;
        _backAnimation = null;
    }

    public void enter() {
        // Pops the pot in from zero scale to the stored base scale over 0.2 seconds.
        scaleY = scaleX = 0;
        _tweener.tween(this, .2f, new Dictionary<string, float>() {
            { "scaleX", _baseScaleX},
            { "scaleY", _baseScaleY }
        }, true, EASE.EASE_QUAD_OUT);
    }

    // =================================================================================================================
    // PRIVATE/PROTECTED METHODS =======================================================================================

    private void _setStatePot(STATE_POT state) {
        _statePot = state;
        switch (_statePot) {
            // Both states replay the same back and front animations; only the boil speed and the
            // sound differ between them.
            case STATE_POT.SIMMER:

                _backAnimation.visible = true;
                _backAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_back, 0f, false, true);

                _frontAnimation.visible = true;
                _frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_front, 0f, false, true);

                // The boil effect is always given the water skin, whatever skin _setSkin last
                // applied.
                _boil.setSlow(PotCookware.POT_SKIN.WATER);

                // Sound workaround
                SoltaRa.instance.sound.stopClip(SOUND.A_boil_high);
                // The high clip was stopped just above, so this low clip is the only boil sound
                // left playing.
                ConstantsLocalization.playSound(SOUND.A_boil_low, 0.5f, 1f, true, true);

                break;
            case STATE_POT.BOIL:

                _backAnimation.visible = true;
                _backAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_back, 0f, false, true);

                _frontAnimation.visible = true;
                _frontAnimation.setAnimation(0, SPINE_ANIM.Pot_pot_front, 0f, false, true);

                _boil.setRapid(PotCookware.POT_SKIN.WATER);

                // Sound workaround
                SoltaRa.instance.sound.stopClip(SOUND.A_boil_low);
                // The low clip was stopped just above, so this high clip is the only boil sound
                // left playing.
                ConstantsLocalization.playSound(SOUND.A_boil_high, 0.5f, 1f, true, true);

                break;
        }
    }

    // =================================================================================================================
    // PUBLIC METHODS ==================================================================================================

    public void boil() {
        _setStatePot(STATE_POT.BOIL);
    }

    public void shake() {
        // Of the five tweens, only the first passes true. With amount 0.5, rotZ is 0.25, and the
        // steps run 0.05, 0.1, 0.075, 0.075 and 0.0375 seconds. The steps move x to -5, 5, 2.5,
        // -2.5 and 0, and rotationZ to -2.5, 2.5, -1.25, 1.25 and 0.
        float amount = 0.5f;
        float x = amount;
        float rotZ = amount * 0.5f;
        _tweener.tween(this, 0.1f * amount, new Dictionary<string, float>() {
            { "rotationZ", -10f * rotZ },
            { "x", -10f * x }
        }, true, EASE.EASE_QUAD);
        _tweener.tween(this, 0.2f * amount, new Dictionary<string, float>() {
            { "rotationZ", 10f * rotZ },
            { "x", 10f * x }
        }, false, EASE.EASE_QUAD);
        _tweener.tween(this, 0.15f * amount, new Dictionary<string, float>() {
            { "rotationZ", -5f * rotZ },
            { "x", 5f * x }
        }, false, EASE.EASE_QUAD);
        _tweener.tween(this, 0.15f * amount, new Dictionary<string, float>() {
            { "rotationZ", 5f * rotZ },
            { "x", -5f * x }
        }, false, EASE.EASE_QUAD);
        // The final step sets x and rotationZ to 0.
        _tweener.tween(this, 0.075f * amount, new Dictionary<string, float>() {
            { "rotationZ", 0 },
            { "x", 0 }
        }, false, EASE.EASE_QUAD);
    }
	
	// =================================================================================================================
	// PROTECTED METHODS ===============================================================================================    	

    protected void _setSkin(POT_SKIN pSkin)
    {
        // Both layers get the same skin name, so the front and back of the pot always match.
        switch (pSkin)
        {
            case POT_SKIN.WATER:
                _frontAnimation.setSkin("Water");
                _backAnimation.setSkin("Water");
                break;
            case POT_SKIN.TOMATO:
                _frontAnimation.setSkin("Tomato");
                _backAnimation.setSkin("Tomato");
                break;
            case POT_SKIN.MILK:
                _frontAnimation.setSkin("Milk");
                _backAnimation.setSkin("Milk");
                break;
        }
    }

}
