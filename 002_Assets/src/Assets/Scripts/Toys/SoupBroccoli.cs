/*
 * Groups a SoupBroccoliAnimation child, at y 15, with a Shadow. enterDrop and leaveLift call
 * straight through to the animation's drop and lift while showing or hiding the shadow. leaveFade
 * instead fades this whole container, shadow included, to alpha 0 over 0.2 s.
 */
using System.Collections.Generic;

public class SoupBroccoli : Element
{
	#region Private vars
	private SoupBroccoliAnimation _soup;
	private Shadow _shadow;
	private WMTweener _tweener;
	#endregion Private vars

	#region Life cycle
	public SoupBroccoli(WMTweener tweener, float x = 0, float y = 0, float z = 0) : base(ASSET.NONE, "SoupBroccoli", x, y, z)
	{
		// DisplayObjectContainer Constructor
		_tweener = tweener;
		_soup = addElement(new SoupBroccoliAnimation(_tweener, "SoupBroccoliAnimation", 0, 15));
		_shadow = addElement(new Shadow(_tweener, 0, 0, 0.01f, 0.7f, 0.75f));

		// Default
        _shadow.scaleX = _shadow.scaleY = 0.0f;
        // Zero scale and alpha keep the shadow hidden until the first drop shows it.
        _shadow.alpha = 0.0f;
		render();
	}

	public override void dispose()
	{
		_tweener.stop(this);

		base.dispose(); // Children elements disposed

		_soup = null;
		_shadow = null;
        _tweener = null;
	}
	#endregion Life cycle

	#region Public API
	public void enterDrop()
	{
		visible = true;
		_soup.drop();
        _shadow.show(0.2f, 1.0f);
	}

	public void leaveLift()
	{
		visible = true;
		_soup.lift();
		_shadow.hide();
	}

	public void leaveFade()
	{
		visible = true;
		_tweener.tween(this, 0.2f, new Dictionary<string, float> { { "alpha", 0.0f } }, true, EASE.EASE_QUAD, 0);
	}
	#endregion Public API
}
