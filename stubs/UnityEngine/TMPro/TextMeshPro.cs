// Stand-in for TextMesh Pro's TextMeshPro component: the text and its settings are kept and readable; nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257,
		Top = 258,
		Left = 513,
		Center = 514,
		Right = 516,
		Bottom = 1026
	}

	public enum TextContainerAnchors
	{
		TopLeft = 0,
		Top = 1,
		TopRight = 2,
		Left = 3,
		Middle = 4,
		Right = 5,
		BottomLeft = 6,
		Bottom = 7,
		BottomRight = 8,
		Custom = 9
	}

	public class TMP_FontAsset : Object
	{
	}

	public class TextContainer
	{
		public TextContainerAnchors anchorPosition = TextContainerAnchors.Middle;
		public float width = 20;
		public float height = 5;
	}

	public class TextMeshPro : Renderer
	{
		private readonly TextContainer _textContainer = new TextContainer();

		public string text = "";
		public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
		public float fontSize = 36;
		public float fontScale = 1;
		public float lineSpacing;
		public float characterSpacing;
		public bool enableWordWrapping = true;
		public bool autoSizeTextContainer;
		public Material fontMaterial = new Material();

		/// <summary>
		/// In TextMesh Pro, TextContainer is a component on the game object; here each text owns a
		/// plain container object.
		/// </summary>
		public TextContainer textContainer
		{
			get { return _textContainer; }
		}
	}
}
