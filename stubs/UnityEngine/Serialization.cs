// Stand-in for the Unity engine: which fields Unity serializes, shared by the placeholders, Instantiate and JSON filling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

		static readonly HashSet<string> bookkeeping = new HashSet<string> { "instanceId", "isDestroyed", "go", "awoken", "enableSent", "started" };

		// Unity's rule: instance fields that are public or marked [SerializeField], not readonly, not [NonSerialized],
		// declared on the type or any base. The stand-in's own UnityEngine types keep all their state (minus the engine's
		// bookkeeping), since their state stands for what the real engine serializes.
		internal static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> fields;
			if (cache.TryGetValue(type, out fields))
			{
				return fields;
			}
			fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool ownType = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					if (ownType ? !bookkeeping.Contains(f.Name) : (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					{
						fields.Add(f);
					}
				}
			}
			cache[type] = fields;
			return fields;
		}

		internal static bool IsEngineField(FieldInfo f)
		{
			return IsEngineType(f.DeclaringType);
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericTypeDefinition
				&& t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		internal static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		// A copy of a serialized value: objects inside the cloned tree become their clones, other objects stay shared,
		// serializable classes, arrays and lists are copied by value; anything Unity would not serialize is left out (null).
		internal static object Copy(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
			{
				return null;
			}
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map != null && map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string))
			{
				return value;
			}
			if (depth > 10)
			{
				return null;
			}
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					copy.SetValue(Copy(source.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (IsList(t))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					copy.Add(Copy(item, map, depth + 1));
				}
				return copy;
			}
			if (IsSerializableClass(t))
			{
				object copy = New(t);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return null;
		}

		// A new instance by its parameterless constructor, or a blank one when it has none, as Unity's serializer makes them.
		internal static object New(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(t, true);
			}
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
			{
				object value = f.GetValue(source);
				object copy = Copy(value, map, depth);
				if (copy != null || value == null)
				{
					f.SetValue(target, copy);
				}
			}
		}
	}
}
