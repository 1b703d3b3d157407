/*
 * Displays one recipe step as a stack of overlapping elements that crossfade between three looks:
 * inactive (plain text and checkbox), active (second text, purple checkbox and highlight) and
 * complete (inactive look plus checkmark). The constructor builds every layer once and hides the
 * active ones with alpha 0. setStepActive and setStepComplete then only tween alphas through the
 * tweener passed in, so the caller decides when each state is shown. The tweener is borrowed
 * rather than created here, and dispose only drops the reference to it.
 */
using System;
using UnityEngine;

public class RecipeStep : Element
{
	/// <summary>
	/// Strings handed to the inactive and active TextLocalized layers.
	/// </summary>
	private string _strTextInactive;
	private string _strTextActive;

	/// <summary>
	/// Tweener supplied by the caller and used for every state change; this element never owns or
	/// disposes it.
	/// </summary>
	private WMTweener _tweener;
	
	private TextLocalized _textInactive;
	private TextLocalized _textActive;
	private SpriteElement _checkBoxInactive;
	private SpriteElement _checkBoxActive;
	private SpriteElement _checkMark;
	private SpriteElement _highlight;
	
	/// <summary>
	/// Layers are added in order: texts, checkboxes, checkmark, highlight. Only the inactive text
	/// and inactive checkbox start visible; every other layer starts at alpha 0.
	/// </summary>
	public RecipeStep( 	string textInactive, 
						string textActive, 
						float fontSize, 
						WMTweener tween,
						ASSET asset = ASSET.NONE,
						string id = "RecipeStep",
						float x = 0, 
						float y = 0, 
						float z = 0, 
						float rotX = 0, 
						float rotY = 0, 
						float rotZ = 0, 
						float scale = 1, 
						float scaleX = 0, 
						float scaleY = 0, 
						float scaleZ = 0 ) : base( ASSET.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_strTextInactive = textInactive;
		_strTextActive = textActive;
		_tweener = tween;
		
		// Texts
		_textInactive = this.addElement<TextLocalized>( new TextLocalized( _strTextInactive, 
																				fontSize, 
																				TMPro.TextContainerAnchors.Left, 
																				TMPro.TextAlignmentOptions.Left, 
																				LOCALIZATION_TYPE.NORMAL, 
																				0, 
																				0, 
																				false, 
																				20.0f, 
																				0, 
																				-1f ) );
		
		// Built with the same settings as the inactive text so both sit in the same place and a
		// crossfade swaps one for the other.
		_textActive = this.addElement<TextLocalized>( new TextLocalized( _strTextActive, 
																			fontSize, 
																			TMPro.TextContainerAnchors.Left, 
																			TMPro.TextAlignmentOptions.Left, 
																			LOCALIZATION_TYPE.NORMAL, 
																			0, 
																			0, 
																			false, 
																			20.0f, 
																			0, 
																			-1f ) );
		_textActive.alpha = 0;
		// The two layers use different character spacing, -1 against -1.8, so their widths can
		// differ even for matching text.
		_textInactive.characterSpacing = -1f;
		_textActive.characterSpacing = -1.8f;
		
		// Graphics
		_checkBoxInactive = this.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.ui_recipes_checkbox_png, "Element", 0, 0, -1 ) );
		_checkBoxActive = this.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.ui_reciple_purple_checkbox, "Element", 0, 0, -1 ) );
		_checkBoxActive.alpha = 0;
		
		// The checkmark is offset 7 in x and -6 in y from the checkbox origin, at z -1.1 against
		// the checkboxes' -1.
		_checkMark = this.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.ui_recipes_checkmark, "Element", 7, -6, -1.1f ) );
		_checkMark.alpha = 0;
		
		// When the active text holds a line break, the highlight gets extra transform arguments
		// ending in 1.65 to size it for more than one line; otherwise it uses the default
		// transform.
		if( _textActive.text.Contains("\n") == true )
		{
			_highlight = this.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.ui_recipe_highlighted, "Element", 145, 0, -1f,0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 1.65f) );
		}
		else
		{
			_highlight = this.addElement<SpriteElement>( new SpriteElement( ASSET.NONE, SPRITE.ui_recipe_highlighted, "Element", 145, 0, -1 ) );
		}
		
		_highlight.alpha = 0;
	}
	
	public override void dispose ()
	{
		// Base disposal runs while the child references are still set. The fields are cleared
		// afterwards, and the tweener is only released, not disposed, because the caller owns it.
		base.dispose();
		
		_textInactive = null;
		_textActive = null;
		_checkBoxInactive = null;
		_checkBoxActive = null;
		_checkMark = null;
		_highlight = null;
		
		_tweener = null;
	}

	/// <summary>
	/// Fades the inactive text and checkbox out and the active text, purple checkbox and highlight
	/// in, each over 0.2 with quadratic ease-out. The highlight call passes 0.2 in the slot where
	/// the others pass 0. The checkmark is not touched, so calling this after setStepComplete
	/// leaves the checkmark showing.
	/// </summary>
	public void setStepActive()
	{
		// TextInactive
		_tweener.tween( _textInactive ,0.2f , new WMDictionary<string, float>(){{"alpha", 0.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepText");
		
		// CheckboxInactive
		_tweener.tween( _checkBoxInactive ,0.2f , new WMDictionary<string, float>(){{"alpha", 0.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepCheckBox");
		
		// TextActive
		_tweener.tween( _textActive ,0.2f , new WMDictionary<string, float>(){{"alpha", 1.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepText");
		
		// CheckboxActive
		_tweener.tween( _checkBoxActive ,0.2f , new WMDictionary<string, float>(){{"alpha", 1.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepCheckBox");
		
		// Highlight
		_tweener.tween( _highlight ,0.2f , new WMDictionary<string, float>(){{"alpha", 1.0f}}, false, EASE.EASE_QUAD_OUT, 0.2f );
	}
	
	/// <summary>
	/// Reverses the active crossfade back to the inactive layers, fades the highlight out and the
	/// checkmark in, then plays SOUND.A_correct. Like the highlight, the checkmark call passes 0.2
	/// in the slot where the others pass 0.
	/// </summary>
	public void setStepComplete()
	{
		// TextInactive
		_tweener.tween( _textInactive ,0.2f , new WMDictionary<string, float>(){{"alpha", 1.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepText");
		// CheckboxInactive
		_tweener.tween( _checkBoxInactive ,0.2f , new WMDictionary<string, float>(){{"alpha", 1.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepCheckBox");
		
		// TextActive
		_tweener.tween( _textActive ,0.2f , new WMDictionary<string, float>(){{"alpha", 0.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepText");
		
		// CheckboxActive
		_tweener.tween( _checkBoxActive ,0.2f , new WMDictionary<string, float>(){{"alpha", 0.0f}}, false, EASE.EASE_QUAD_OUT, 0, "stepCheckBox");
		
		// Highlight
		_tweener.tween( _highlight ,0.2f , new WMDictionary<string, float>(){{"alpha", 0.0f}}, false, EASE.EASE_QUAD_OUT, 0.2f );
		
		// Checkmark
		_tweener.tween( _checkMark ,0.2f , new WMDictionary<string, float>(){{"alpha", 1.0f}}, false, EASE.EASE_QUAD_OUT, 0.2f, "stepCheckBox" );
		
		// Play correct sound
		ConstantsLocalization.playSound( SOUND.A_correct, .5f, 1f, true );
	}
}
