/*
 * Shows a pot's water bubbling by reusing seven bubble sprites, created hidden as children, in
 * turn. setSlow or setRapid tints the element by the pot skin through Splash.skinColor and sets
 * the interval; update then counts it down and, each time it runs out, launches the next bubble,
 * which rises and grows, then fades. setOff only stops new bubbles, while forceOff also stops the
 * bubbles' tweens and hides them at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bubbles of a pot's water: off, a slow simmer or a rapid boil, in the colour of what is cooking.
/// </summary>
public class Boil : Element
{
	private const float _WIDTH = 120f;
	private const float _RISE = 40f;
	private const float _SLOW_INTERVAL = 0.5f;
	private const float _RAPID_INTERVAL = 0.15f;

	private static readonly SPRITE[] _BUBBLES = { SPRITE.lt_k_bubble_01, SPRITE.lt_k_bubble_02, SPRITE.lt_k_bubble_03,
		SPRITE.lt_k_bubble_04, SPRITE.lt_k_bubble_05, SPRITE.lt_k_bubble_06, SPRITE.lt_k_bubble_07 };

	private WMTweener _tweener;
	private List<SpriteElement> _bubbles;
	/// <summary>
	/// Index of the bubble launched next; it wraps after the last, running 0 to 6 and back to 0.
	/// </summary>
	private int _next;
	/// <summary>
	/// Seconds between bubbles; zero or less makes update launch none.
	/// </summary>
	private float _interval;
	private float _timer;

	public Boil(WMTweener pTweener, float x, float y, float z = 0f) : base(ASSET.NONE, "Boil", x, y, z, 0f, 0f, 0f, 1f, 0f, 0f, 0f)
	{
		_tweener = pTweener;
		_bubbles = new List<SpriteElement>();
		foreach (SPRITE sprite in _BUBBLES)
		{
			SpriteElement bubble = addElement(new SpriteElement(ASSET.NONE, sprite, "Bubble", 0f, 0f, -0.01f));
			bubble.alpha = 0f;
			_bubbles.Add(bubble);
		}
	}

	public override void dispose()
	{
		foreach (SpriteElement bubble in _bubbles)
			_tweener.stop(bubble);
		base.dispose();
		_bubbles = null;
		_tweener = null;
	}

	public override void update(float dt)
	{
		base.update(dt);
		if (_interval <= 0f)
			return;

		_timer -= dt;
		if (_timer <= 0f)
		{
			_timer = _interval;
			_popBubble(_bubbles[_next]);
			_next = (_next + 1) % _bubbles.Count;
		}
	}

	/// <summary>A bubble rises from somewhere on the water, grows and pops.</summary>
	private void _popBubble(SpriteElement pBubble)
	{
		pBubble.x = SoltaRa.instance.random.getRandomFloat(-_WIDTH / 2f, _WIDTH / 2f);
		pBubble.y = 0f;
		pBubble.scale = 0.2f;
		pBubble.alpha = 1f;
		// The rise lasts three intervals and the fade starts when it ends, so a bubble is gone
		// before its turn returns: at the slow 0.5 s it rises for 1.5 s and has faded by 1.6 s,
		// yet is reused only after 7 × 0.5 = 3.5 s.
		_tweener.tween(pBubble, _interval * 3f, new Dictionary<string, float>() { { "y", -_RISE }, { "scale", 1f } }, true, EASE.EASE_OUT);
		_tweener.tween(pBubble, 0.1f, new Dictionary<string, float>() { { "alpha", 0f } }, false, EASE.LINEAR, _interval * 3f);
	}

	public void setSlow(PotCookware.POT_SKIN pSkin)
	{
		_setSkin(pSkin);
		_interval = _SLOW_INTERVAL;
	}

	public void setRapid(PotCookware.POT_SKIN pSkin)
	{
		_setSkin(pSkin);
		_interval = _RAPID_INTERVAL;
	}

	/// <summary>No new bubbles; those already rising pop.</summary>
	public void setOff()
	{
		_interval = 0f;
	}

	/// <summary>No bubbles at all, at once.</summary>
	public void forceOff()
	{
		_interval = 0f;
		foreach (SpriteElement bubble in _bubbles)
		{
			_tweener.stop(bubble);
			bubble.alpha = 0f;
		}
	}

	public void tweenToSkin(PotCookware.POT_SKIN pSkin, float pDuration)
	{
		Color color = Splash.skinColor(pSkin);
		// Only the tint eases here; the bubble rate stays as it was.
		_tweener.tween(this, pDuration, new Dictionary<string, float>() { { "red", color.r }, { "green", color.g }, { "blue", color.b } }, true, EASE.LINEAR);
	}

	private void _setSkin(PotCookware.POT_SKIN pSkin)
	{
		Color color = Splash.skinColor(pSkin);
		setColor(color.r, color.g, color.b, 1f);
	}
}
