/*
 * Clue that shows a single letter and speaks a matching voice-over, picking either the French or
 * the default letter skin and clip from the device language. The constructor adds the letter
 * hidden; giveClue queues the voice clip and brings the letter in, while hide stops the voice
 * queue and sends the letter out.
 */
using UnityEngine;

public class AppleClueAlphabet:Clue
{
	#region CONST
	private const string _LETTER_SKIN = "letter_A";
	private const string _LETTER_SKIN_FR = "letter_P";
	#endregion
	
	#region MEMBERS
	private Letter _letter;
	private bool _isFrench;
	#endregion
	
	
	public AppleClueAlphabet (
		WorldGamesGuess world, 
		WMTweener tweener, 
		string id = "AppleClueAlphabet", 
		float x = 0,
		float y = 0,
		float z = 0,
		float rotX = 0,
		float rotY = 0,
		float rotZ = 0,
		float scale = 1,
		float scaleX = 0,
		float scaleY = 0,
		float scaleZ = 0
	) : base (
		world,
		tweener,
		id,
		x,
		y,
    	z,
    	rotX,
    	rotY,
    	rotZ,
    	scale,
    	scaleX,
    	scaleY,
    	scaleZ
	){
		_letter = addElement<Letter> (new Letter (_tweener, "Letter"));

		// The language is read once here, so changing the system language after construction does
		// not switch the skin or the clip.
		switch (Application.systemLanguage)
		{
		case SystemLanguage.French:
			_isFrench = true;
			break;
		
		default:
			_isFrench = false;
			break;	
		}

		_letter.visible = false;
		render ();
	}
	
	public override void dispose ()
	{
		base.dispose ();
		_letter = null;
	}
	
	public override void hide (bool isGivingAnswer)
	{
		stopVO();
		
		_letter.leave ();
	}
	
	public override void stopVO()
	{
		VOManager.instance.stopQueue (VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue ()
	{
		giveClueVO();

		string letterSkin;

		// Skin and clip both key off _isFrench, so the letter shown always matches the clip queued
		// by giveClueVO.
		if (_isFrench)
		{
			letterSkin = _LETTER_SKIN_FR;
		}
		else
		{
			letterSkin = _LETTER_SKIN;
		}

		_letter.enter (letterSkin, 0f, _LETTER_Y, _LETTER_SCALE);
	}

	public override void giveClueVO()
	{
		if (_isFrench)
		{
			VOManager.instance.queueClip(SOUND.VO_225, VO_QUEUE_ID.DEFAULT);
		}
		else
		{
			VOManager.instance.queueClip(SOUND.VO_207, VO_QUEUE_ID.DEFAULT);
		}
	}
}
