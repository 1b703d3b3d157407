// Stand-in for Unity UI's Image: keeps its sprite, colour and rect; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get
			{
				RectTransform rect = GetComponent<RectTransform>();
				// Adds a RectTransform if missing; in Unity an Image always has one.
				return rect ?? gameObject.AddComponent<RectTransform>();
			}
		}
	}
}
