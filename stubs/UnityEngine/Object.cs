// Stand-in for the Unity engine: the base object (name, destruction, cloning, finding by type).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId = 1;

		internal int instanceId = nextInstanceId++;
		internal bool isDestroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null)
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.isDestroyed;
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = IsAlive(a);
			bool bAlive = IsAlive(b);
			if (!aAlive || !bAlive)
			{
				return aAlive == bAlive;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		// Destruction -----------------------------------------------------------------------

		public static void Destroy(Object obj)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			Engine.ScheduleDestroy(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (c != null)
			{
				go = c.gameObject;
			}
			if (go != null)
			{
				// The root is marked here even when called on a child; Unity warns and applies
				// DontDestroyOnLoad only to root objects.
				go.transform.root.gameObject.dontDestroyOnLoad = true;
			}
		}

		// Cloning ---------------------------------------------------------------------------

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		// Finding ---------------------------------------------------------------------------

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.LiveObjects(type, false))
			{
				return o;
			}
			return null;
		}

	}
}
