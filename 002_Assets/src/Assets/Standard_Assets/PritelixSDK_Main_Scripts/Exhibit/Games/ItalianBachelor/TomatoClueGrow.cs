/*
 * Plays a growing tomato plant as a clue. The plant is added as a child of a GrowSequence rather
 * than of the clue, so hide only has to make the sequence leave. giveClue enters and grows the
 * sequence, triggers the plant's own tomato growth, and queues a voice-over clip on the default
 * queue.
 */
using UnityEngine;

public class TomatoClueGrow : Clue
{
    /** Variables **/
    private TomatoPlant _tomatoPlant;
    private GrowSequence _growSequence;

    public TomatoClueGrow(WorldGamesGuess world, WMTweener tweener, string id = "TomatoClueGrow", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
        base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _growSequence = addElement<GrowSequence>(new GrowSequence(_tweener, 0f, 30f, 0.02f));
        _tomatoPlant = _growSequence.addElement<TomatoPlant>(new TomatoPlant(_tweener, "TomatoPlant", 0f, 170f, -0.02f, 0f, 0f, 0f, 0.4f, 0f, 0f, 0f));

        render();
    }
    public override void dispose()
    {
        // The tweener's work on the plant is stopped before base.dispose tears down the children.
        _tweener.stop(_tomatoPlant);
        base.dispose();

        _tomatoPlant = null;
        _growSequence = null;
    }

    public override void hide(bool isGivingAnswer)
    {
        stopVO();
        _growSequence.leave();
    }
    public override void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }
    
    public override void giveClue()
    {
        giveClueVO();
        _growSequence.enter();
        _growSequence.performGrow();

        // Both axes are reset to the construction scale of 0.4, so a repeated clue grows the
        // tomato from the same size.
        _tomatoPlant.scaleX = _tomatoPlant.scaleY = 0.4f;
        _tomatoPlant.growTomato();
    }
    public override void giveClueVO()
    {
        VOManager.instance.queueClip(SOUND.VO_208, VO_QUEUE_ID.DEFAULT);
    }
}
