// Stand-in for Unity's renderers and art: nothing is drawn; sprites have a size, materials keep colours.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		/// <summary>
		/// Kept apart from SetColor and GetColor; in Unity it is the _Color property.
		/// </summary>
		public Color color = Color.white;

		public Color GetColor(string propertyName)
		{
			Color c;
			return _colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color value)
		{
			_colors[propertyName] = value;
		}
	}

	public class Sprite : Object
	{
		/// <summary>Blank sprites are 200 units square.</summary>
		public Bounds bounds
		{
			get { return new Bounds(Vector3.zero, new Vector3(200, 200, 0)); }
		}
	}

	public class Mesh : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public int sortingOrder;

		public bool isVisible
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				// Rotation and pivot are ignored and the box is centred on the transform, unlike
				// Unity's world bounds.
				Vector3 size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), 0));
			}
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;

		public string playing { get; private set; }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			playing = stateName;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public enum CanvasUpdate
	{
		Prelayout,
		Layout,
		PostLayout,
		PreRender,
		LatePreRender,
		MaxUpdateValue
	}
}
