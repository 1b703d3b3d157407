using UnityEngine;
using TMPro;

public class ButtonPause : ButtonBase
{
    // ========================================================================= //
    // Internal methods.
    // ========================================================================= //
    
    // Overrides.
    protected override float _customHitWidth { get { return 100f; } }
	protected override float _customHitHeight { get { return 100f; } }
}
