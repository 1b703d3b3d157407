/*
 * Drops a plate sprite from y -1000 to 0 with a shadow and plays a thump sound on landing. It
 * later removes the plate either by tweening it back to -1000 or by fading its alpha to 0. The
 * shadow is shown on entry and hidden on either exit.
 */
using System.Collections.Generic;

public class Plate : Element
{
	#region Private vars
	private SpriteElement _plate;
	private Shadow _shadow;
	private WMTweener _tweener;
	#endregion Private vars

	#region Life cycle
	public Plate(WMTweener tweener, float x = 0, float y = 0, float z = 0) : base(ASSET.NONE, "Plate", x, y, z)
	{
		// DisplayObjectContainer Constructor
		_tweener = tweener;

		_plate = addElement(new SpriteElement(ASSET.NONE, SPRITE.lt_k_plate, "PlateElement"));
		_shadow = addElement(new Shadow(_tweener, 0, 20, 0.01f, 2.0f, 2.0f));

		// Default
        _plate.y = -1000.0f;
        // Zero scale and alpha keep the shadow unseen until enterDrop shows it.
        _shadow.scaleX = _shadow.scaleY = 0.0f;
        _shadow.alpha = 0.0f;
		render();
	}

	public override void dispose()
	{
		// Tweens on the plate sprite and on this element are stopped before the children are
		// disposed.
		_tweener.stop(_plate);
		_tweener.stop(this);

		base.dispose(); // Children elements disposed

		_plate = null;
		_shadow = null;
        _tweener = null;
	}
	#endregion Life cycle

	#region Event handlers
	private void _onEnterComplete(params System.Object[] parameters)
	{
        ConstantsLocalization.playSound(SOUND.A_thump_metal, 0.25f, 1.0f);
	}
	#endregion Event handlers
	
	#region Public API
	public void enterDrop()
	{
		visible = true;
        // Restores alpha in case leaveFade left it at 0; the y tween alone would not bring the
        // plate back into view.
        _plate.alpha = 1.0f;
        _tweener.tween(_plate, 0.25f, new Dictionary<string, float> { { "y", 0.0f } }, true, EASE.EASE_QUAD_IN, 0).onComplete(_onEnterComplete);
        _shadow.show(0.2f, 1.0f);
	}

	public void leaveLift()
	{
		_tweener.tween(_plate, 0.5f, new Dictionary<string, float> { { "y", -1000.0f } }, false, EASE.EASE_QUAD_IN, 0);
		_shadow.hide();
	}

	public void leaveFade()
	{
		_tweener.tween(_plate, 0.2f, new Dictionary<string, float> { { "alpha", 0.0f } }, true, EASE.EASE_QUAD_IN, 0);
		_shadow.hide();
	}
	#endregion Public API
}
