// Stand-in for Unity's KeyCode (values as Unity's).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}
}
