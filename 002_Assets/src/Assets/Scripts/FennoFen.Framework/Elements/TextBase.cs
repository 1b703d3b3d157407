/*
 * Wraps a TextMeshPro component found under the element's root and exposes its text layout
 * settings as properties. When no component exists, those properties fall back to fixed defaults.
 * The constructor pushes every layout argument into the component, turns on container auto-size,
 * then snapshots the font material's face, outline, underlay and glow colors. Each time
 * _applyColor runs, those four snapshot colors are multiplied by the element's _multipliedColor
 * and written back to the material. Tinting therefore always starts from the snapshot, not from
 * the last tinted result.
 */
using System;
using UnityEngine;
using TMPro;

public class TextBase : Element
{
	#region Class members
	protected TextMeshPro _textMeshPro;
	private bool _flagMaterialInitialized;
	private TextMaterialProperties _textMaterialProperties;
	#endregion

	#region Class constructor
	/// <summary>
	/// The font enum is turned into an asset through the asset registry. _root is read right after
	/// the base call, so the base constructor must leave a root built from that asset.
	/// </summary>
	public TextBase(string text, float fontSize = 360, TextContainerAnchors anchor = TextContainerAnchors.Middle, TextAlignmentOptions alignment = TextAlignmentOptions.Center,
		int sortingOrder = 0, float lineSpacing = 0, float characterSpacing = 0, bool enableWordWrapping = false, FONT font = FONT.NONE,
		string id = "TextBase", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, object[] pParams = null) 
		: base(SoltaRa.instance.assets.getFontEnum(font), id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// Stays false until the material snapshot below exists, so an earlier color pass has
		// nothing to multiply.
		_flagMaterialInitialized = false;
		_textMeshPro = _root.GetComponentInChildren<TextMeshPro>();
		// Without a TextMeshPro the element still works: every getter returns its default and
		// every setter does nothing. The log names the font that was requested.
		if(_textMeshPro == null)
		{
			Debug.Log("[TextBase] (new) - No text in element '"+font+"'");
		}
		this.anchor = anchor;
		this.lineSpacing = lineSpacing;
		this.characterSpacing = characterSpacing;
		this.alignment = alignment;
		this.fontSize = fontSize;
		this.text = text;
		this.enableWordWrapping = enableWordWrapping;
		// With this on, TextMeshPro resizes the container to fit the text, so the width read
		// through this class follows the content.
		autoSizeTextContainer = true;
		// Must run after _textMeshPro has been looked up, because it captures the colors that
		// later tinting scales.
		_initializeMaterial();
	}
	#endregion

	#region Public methods
	public override void dispose ()
	{
		base.dispose ();
	}
	#endregion

	#region Get & Set methods
	#region TextMeshPro
	/// <summary>
	/// Reads the Renderer on the root object itself, not in its children, unlike the TextMeshPro
	/// lookup in the constructor.
	/// </summary>
	public Bounds bounds { 
		get { 
			return _root.GetComponent<Renderer>().bounds; 
		} 
	}
	public TextContainerAnchors anchor {
		get { 
			if(_textMeshPro != null)
				return _textMeshPro.textContainer.anchorPosition;
			return TextContainerAnchors.Middle;
		}
		set { 
			if(_textMeshPro != null)
				_textMeshPro.textContainer.anchorPosition = value;
		}
	}
	public virtual string text {
		get { 
			if(_textMeshPro != null)
				return _textMeshPro.text;
			return string.Empty;
		}
		set { 
			if(_textMeshPro != null)
				_textMeshPro.text = value;
		}
	}
	public float lineSpacing {
		get { 
			if(_textMeshPro != null)
				return _textMeshPro.lineSpacing;
			return 0;
		}
		set { 
			if(_textMeshPro != null)
				_textMeshPro.lineSpacing = value;
		}
	}
	public TextAlignmentOptions alignment {
		get { 
			if(_textMeshPro != null)
				return _textMeshPro.alignment;
			return TextAlignmentOptions.TopLeft;
		}
		set { 
			if(_textMeshPro != null)
				_textMeshPro.alignment = value;
		}
	}
	public float fontSize {
		get{
			if(_textMeshPro != null)
				return _textMeshPro.fontSize;
			return 0;
		}
		set { 
			if(_textMeshPro != null)
				_textMeshPro.fontSize = value;
		}
	}
	public float fontScale {
		get{
			if(_textMeshPro != null)
				return _textMeshPro.fontScale;
			return 0;
		}
	}
	public bool autoSizeTextContainer {
		get { 
			if(_textMeshPro != null)
				return _textMeshPro.autoSizeTextContainer;
			return false;
		}
		set { 
			if(_textMeshPro != null)
				_textMeshPro.autoSizeTextContainer = value;
		}
	}
	#endregion
	/// <summary>
	/// Maps the element width to the text container width. Height is not overridden here.
	/// </summary>
	public override float width { 
		get {
			if(_textMeshPro != null)
				return _textMeshPro.textContainer.width;
			return 0;
		}
		set {
			if(_textMeshPro != null)
				_textMeshPro.textContainer.width = value;
		}
	}
	public float characterSpacing {
		get{ 
			if(_textMeshPro != null)
				return _textMeshPro.characterSpacing;
			return 0;
		}
		set {
			if(_textMeshPro != null)
				_textMeshPro.characterSpacing = value;
		}
	}
	public bool enableWordWrapping {
		set { 
			if(_textMeshPro != null)
				_textMeshPro.enableWordWrapping = value;
		}
		get {
			if(_textMeshPro != null)
				return _textMeshPro.enableWordWrapping;
			return false;
		}
	}
	public Material fontMaterial {
		get { 
			if(_textMeshPro != null)
				return _textMeshPro.fontMaterial;
			return null;
		}
		set { 
			if(_textMeshPro != null){
				// Assigning a material marks tinting as ready and takes a new snapshot of its four
				// colors, so later tints scale this material's own colors. value must not be null,
				// because GetColor is called on it.
				_flagMaterialInitialized = true;
				_textMeshPro.fontMaterial = value;
				_textMaterialProperties = new TextMaterialProperties(value.GetColor("_FaceColor"), value.GetColor("_OutlineColor"), value.GetColor("_UnderlayColor"), value.GetColor("_GlowColor"));
			}
		}
	}
	public Material fontSharedMaterial {
		get { 
			if(_textMeshPro != null)
				return _textMeshPro.fontMaterial;
			return null;
		}
		// Unlike fontMaterial, this setter takes no color snapshot, so tinting keeps scaling the
		// colors captured earlier.
		set { 
			if(_textMeshPro != null){
				_textMeshPro.fontMaterial = value;
			}
		}
	}
	#endregion

	#region Public methods
	public virtual void replaceCharacter(string oldValue, string newValue)
	{
		if(_textMeshPro != null){
			// Replaces every occurrence in the current text, as string.Replace does. With no
			// component, nothing happens.
			_textMeshPro.text = _textMeshPro.text.Replace(oldValue, newValue);
		}
	}
	#endregion

	#region Protected/Private methods
	protected override void _applyColor ()
	{
		if(_textMeshPro != null){
			_setFontMaterialColors();
		}
	}
	private void _initializeMaterial()
	{
		if(_textMeshPro != null){
			// Reading fontMaterial and assigning it back goes through the property setter, which
			// takes the color snapshot.
			_flagMaterialInitialized = true;
			fontMaterial = _textMeshPro.fontMaterial;
		}
	}
	private void _setFontMaterialColors()
	{
		// Example: snapshot face (1, 0.5, 0, 1) with _multipliedColor (0.5, 0.5, 0.5, 1) writes
		// (0.5, 0.25, 0, 1). A later white tint restores (1, 0.5, 0, 1) because the snapshot
		// itself never changes.
		if(_flagMaterialInitialized){
			fontMaterial.SetColor("_FaceColor", new Color(
				_textMaterialProperties.faceColorR * _multipliedColor.r,
				_textMaterialProperties.faceColorG * _multipliedColor.g,
				_textMaterialProperties.faceColorB * _multipliedColor.b,
				_textMaterialProperties.faceColorA * _multipliedColor.a));
			fontMaterial.SetColor("_OutlineColor", new Color(
				_textMaterialProperties.outlineColorR * _multipliedColor.r,
				_textMaterialProperties.outlineColorG * _multipliedColor.g,
				_textMaterialProperties.outlineColorB * _multipliedColor.b,
				_textMaterialProperties.outlineColorA * _multipliedColor.a));
			fontMaterial.SetColor("_UnderlayColor", new Color(
				_textMaterialProperties.underlayColorR * _multipliedColor.r,
				_textMaterialProperties.underlayColorG * _multipliedColor.g,
				_textMaterialProperties.underlayColorB * _multipliedColor.b,
				_textMaterialProperties.underlayColorA * _multipliedColor.a));
			fontMaterial.SetColor("_GlowColor", new Color(
				_textMaterialProperties.glowColorR * _multipliedColor.r,
				_textMaterialProperties.glowColorG * _multipliedColor.g,
				_textMaterialProperties.glowColorB * _multipliedColor.b,
				_textMaterialProperties.glowColorA * _multipliedColor.a));
		}
	}
	#endregion

	/// <summary>
	/// Holds the untinted material colors as separate float channels. It is filled on each
	/// fontMaterial assignment and read only by _setFontMaterialColors.
	/// </summary>
	private struct TextMaterialProperties
	{
		private float _faceColorR;
		private float _faceColorG;
		private float _faceColorB;
		private float _faceColorA;

		private float _outlineColorR;
		private float _outlineColorG;
		private float _outlineColorB;
		private float _outlineColorA;

		private float _underlayColorR;
		private float _underlayColorG;
		private float _underlayColorB;
		private float _underlayColorA;

		private float _glowColorR;
		private float _glowColorG;
		private float _glowColorB;
		private float _glowColorA;
		public TextMaterialProperties(Color faceColor, Color outlineColor, Color underlayColor, Color glowColor)
		{
			_faceColorR = faceColor.r;
			_faceColorG = faceColor.g;
			_faceColorB = faceColor.b;
			_faceColorA = faceColor.a;
			_outlineColorR = outlineColor.r;
			_outlineColorG = outlineColor.g;
			_outlineColorB = outlineColor.b;
			_outlineColorA = outlineColor.a;
			_underlayColorR = underlayColor.r;
			_underlayColorG = underlayColor.g;
			_underlayColorB = underlayColor.b;
			_underlayColorA = underlayColor.a;
			_glowColorR = glowColor.r;
			_glowColorG = glowColor.g;
			_glowColorB = glowColor.b;
			_glowColorA = glowColor.a;
		}
		public float faceColorR {
			get { 
				return _faceColorR; 
			}
		}
		public float faceColorG {
			get { 
				return _faceColorG; 
			}
		}
		public float faceColorB {
			get { 
				return _faceColorB; 
			}
		}
		public float faceColorA {
			get { 
				return _faceColorA; 
			}
		}
		public float outlineColorR {
			get { 
				return _outlineColorR; 
			}
		}
		public float outlineColorG {
			get { 
				return _outlineColorG; 
			}
		}
		public float outlineColorB {
			get { 
				return _outlineColorB; 
			}
		}
		public float outlineColorA {
			get { 
				return _outlineColorA; 
			}
		}
		public float underlayColorR {
			get { 
				return _underlayColorR; 
			}
		}
		public float underlayColorG {
			get { 
				return _underlayColorG; 
			}
		}
		public float underlayColorB {
			get { 
				return _underlayColorB; 
			}
		}
		public float underlayColorA {
			get { 
				return _underlayColorA; 
			}
		}
		public float glowColorR{
			get { 
				return _glowColorR; 
			}
		}
		public float glowColorG {
			get { 
				return _glowColorG; 
			}
		}
		public float glowColorB {
			get { 
				return _glowColorB; 
			}
		}
		public float glowColorA {
			get { 
				return _glowColorA; 
			}
		}
	}
}
