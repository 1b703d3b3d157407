/// <summary>
/// Holds a SoupCarrotAnimation child, positioned at y 15, together with a Shadow. enterDrop and
/// leaveLift each pass through _setState, which stores the new state, turns the container visible
/// and tells the animation to drop or lift, showing the shadow on drop and hiding it on lift; NONE
/// changes nothing. The shadow begins at zero scale and alpha, so it is invisible before the first
/// drop. dispose stops tweens on this container first, then disposes the children.
/// </summary>
public class SoupCarrot : Element
{
	#region Private enums
	private enum _STATE
	{
		NONE,
		DROP,
		LIFT,
	}
	#endregion Private enums

	#region Private vars
	private _STATE _state;

	private SoupCarrotAnimation _soup;
	private Shadow _shadow;
	private WMTweener _tweener;
	#endregion Private vars

	#region Life cycle
	public SoupCarrot(WMTweener tweener, float x = 0, float y = 0, float z = 0) : base(ASSET.NONE, "SoupCarrot", x, y, z)
	{
		// DisplayObjectContainer Constructor
		_tweener = tweener;

		_state = _STATE.NONE;

		_soup = addElement(new SoupCarrotAnimation(_tweener, "SoupCarrotAnimation", 0, 15));
		_shadow = addElement(new Shadow(_tweener, 0, 0, 0.01f, 0.7f, 0.75f));

		// Default
        _shadow.scaleX = _shadow.scaleY = 0.0f;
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

	#region State Management
	private void _setState(_STATE state)
	{
		_state = state;

		switch (_state)
		{
		case _STATE.DROP:
			visible = true;
			_soup.drop();
			_shadow.show(0.2f, 1.0f);
			break;

		case _STATE.LIFT:
			visible = true;
			_soup.lift();
			_shadow.hide();
			break;

		default:
			break;
		}
	}
	#endregion State Management

	#region Public API
	public void enterDrop()
	{
		_setState(_STATE.DROP);
	}

	public void leaveLift()
	{
		_setState(_STATE.LIFT);
	}
	#endregion Public API
}
