/*
 * Provides the menu backdrop: a white background sprite under a greyscale pattern sprite,
 * recoloured through the MENU_BACKGROUND_COLOR event. Each event carries a preset under the
 * "color" key. The handler picks target tints and a pattern sprite, then tweens the colour
 * channels of both sprites linearly over 0.2 s. Opening and closing complete at once, and the
 * constructor disables the click wall.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenMenuBackground : ScreenBase
{
	//Using enums so this isn't a free for all
	public enum MENU_BACKGROUND_COLOR
	{
		/// <summary>
		/// PATTERN_* presets tint the greyscale pattern over a lighter background, PLAIN_* swap in
		/// a full image tinted plain white, and ALPHA fades both sprites out.
		/// </summary>
		ALPHA = 0,
		PATTERN_YELLOW = 1,
		PATTERN_BLUE,
		PATTERN_PURPLE,
		PATTERN_ORANGE,
		PLAIN_BLUE,
		PLAIN_GREEN
	}

	private SpriteElement _pattern;
	private SpriteElement _background;

	public ScreenMenuBackground(SCREEN id, Transform parent) : base(id, parent)
	{
		_disableClickWall();
	}

	protected override void _buildScreen()
	{
		//White will be the background
		_background = _elementManager.addElement<SpriteElement>(new SpriteElement(ASSET.BasicSprite, SPRITE.white_square, "Element", 0f, 0f, 0f, 0f, 0f, 0f, 1f, 498f, 280f, 0f));

		_pattern = _elementManager.addElement<SpriteElement>(new SpriteElement(ASSET.BasicSprite, SPRITE.ui_bg_greyscaled, "Element", 0f, 0f, -0.1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f));
	}

	public override void dispose()
	{
		base.dispose();

		_background = null;
		_pattern = null;
	}

	//--------------------------------------
	// EVENT LISTENERS
	//--------------------------------------

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SoltaRa.instance.dispatcher.addEventListener(EVENT.MENU_BACKGROUND_COLOR, _handleEventMenuBackgroundColor);
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.MENU_BACKGROUND_COLOR, _handleEventMenuBackgroundColor);
	}

	//--------------------------------------
	// EVENT HANDLERS
	//--------------------------------------

	private void _handleEventMenuBackgroundColor(WMEvent wmEvent)
	{
		// A value matched by no case keeps a grey pattern on a white background and leaves the
		// pattern sprite as it was.
		MENU_BACKGROUND_COLOR color		= wmEvent.data.getValue<MENU_BACKGROUND_COLOR>("color");
		Color pattern					= Color.grey;
		Color background				= Color.white;

		switch(color)
		{
			case MENU_BACKGROUND_COLOR.PATTERN_YELLOW:
				pattern		= new Color(231.0f / 255.0f, 189.0f / 255.0f, 61.0f / 255.0f, 1f);
				background	= new Color(235.0f / 255.0f, 202.0f / 255.0f,  95.0f / 255.0f, 1f);
				// Every non-plain preset resets the greyscale sprite, undoing a PLAIN_* swap, and
				// its alpha-1 tween brings back a background that PLAIN_* hid. Example: yellow
				// tints the pattern to about (0.91, 0.74, 0.24) over a background of about (0.92,
				// 0.79, 0.37).
				_pattern.setSprite(SPRITE.ui_bg_greyscaled, false);
				break;

			case MENU_BACKGROUND_COLOR.PATTERN_BLUE:
				pattern		= new Color(71.0f / 255.0f, 192.0f / 255.0f, 201.0f / 255.0f, 1f);
				background	= new Color(106.0f / 255.0f, 205.0f / 255.0f, 212.0f / 255.0f, 1f);
				_pattern.setSprite(SPRITE.ui_bg_greyscaled, false);
				break;

			case MENU_BACKGROUND_COLOR.PATTERN_PURPLE:
				pattern		= new Color(132.0f / 255.0f, 16.0f / 255.0f, 219.0f / 255.0f, 1f);
				background	= new Color(148.0f / 255.0f, 45.0f / 255.0f, 255.0f / 255.0f, 1f);
				_pattern.setSprite(SPRITE.ui_bg_greyscaled, false);
				break;

			case MENU_BACKGROUND_COLOR.PATTERN_ORANGE:
				background	= new Color(226.0f / 255.0f, 112.0f / 255.0f,  61.0f / 255.0f, 1f);
				pattern		= new Color(214.0f / 255.0f,  92.0f / 255.0f,  39.0f / 255.0f, 1f);
				_pattern.setSprite(SPRITE.ui_bg_greyscaled, false);
				break;

			case MENU_BACKGROUND_COLOR.ALPHA:
				pattern		= new Color(1f, 1f, 1f, 0f);
				background	= new Color(1f, 1f, 1f, 0f);
				_pattern.setSprite(SPRITE.ui_bg_greyscaled, false);
				break;

			case MENU_BACKGROUND_COLOR.PLAIN_BLUE:
				pattern		= new Color(1f, 1f, 1f, 1f);
				background	= new Color(1f, 1f, 1f, 0f);
				_pattern.setSprite(SPRITE.bg_universal, false);
				// The background is hidden at once rather than faded, while the pattern tweens to
				// white at full alpha.
				_background.alpha = 0f;
				break;

			case MENU_BACKGROUND_COLOR.PLAIN_GREEN:
				pattern = new Color(1f, 1f, 1f, 1f);
				background = new Color(1f, 1f, 1f, 0f);
				_pattern.setSprite(SPRITE.green_bg, false);
				_background.alpha = 0f;
				break;
		}

		// Red, green, blue and alpha tween together, so one event changes both tint and
		// visibility.
		_tween.tween(_pattern, 0.2f,
			new Dictionary<string, float>
			{
				{ "red", pattern.r },
				{ "green", pattern.g },
				{ "blue", pattern.b },
				{ "alpha", pattern.a }
			},
			true, EASE.LINEAR, 0f, string.Empty);

		_tween.tween(_background, 0.2f,
			new Dictionary<string, float>
			{
				{ "red", background.r },
				{ "green", background.g },
				{ "blue", background.b },
				{ "alpha", background.a }
			},
			true, EASE.LINEAR, 0f, string.Empty);
	}

	protected override void _openScreen()
	{
		// There is no transition: the screen counts as open or closed immediately, and only the
		// colour event changes its look.
		_onOpenComplete();
	}

	protected override void _closeScreen()
	{
		_onCloseComplete();
	}
}
