// Stand-in for Unity's Input: the host sets the mouse, touches and keys (Engine.SetMouse, SetTouches,
// SetKey); each frame reads them, with the presses and releases since the frame before.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's TouchPhase also has Stationary, between Moved and Ended; this stub lacks it, so
	/// Ended and Canceled have other numbers.
	/// </summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;

		private static Vector3 _mouse;
		private static bool _mouseHeld;
		private static bool _mouseWasHeld;
		private static bool _nextMouseHeld;
		private static Touch[] _touches = new Touch[0];
		private static Touch[] _nextTouches = new Touch[0];
		private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _lastKeys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _nextKeys = new HashSet<KeyCode>();
		private static Vector3 _nextMouse;

		public static Vector3 mousePosition { get { return _mouse; } }
		public static Touch[] touches { get { return _touches; } }

		/// <summary>
		/// Only button 0 ever gives a press or release here; Unity tracks buttons 1 and 2 as well.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseHeld && !_mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !_mouseHeld && _mouseWasHeld; }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key) && !_lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !_keys.Contains(key) && _lastKeys.Contains(key); }

		/// <summary>No joystick or arrow axes are held on the host.</summary>
		public static float GetAxis(string axisName) { return 0; }
		public static float GetAxisRaw(string axisName) { return 0; }

		internal static void setMouse(float x, float y, bool held)
		{
			_nextMouse = new Vector3(x, y, 0);
			_nextMouseHeld = held;
		}

		internal static void setKey(KeyCode key, bool held)
		{
			if (held)
				_nextKeys.Add(key);
			else
				_nextKeys.Remove(key);
		}

		internal static void setTouches(Touch[] touches)
		{
			_nextTouches = touches;
		}

		internal static void beginFrame()
		{
			_mouseWasHeld = _mouseHeld;
			_mouseHeld = _nextMouseHeld;
			_mouse = _nextMouse;
			_lastKeys.Clear();
			_lastKeys.UnionWith(_keys);
			_keys.Clear();
			_keys.UnionWith(_nextKeys);
			_touches = _nextTouches;
			_nextTouches = new Touch[0];
		}

		internal static void reset()
		{
			_mouse = _nextMouse = Vector3.zero;
			_mouseHeld = _mouseWasHeld = _nextMouseHeld = false;
			_keys.Clear();
			_lastKeys.Clear();
			_nextKeys.Clear();
			_touches = _nextTouches = new Touch[0];
		}
	}
}
