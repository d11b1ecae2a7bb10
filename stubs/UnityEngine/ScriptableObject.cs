// Stand-in for the Unity engine: a data asset object.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		internal static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Send(instance, "Awake");
			Messages.Send(instance, "OnEnable");
			return instance;
		}
	}
}
