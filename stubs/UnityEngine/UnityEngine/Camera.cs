// Stand-in for Unity's Screen (one fixed size) and Camera (orthographic, looking down +z).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 2048; } }
		public static int height { get { return 1536; } }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		private float unitsPerPixel
		{
			get { return 2 * orthographicSize / Screen.height; }
		}

		/// <summary>Screen pixels (origin bottom left) to world; z is the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * unitsPerPixel,
				p.y + (position.y - Screen.height / 2f) * unitsPerPixel, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3((position.x - p.x) / unitsPerPixel + Screen.width / 2f,
				(position.y - p.y) / unitsPerPixel + Screen.height / 2f, position.z - p.z);
		}
	}
}
