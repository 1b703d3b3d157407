// Stand-in for Unity's UnityEngine.Object: names, Instantiate, Destroy at the end of the frame.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Without Unity's == overload, a destroyed object here never compares equal to null.
	/// </summary>
	public class Object
	{
		private string _name = "";

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.destroyAtEndOfFrame(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject go = original as GameObject;
			if (go != null)
				return go.clone(null) as T;
			return (T)original.MemberwiseClone();
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate<Object>(original);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
