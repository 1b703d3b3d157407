// Stand-in for the Unity player loop. This is the one API that is not Unity's: the host calls
// Engine.Frame() to advance one frame of 1/30 s of game time, and sets the mouse, touches and
// keys that the next frame reads with SetMouse, SetTouches and SetKey. Reset() empties the scene;
// Objects() lists it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME_TIME = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Object> _toDestroy = new List<Object>();
		private static readonly Dictionary<Coroutine, float> _waitUntil = new Dictionary<Coroutine, float>();

		/// <summary>Advances one frame: input, Start, Update, coroutines, LateUpdate, then what was destroyed.</summary>
		public static void Frame()
		{
			Input.beginFrame();
			Time.advance(FRAME_TIME);
			foreach (MonoBehaviour mb in behaviours())
			{
				if (!isLive(mb))
					continue;
				if (!mb.started)
				{
					mb.started = true;
					object routine = call(mb, "Start");
					if (routine is IEnumerator)
						mb.StartCoroutine((IEnumerator)routine);
				}
				if (isLive(mb))
					call(mb, "Update");
			}
			stepCoroutines();
			foreach (MonoBehaviour mb in behaviours())
				if (mb.started && isLive(mb))
					call(mb, "LateUpdate");
			destroyPending();
		}

		public static void SetMouse(float x, float y, bool pressed)
		{
			Input.setMouse(x, y, pressed);
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			Input.setKey(key, pressed);
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.setTouches(touches);
		}

		/// <summary>Calls OnApplicationFocus(focus) on every live MonoBehaviour that has it.</summary>
		public static void SetFocus(bool focus)
		{
			foreach (MonoBehaviour mb in behaviours())
				if (isLive(mb))
					call(mb, "OnApplicationFocus", focus);
		}

		/// <summary>The objects in the scene, for the host to look at.</summary>
		public static GameObject[] Objects()
		{
			return objects.ToArray();
		}

		/// <summary>Empties the scene and restarts time and input (a new run of the player).</summary>
		public static void Reset()
		{
			objects.Clear();
			_coroutines.Clear();
			_toDestroy.Clear();
			_waitUntil.Clear();
			Time.reset();
			Input.reset();
			Resources.reset();
			Application.quitRequested = false;
		}

		internal static void awake(MonoBehaviour mb)
		{
			call(mb, "Awake");
			call(mb, "OnEnable");
		}

		internal static void destroyAtEndOfFrame(Object obj)
		{
			_toDestroy.Add(obj);
		}

		private static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		private static bool isLive(MonoBehaviour mb)
		{
			return mb.enabled && mb.gameObject != null && !mb.gameObject.destroyed && mb.gameObject.activeInHierarchy && mb.gameObject.components.Contains(mb);
		}

		private static object call(object target, string method, params object[] args)
		{
			object result;
			invoke(target, method, args, out result);
			return result;
		}

		/// <summary>Calls the named method, public or not, of a MonoBehaviour; false where it has none.</summary>
		internal static bool invoke(object target, string method, object[] args, out object result)
		{
			result = null;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method || m.GetParameters().Length != args.Length)
						continue;
					try
					{
						result = m.Invoke(target, args);
					}
					catch (TargetInvocationException e)
					{
						// as Unity does, an exception in a message is logged and the frame goes on
						Debug.LogError(e.InnerException);
					}
					return true;
				}
			}
			return false;
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			_coroutines.Add(co);
			step(co);
			return co;
		}

		internal static void stopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in _coroutines.ToArray())
				if (co.owner == owner)
				{
					co.done = true;
					_coroutines.Remove(co);
				}
		}

		private static void stepCoroutines()
		{
			foreach (Coroutine co in _coroutines.ToArray())
				if (!co.done && isLive(co.owner) && ready(co))
					step(co);
			_coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Whether what the coroutine last yielded lets it go on this frame.</summary>
		private static bool ready(Coroutine co)
		{
			object waiting = co.stack.Peek().Current;
			if (waiting is WaitForSeconds)
				return Time.time >= _waitUntil[co];
			if (waiting is WWW)
				return ((WWW)waiting).isDone;
			if (waiting is Coroutine)
				return ((Coroutine)waiting).done;
			return true;
		}

		private static void step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext())
				{
					co.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator)
				{
					co.stack.Push((IEnumerator)top.Current);
					continue;
				}
				if (top.Current is WaitForSeconds)
					_waitUntil[co] = Time.time + ((WaitForSeconds)top.Current).seconds;
				return;
			}
			co.done = true;
		}

		private static void destroyPending()
		{
			Object[] pending = _toDestroy.ToArray();
			_toDestroy.Clear();
			foreach (Object obj in pending)
			{
				GameObject go = obj as GameObject;
				Component c = obj as Component;
				if (go != null)
					destroy(go);
				else if (c is Transform)
					destroy(c.gameObject);
				else if (c != null && c.gameObject != null)
				{
					c.gameObject.components.Remove(c);
					if (c is MonoBehaviour)
						call(c, "OnDestroy");
				}
			}
		}

		private static void destroy(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				destroy(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					call(c, "OnDestroy");
			go.destroyed = true;
			go.transform.SetParent(null, false);
			objects.Remove(go);
		}
	}
}
