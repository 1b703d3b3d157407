using System.Collections.Generic;
using UnityEngine;

/// <summary>Utilities related to some "overly complicated" animation sequences that are common and also possibly overridden for outside sources to have default functionality</summary>
public class WMTweenUtils
{
    /// <summary>
    /// One point shared by every method here. Each method copies what it needs out of it before
    /// calling a helper that overwrites it.
    /// </summary>
    private static WMPoint __workPoint = null; //cache to prevent new being called all the time

    /// <summary>"popup" bounce easing</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDoInit">If you've already set the Element to visible = true and scale = 0, you can skip those initialization calls</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeBounceIn(Element pTarget, WMTweener pTweener, bool pDoInit = true, float pDelay = 0)
    {
        // Starting from scale 0 makes the first step grow from nothing.
        if (pDoInit) { pTarget.visible = true; pTarget.scale = 0; }
        // Overwrite is true, so any queued default-thread tweens on this target are cleared and
        // replaced. The delay is applied only to this first step.
        pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 1.1f } }, true, EASE.EASE_OUT, pDelay);
        // This is queued behind the first step on the same thread. Returning it means onComplete
        // fires at the end of the whole 0.3s sequence.
        return pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 1f } }, false, EASE.EASE_IN);
    }

    /// <summary>"popup" bounce easing</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDoInit">If you've already set the Element to visible = true and scale = 0, you can skip those initialization calls</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeBounceOut(Element pTarget, WMTweener pTweener, bool pDoInit = false, float pDelay = 0)
    {
        if (pDoInit) { pTarget.visible = true; pTarget.scale = 1f; }
        pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 1.1f } }, true, EASE.EASE_OUT, pDelay);
        // Scale and alpha reach 0.01 and 0 together. Nothing here resets visible or alpha
        // afterwards.
        return pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 0.01f }, { "alpha", 0f } }, false, EASE.EASE_IN);
    }

    /// <summary>"popup" bounce easing using a elastic easing</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDoInit">If you've already set the Element to visible = true and scale = 0, you can skip those initialization calls</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeElasticBounceIn(Element pTarget, WMTweener pTweener, bool pDoInit = true, float pDelay = 0)
    {
        if (pDoInit) { pTarget.visible = true; pTarget.scaleX = 0.1f; }
        pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 1.1f } }, true, EASE.EASE_OUT, pDelay);
        // The elastic settle takes 0.5s, so the sequence totals 0.65s plus any delay.
        return pTweener.tween (pTarget, 0.5f, new Dictionary<string, float> () { { "scale", 1f } }, false, EASE.EASE_ELASTIC_OUT);
    }

    /// <summary>"popup" bounce easing with a rocking motion; easy rotationZ value from left to right (+/-)</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pRockAngle">The ending angle of the rotation based on the target's zero position</param>
    /// <param name="pDoInit">If you've already set the Element to visible = true, scale = 0.1f, and rotationZ = 0, you can skip those initialization calls</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeRockBounceIn(Element pTarget, WMTweener pTweener, float pRockAngle, bool pDoInit = true, float pDelay = 0)
    {
        if (pDoInit) { pTarget.visible = true; pTarget.scaleX = 0.1f; pTarget.rotationZ = 0; }
        // The rock angle is reached at the peak of the overshoot, then returns to 0 as scale
        // settles at 1.
        pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 1.1f }, { "rotationZ", pRockAngle } }, true, EASE.EASE_OUT, pDelay);
        return pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 1f }, { "rotationZ", 0 } }, false, EASE.EASE_IN);
    }

    /// <summary>"popup" bounce easing with a rocking motion and out ease; easy rotationZ value from left to right (+/-)</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pRockAngle">The ending angle of the rotation based on the target's zero position</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeRockBounceOut(Element pTarget, WMTweener pTweener, float pRockAngle, float pDelay = 0)
    {
        pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 1.1f }, { "rotationZ", pRockAngle } }, true, EASE.EASE_OUT, pDelay);
        // There is no init step, so this starts from the current scale and rotation. It ends at
        // scale 0.1, not 0.
        return pTweener.tween (pTarget, 0.15f, new Dictionary<string, float> () { { "scale", 0.1f }, { "rotationZ", 0 } }, false, EASE.EASE_IN);
    }

    /// <summary>Enters a target Element on stage from a direction in a slide sort of way</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDir">What direction it will be entering from; e.g. WMTweenUtils.TWEEN_DIR.TOP, etc.</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeSlideInFromDir(Element pTarget, WMTweener pTweener, TWEEN_DIR pDir, float pDelay = 0)
    {
        // Offset the current position by one stage width and/or 560 units, depending on direction.
        _workPoint.toPoint(pTarget.pos);
        _modifyWorkPointByDir(pDir);

        // The x and y are passed by value before easeSlideIn overwrites _workPoint with the
        // original position, so the offset start survives.
        return easeSlideIn(pTarget, pTweener, _workPoint.x, _workPoint.y, pDelay);
    }

    /// <summary>Enters a target Element on stage from specific x,y coordinates in a slide sort of way</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pStartX">The x position of where the slide should start off on stage</param>
    /// <param name="pStartY">The y position of where the slide should start off on stage</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeSlideIn(Element pTarget, WMTweener pTweener, float pStartX, float pStartY, float pDelay = 0)
    {
        //save original x,y
        _workPoint.toPoint(pTarget.pos);

        //move target to starting point
        pTarget.pos.x = pStartX;
        // The target jumps here immediately, even when a delay is set. Tween origins are read only
        // when the tween starts after its delay, so the slide begins from wherever pos is at that
        // moment.
        pTarget.pos.y = pStartY;
        // The destination values are copied into the dictionary now, so later reuse of _workPoint
        // cannot change them.
        pTarget.visible = true;

        //animate to end position using original x,y
        return pTweener.tween (pTarget.pos, 0.5f, new Dictionary<string, float> () { { "x", _workPoint.x }, { "y", _workPoint.y } }, true, EASE.EASE_OUT, pDelay);
    }

    /// <summary>Exits a target Element off stage in a direction in a slide sort of way</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDir">What direction it will be exiting off stage; e.g. WMTweenUtils.TWEEN_DIR.TOP, etc.</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeSlideOutToDir(Element pTarget, WMTweener pTweener, TWEEN_DIR pDir, float pDelay = 0)
    {
        // Example: with pDir TOP and pos (100, 200), the exit point is (100, -360).
        _workPoint.toPoint(pTarget.pos);
        _modifyWorkPointByDir(pDir);

        return easeSlideOut(pTarget, pTweener, _workPoint.x, _workPoint.y, pDelay);
    }

    /// <summary>Exits a target Element from specific x,y coordinates on stage in a slide sort of way</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDestX">The x position of where the slide should start heading towards off stage</param>
    /// <param name="pDestY">The y position of where the slide should start heading towards off stage</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeSlideOut(Element pTarget, WMTweener pTweener, float pDestX, float pDestY, float pDelay = 0)
    {
        // The element stays visible off stage. Nothing here hides it when the slide ends.
        pTarget.visible = true;
        return pTweener.tween (pTarget.pos, 0.5f, new Dictionary<string, float> () { { "x", pDestX }, { "y", pDestY } }, true, EASE.EASE_IN, pDelay);
    }

    /// <summary>Tweens a target Element onto the stage from an enter direction in a slide sort of way, with smaller auto perpendicular bounce at the end. Magnitude of bounce is relative to speed of slam-in.</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDir">What direction it will be entering from; e.g. WMTweenUtils.TWEEN_DIR.TOP, etc.</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeSlamInFromDir(Element pTarget, WMTweener pTweener, TWEEN_DIR pDir, float pDelay = 0)
    {
        // Keep the destination before _workPoint is offset, because easeSlamIn needs the resting
        // position.
        float destX = pTarget.pos.x;
        float destY = pTarget.pos.y;
        _workPoint.toPoint(pTarget.pos);
        _modifyWorkPointByDir(pDir);
        // The target starts at the offset point, so easeSlamIn measures its bounce from there.
        pTarget.pos.x = _workPoint.x;
        pTarget.pos.y = _workPoint.y;

        return easeSlamIn(pTarget, pTweener, destX, destY, pDelay);
    }

    /// <summary>Tweens a target Element onto the stage from from specific x,y coordinates in a slide sort of way, with smaller auto perpendicular bounce at the end. Magnitude of bounce is relative to speed of slam-in.</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pDestX">The x position of where the slide should start heading towards off stage</param>
    /// <param name="pDestY">The y position of where the slide should start heading towards off stage</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easeSlamIn(Element pTarget, WMTweener pTweener, float pDestX, float pDestY, float pDelay = 0)
    {
        //mid point away from dest, perpendicular away from old pos for auto smaller bounce
        pTarget.visible = true;
        // Bounce offset = (start - dest) scaled to 15% of its length. Example: start (100, -360),
        // dest (100, 200) gives (0, -560), length 560, offset (0, -84).
        _workPoint.to(pTarget.pos.x, pTarget.pos.y, 0);
        _workPoint.subtract(pDestX, pDestY, 0);
        _workPoint.normalizeTo(_workPoint.length * 0.15f);
        // Only the first leg overwrites and carries the delay. The bounce-out and settle legs
        // queue behind it on the same thread.
        pTweener.tween(pTarget.pos, 0.3f, new Dictionary<string, float>() { { "x", pDestX }, { "y", pDestY } }, true, EASE.EASE_IN, pDelay);

        //mid->edge of bounce, scaled down version towards dest
		pTweener.tween(pTarget.pos, 0.15f, new Dictionary<string, float>() { { "x", pDestX + _workPoint.x }, { "y", pDestY + _workPoint.y } }, false, EASE.EASE_OUT);

        //mid<-edge of bounce, wiggle back to dest
        return pTweener.tween (pTarget.pos, 0.15f, new Dictionary<string, float> () { { "x", pDestX }, { "y", pDestY } }, false, EASE.EASE_IN);
    }

    /// <summary>Rotates a target Element left and right at a given magnitude, good for "shaking" or hyping up the target Element</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pMagnitude">Dominant angle rotation left and right</param>
    /// <param name="pDuration">Not used; the timing is derived from the magnitude</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef jiggleRotation(Element pTarget, WMTweener pTweener, float pMagnitude, float pDuration, float pDelay = 0)
    {
        //save original z rotation
        _workPoint.x = pTarget.rotationX;
        _workPoint.y = pTarget.rotationY;
        // Rotations below are absolute angles built from this saved value, so repeated jiggles
        // return to the same rest angle.
        _workPoint.z = pTarget.rotationZ;

        // Example: magnitude 1 gives dur 0.08, legs of ±10 and ±5 degrees, and a total of 0.08 + 4
        // × 0.16 = 0.72s.
        float dur = 0.08f * Mathf.Abs (pMagnitude);
        // The "jiggle" thread means overwrite clears only earlier jiggles. Default-thread scale or
        // position tweens on the same element keep running.
        pTweener.tween(pTarget, dur * 1, new Dictionary<string, float>() { { "rotation", _workPoint.z + 10f * pMagnitude } }, true, EASE.EASE, pDelay, "jiggle");
        pTweener.tween(pTarget, dur * 2, new Dictionary<string, float>() { { "rotation", _workPoint.z - 10f * pMagnitude } }, false, EASE.EASE, 0, "jiggle");
        pTweener.tween(pTarget, dur * 2, new Dictionary<string, float>() { { "rotation", _workPoint.z + 5f * pMagnitude } }, false, EASE.EASE, 0, "jiggle");
        pTweener.tween(pTarget, dur * 2, new Dictionary<string, float>() { { "rotation", _workPoint.z - 5f * pMagnitude } }, false, EASE.EASE, 0, "jiggle");

        //wiggle back to default rotation
        return pTweener.tween(pTarget, dur * 2, new Dictionary<string, float>() { { "rotation", _workPoint.z } }, false, EASE.EASE, 0, "jiggle");
    }

    /// <summary>Similar to jiggleRotation, this scales a target Element up and down over time, made to show emphasis to the user</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pMagnitude">Dominant angle rotation left and right</param>
    /// <param name="pScale">The starting scale of this Element</param>
    /// <param name="pDuration">The total amount of time this pop animation should take</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easePopIn(Element target, WMTweener tweener, float magnitude = 0.2f, float scale = 1, float duration = 0.4f, float delay = 0)
    {
        // Four equal quarter steps. Example: magnitude 0.2 and scale 1 give 1.06, 0.96, 1.02, then
        // exactly 1.
        tweener.tween(target, duration * 0.25f, new Dictionary<string, float>() { { "scaleX", scale + magnitude * 0.3f }, { "scaleY", scale + magnitude * 0.3f } }, true, EASE.EASE_QUAD, delay, "pop");
        tweener.tween(target, duration * 0.25f, new Dictionary<string, float>() { { "scaleX", scale - magnitude * 0.2f }, { "scaleY", scale - magnitude * 0.2f } }, false, EASE.EASE_QUAD, 0, "pop");
        tweener.tween(target, duration * 0.25f, new Dictionary<string, float>() { { "scaleX", scale + magnitude * 0.1f }, { "scaleY", scale + magnitude * 0.1f } }, false, EASE.EASE_QUAD, 0, "pop");
        // The final step lands on scale exactly, so the element rests where it started.
        return tweener.tween(target, duration * 0.25f, new Dictionary<string, float>() { { "scaleX", scale - magnitude * 0.0f }, { "scaleY", scale - magnitude * 0.0f } }, false, EASE.EASE_QUAD, 0, "pop");
    }

    /// <summary>Tweens a target Element from its current scale to 0, used mostly to show "safe" Elements being removed</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pMagnitude">Scale blip overshoot with some perpendicular resize simulating some mass to its target, set to 0 to disable blip effect</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easePopOut(Element target, WMTweener tweener, float magnitude = 0.2f, float delay = 0)
    {
        // Overwrite is false, so this queues behind any running "pop" steps, such as an unfinished
        // easePopIn. target.scale is read now, at call time.
        tweener.tween(target, 0.1f, new Dictionary<string, float>() { { "scaleX", target.scale + magnitude * 0.1f }, { "scaleY", target.scale + magnitude * 0.1f } }, false, EASE.EASE_QUAD, delay, "pop");
        return tweener.tween(target, 0.1f, new Dictionary<string, float>() { { "scaleX", 0f }, { "scaleY", 0f } }, false, EASE.EASE_QUAD, 0, "pop");
    }

    /// <summary>Tweens a target Element from its current scale AND alpha to 0, used mostly to show "safe" Elements being removed</summary>
    /// <param name="pTarget">The Element to be tweened</param>
    /// <param name="pTweener">Reference to the target tween management object because it's unlikely this util object has one created for it</param>
    /// <param name="pMagnitude">Scale blip overshoot with some perpendicular resize simulating some mass to its target, set to 0 to disable blip effect</param>
    /// <param name="pDelay">(optional) Tween wait time before being called</param>
    /// <returns>The WMTween calls return a reference that may or may not ever be consumed</returns>
    public static WMTweenDef easePopOutAlpha(Element target, WMTweener tweener, float magnitude, float delay = 0)
    {
        tweener.tween(target, 0.1f, new Dictionary<string, float>() { { "scaleX", target.scale + magnitude * 0.1f }, { "scaleY", target.scale + magnitude * 0.1f } }, false, EASE.EASE_QUAD, delay, "pop");
        // Fading runs on its own "alpha" thread and starts after 0.1s. It therefore runs alongside
        // the shrink instead of waiting in the pop queue.
        tweener.tween(target, 0.1f, new Dictionary<string, float>() { { "alpha", 0f } }, true, EASE.EASE_QUAD, 0.1f, "alpha");
        return tweener.tween(target, 0.1f, new Dictionary<string, float>() { { "scaleX", 0f }, { "scaleY", 0f } }, false, EASE.EASE_QUAD, 0, "pop");
    }

    /////////////////////////////////////////////////////PRIVATE ARENA///////////////////////////////////////////////////////

    private static WMPoint _workPoint
    {
        get
        {
            // Created on first use. Every later call reuses the same instance.
            if (__workPoint == null)
            {
                __workPoint = new WMPoint (0f, 0f, 0f);
            }
            return __workPoint;
        }
        set
        {
            if (value == null)
            {
                __workPoint = null;
            }
            else
            {
                // Copies into the existing point instead of replacing the shared reference.
                __workPoint.toPoint(value);
            }
        }
    }
    /// <summary>
    /// Diagonal directions shift both axes. Any direction not listed under an axis leaves that axis
    /// unchanged.
    /// </summary>
    private static void _modifyWorkPointByDir(TWEEN_DIR pDir)
    {
        //modify x
        switch (pDir)
        {
            case TWEEN_DIR.TOP_RIGHT:
            case TWEEN_DIR.RIGHT:
            case TWEEN_DIR.BOTTOM_RIGHT:
                _workPoint.x += ConstantsApp.STAGE_WIDTH;
                break;
            case TWEEN_DIR.BOTTOM_LEFT:
            case TWEEN_DIR.LEFT:
            case TWEEN_DIR.TOP_LEFT:
                _workPoint.x -= ConstantsApp.STAGE_WIDTH;
                break;
            default: break;
        }
        
        //modify y
        switch(pDir)
        {
            case TWEEN_DIR.TOP:
            case TWEEN_DIR.TOP_RIGHT:
            case TWEEN_DIR.TOP_LEFT:
                // TOP moves y negative. Example: y 200 becomes -360.
                _workPoint.y -= 560f;
                break;
            case TWEEN_DIR.BOTTOM_RIGHT:
            case TWEEN_DIR.BOTTOM:
            case TWEEN_DIR.BOTTOM_LEFT:
                _workPoint.y += 560f;
            break;
            default: break;
        }
    }
}
