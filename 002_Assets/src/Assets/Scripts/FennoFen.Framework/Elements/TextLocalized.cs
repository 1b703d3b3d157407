/*
 * Treats each value assigned to text as a key into the localization service, and the entry found
 * supplies the shown string, a font-size multiplier and x/y offsets. Turning doLocalization off
 * passes values straight to the base text. The font is also chosen by localization, from the
 * element's id.
 */
using UnityEngine;
using TMPro;

public class TextLocalized : TextBase
{
	private bool _localized = true;
	/// <summary>
	/// Set from the first successful lookup, so later scales multiply the original size rather than
	/// compounding.
	/// </summary>
	private float? _baseFontSize;

	public TextLocalized(
		string id, float size = 360, TextContainerAnchors anchor = TextContainerAnchors.Middle, TextAlignmentOptions horizontalAlignment = TextAlignmentOptions.Center,
		LOCALIZATION_TYPE localizationType = LOCALIZATION_TYPE.NORMAL, float lineSpacing = 0, float characterSpacing = 0, bool enableWordWrapping = false,
		float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, object[] pParams = null
	) : base(id, size, anchor, horizontalAlignment, 0, lineSpacing, characterSpacing, enableWordWrapping, 
		SoltaRa.instance.localization.getLocalizationFont(id), "TextLocalized",
		x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, pParams)
	{
	}
	#region Get & Set methods
	public bool doLocalization {
		get {
			return _localized;
		}
		set {
			_localized = value;
		}
	}
	public override string text { 
		set {
			// Without a text mesh, assignment is dropped.
			if(_textMeshPro != null){
				if(_localized){
					WMLocalizationData localizationData = SoltaRa.instance.localization.getLocalizationData(value);
					if(localizationData == null){
						// An unknown key is shown with a marker prefix, and size and offsets stay
						// as they were.
						_textMeshPro.text = "**_"+value;
					}else{
						string locText = localizationData.data;
						locText = locText.Replace("<br>","\n");
						_textMeshPro.text = locText;
						if(_baseFontSize == null){
							_baseFontSize = fontSize;
						}
						// For example, a base of 360 with scale 0.8 gives 288.
						fontSize = _baseFontSize.Value * localizationData.scale;
						offsetX = localizationData.offsetX;
						offsetY = localizationData.offsetY;
					}
				}else{
					base.text = value;
				}
			}
		}
		get{
			// No key is stored here, so reading goes to the base getter.
			return base.text;
		}
	}
	#endregion
}
