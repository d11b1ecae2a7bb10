// Stand-in for the Unity engine: finding and sending the script messages (Awake, Start, Update...) by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name and parameter count, public or not.
		internal static MethodInfo FindByName(Type type, string name, int parameterCount)
		{
			(Type, string, int) key = (type, name, parameterCount);
			MethodInfo found;
			if (cache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			cache[key] = found;
			return found;
		}

		// Sends a message; a thrown exception is logged and the frame goes on, as in Unity.
		// A Start (or other message) that returns IEnumerator runs as a coroutine.
		internal static void Send(object c, string name, params object[] args)
		{
			MethodInfo m = FindByName(c.GetType(), name, args.Length);
			if (m == null)
			{
				return;
			}
			object result;
			try
			{
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Engine.Report(e.InnerException ?? e);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour behaviour = c as MonoBehaviour;
			if (routine != null && behaviour != null)
			{
				Coroutines.Start(behaviour, routine, null);
			}
		}
	}
}
