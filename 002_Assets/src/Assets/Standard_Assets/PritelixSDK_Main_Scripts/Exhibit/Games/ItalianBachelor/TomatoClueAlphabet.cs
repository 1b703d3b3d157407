/*
 * Shows a letter clue with the "letter_T" skin and a voice-over clip. The constructor adds a
 * hidden Letter child. giveClue queues the clip on the default VO queue and then makes the letter
 * enter. hide stops that queue and makes the letter leave, whatever isGivingAnswer says.
 */
using UnityEngine;

public class TomatoClueAlphabet : Clue
{
    /** Constants **/
    private const string _LETTER_SKIN                       = "letter_T";

    /** Variables **/
    private Letter _letter;
     
    public TomatoClueAlphabet(WorldGamesGuess world, WMTweener tweener, string id = "TomatoClueAlphabet", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) :
        base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _letter = addElement<Letter>(new Letter(_tweener, "Letter"));
        // The letter is hidden at build time, so it only appears through the enter call in
        // giveClue.
        _letter.visible = false;

        render();
    }
    public override void dispose()
    {
        base.dispose();

        /** Assets **/
        _letter = null;
    }
    
    public override void hide(bool isGivingAnswer)
    {
        stopVO();
        _letter.leave();
    }
    public override void stopVO()
    {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
    }
    
    public override void giveClue()
    {
        giveClueVO();
        _letter.enter(_LETTER_SKIN, 0f, _LETTER_Y, _LETTER_SCALE);
    }
    public override void giveClueVO()
    {
        VOManager.instance.queueClip(SOUND.VO_210, VO_QUEUE_ID.DEFAULT);
    }
}
