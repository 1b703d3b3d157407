/*
 * Uses the same MissingKitchen Spine asset as a bare animated element that adds no parts of its
 * own. Its only behavior is to make itself visible whenever an animation starts, after the base
 * start handler has run.
 */
using UnityEngine;

using Spine;
using AnimationState = Spine.AnimationState;

public class MissingKitchenAnimation : SpineAnimatedElement
{
    public MissingKitchenAnimation(string id = "MissingKitchenAnimation", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : 
        base(ASSET.MissingKitchen, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
    }

    public override void dispose()
    {
        base.dispose();
    }

    /***** On Methods *****/
    protected override void _handleAnimationStart(AnimationState state, int trackIndex)
    {
        base._handleAnimationStart(state, trackIndex);
        visible = true;
    }
}
