/*
 * Shows a letter card as the pie alphabet clue: T when the system language is French and P
 * otherwise. The constructor adds one hidden Letter and records the language once. giveClue queues
 * the voice clip and enters the letter with the matching skin. hide stops the voice queue and
 * makes the letter leave.
 */
using UnityEngine;

public class PieClueAlphabet : Clue 
{
	private const string _LETTER_SKIN = "letter_P";
	private const string _LETTER_SKIN_FR = "letter_T";
	
	private Letter _letter;
	/// <summary>
	/// Set only in the constructor, so a language change after construction does not change the
	/// letter.
	/// </summary>
	private bool _isFrench;
	public PieClueAlphabet(WorldGamesGuess world, WMTweener tweener, string id = "PieClueAlphabet", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(world, tweener, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_letter = this.addElement<Letter>(new Letter(_tweener, "Letter", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
		
		// French sets the flag to true, and every other language leaves it false and gets
		// letter_P.
		switch(Application.systemLanguage)
		{
			case SystemLanguage.French:
			{
				_isFrench = true;
				break;
			}
			
			default:
			{
				_isFrench = false;
				break;
			}
		}
		
		_letter.visible = false;
		
		render();
	}
	
	public override void dispose()
	{
		base.dispose();
		_letter = null;
	}
	
	public override void hide(bool isGivingAnswer) 
	{
		this.stopVO();
		
		_letter.leave();
	}
	
	public override void stopVO() 
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}
	
	public override void giveClue() 
	{
		this.giveClueVO();
		
		string letter;
		
		if(_isFrench)
		{
			letter = _LETTER_SKIN_FR;
		}
		else
		{
			letter = _LETTER_SKIN;
		}
		
		// The letter enters at x 0, y 35 with the shared letter scale.
		_letter.enter(letter, 0f, 35f, _LETTER_SCALE);
	}
	
	public override void giveClueVO()
	{
		// Same clip for both letters, since only the skin depends on the language.
		VOManager.instance.queueClip(SOUND.VO_225, VO_QUEUE_ID.DEFAULT);
	}
}
