/*
 * Wraps a localized text in a Spine element built on the blank UI animation, so the text is
 * carried by that animation. doIntroAnimation plays the clip, and the text property reads or
 * replaces the label.
 */
using UnityEngine;

public class UITextAnimation : SpineAnimatedElement
{
	private TextLocalized _text;

	//______________________________________________________________________________________________
	public UITextAnimation(string textId, float size, float x = 0, float y = 0, float z = 0) : base(ASSET.UIBlankAnimation, "UITextAnimation", x, y, z)
	{
		_text = addElement(new TextLocalized(textId, size));
	}

	//______________________________________________________________________________________________
	public override void dispose()
	{
		base.dispose();

		_text = null;
	}

	//______________________________________________________________________________________________
	public void doIntroAnimation()
	{
		// Plays the clip once on track 0, without looping.
		setAnimation(0, SPINE_ANIM.UIBlankAnimation_animation, 1f, loop : false);
	}

	//______________________________________________________________________________________________
	public string text
	{
		// Forwards to the child label, which is null after dispose, so use it only before then.
		get { return _text.text; }
		set { _text.text = value; }
	}
}
