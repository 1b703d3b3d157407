// Stand-in for Unity's GameObject: components, hierarchy through its Transform, activity, layers,
// Find by name and SendMessage by method name. A blank placeholder (what Resources gives for art
// the game does not ship) adds an engine component on a singular GetComponent when it lacks one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder;
		internal bool inScene;
		internal bool destroyed;
		private bool _activeSelf = true;
		private Transform _transform;

		public int layer;
		/// <summary>
		/// Any string is taken; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			_transform = new Transform();
			_transform.attach(this);
			components.Add(_transform);
			if (inScene)
				Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t.parent)
					if (!t.gameObject._activeSelf || t.gameObject.destroyed)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			// Only the flag changes; Unity also calls OnEnable or OnDisable.
			_activeSelf = value;
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity also accepts a path with slashes.
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.attach(this);
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			// Awake and OnEnable run at once even on an inactive object, where Unity waits until
			// it is activated; objects outside the scene get neither.
			if (mb != null && inScene)
				Engine.awake(mb);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			if (placeholder && type.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return AddComponent(type);
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T found = find<T>(this, false);
			return found ?? GetComponent<T>();
		}

		private static T find<T>(GameObject go, bool includeInactive) where T : class
		{
			if (!includeInactive && !go._activeSelf)
				return null;
			foreach (Component c in go.components)
				if (c is T)
					return c as T;
			foreach (Transform child in go._transform.children)
			{
				T found = find<T>(child.gameObject, includeInactive);
				if (found != null)
					return found;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T)
					list.Add(c as T);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> list = new List<T>();
			collect(this, includeInactive, list);
			return list.ToArray();
		}

		private static void collect<T>(GameObject go, bool includeInactive, List<T> list) where T : class
		{
			if (!includeInactive && !go._activeSelf)
				return;
			foreach (Component c in go.components)
				if (c is T)
					list.Add(c as T);
			foreach (Transform child in go._transform.children)
				collect(child.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>Calls the named method, public or not, on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			object result;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					received |= Engine.invoke(c, methodName, value == null ? new object[0] : new object[] { value }, out result);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>A copy of this object and its children; blank placeholders stay placeholders.</summary>
		internal GameObject clone(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name, true);
			copy.placeholder = placeholder;
			copy.layer = layer;
			copy.tag = tag;
			copy._activeSelf = _activeSelf;
			copy._transform.copyLocal(_transform);
			if (parent != null)
				copy._transform.SetParent(parent, false);
			// Each copy is a new component with default field values, unlike Unity's Instantiate,
			// which copies the fields.
			foreach (Component c in components)
				if (!(c is Transform))
					copy.AddComponent(c.GetType());
			foreach (Transform child in _transform.children.ToArray())
				child.gameObject.clone(copy._transform);
			return copy;
		}
	}
}
