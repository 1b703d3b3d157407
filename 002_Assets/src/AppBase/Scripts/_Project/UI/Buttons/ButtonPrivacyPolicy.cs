/*
 * A text-only button built on the BasicSprite asset with no sprite. It shows the localized
 * privacy_policy label in an orange font material over a 200 by 100 hit area.
 */
using UnityEngine;
using TMPro;

public class ButtonPrivacyPolicy : ButtonBase
{
    // ========================================================================= //
    // Constructor & destructor
    // ========================================================================= //
    
    public ButtonPrivacyPolicy(WMTweener tween, float x = 0, float y = 0, float z = 0) : base(tween, ASSET.BasicSprite, SPRITE.NONE, "ButtonPrivacyPolicy", x, y, z)
    {
        clickSoundOverride = SOUND.A_select;


        // The label is created center-anchored and center-aligned at size 180.
        TextLocalized textLabel = addElement(new TextLocalized("privacy_policy", 180f, TextContainerAnchors.Middle, TextAlignmentOptions.Center));
        // The alignment is then switched to right after construction.
        textLabel.alignment = TextAlignmentOptions.Right;
        // If nothing of type Material is found at that Resources path, the as cast yields null.
        textLabel.fontMaterial = Resources.Load("Fonts & Materials/Cocogoose SDF padding orange", typeof(Material)) as Material;

    }
    
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //

    // Overrides.
    protected override float _customHitWidth { get { return 200f; } }
	protected override float _customHitHeight { get { return 100f; } }
}
