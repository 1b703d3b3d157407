/*
 * Slides a kitchen sprite to a target x through the tweener and follows the slide with a
 * horizontal squash-and-stretch bounce made of three more tweens. dispose stops this element's
 * tweens before the base dispose and then releases the tweener.
 */
using System.Collections.Generic;
using UnityEngine;

public class SplashKitchen : SpriteElement
{
	private const float _DEFAULT_X = 0;
	private const float _DEFAULT_Y = 250;
	
	private WMTweener _tweener;							// The game tweener.
	
	public SplashKitchen(WMTweener tweener, string id = "KitchenIPad", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1) : base(ASSET.BasicSprite, SPRITE.kitchen_ipad, id, x, y, z, rotX, rotY, rotZ, scale)
    {
		_tweener = tweener;
	}

	public override void dispose()
	{	
		_tweener.stop(this);
		
		base.dispose();
		_tweener = null;
	}
	public void enterFromRight(float toX)
	{
		// The bounce offsets scale from TWIDTH. For example, with toX 0, x goes to -31 with scaleX
		// .95, then to 7.75 with scaleX 1.025, then back to 0 with scaleX 1, each step taking .125
		// seconds.
		float TWIDTH = 620;
		_tweener.tween(this, .375f, new Dictionary<string,float>{{"x",toX}} , true, EASE.EASE_QUAD_IN, 0, string.Empty);

		//bounce 
		_tweener.tween(this, .125f, new Dictionary<string,float>{{"scaleX",.95f},{"x", toX - (TWIDTH *.05f)}} , false, EASE.EASE_QUAD, 0, string.Empty);
		_tweener.tween(this, .125f, new Dictionary<string,float>{{"scaleX",1.025f},{"x", toX + ((TWIDTH *.025f)*.5f)}} , false, EASE.EASE_QUAD, 0, string.Empty);
		_tweener.tween(this, .125f, new Dictionary<string,float>{{"scaleX",1},{"x", toX }} , false, EASE.EASE_QUAD, 0, string.Empty);

	}
}
