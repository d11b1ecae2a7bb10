// Stand-in for the Unity engine: blank placeholders where the scene, prefab or art data would have filled a field.
using System;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const int MaxDepth = 3;
		static int depth;

		// Before a component wakes, each of its null serialized fields that holds a GameObject, a component, a piece of art
		// or a [Serializable] class gets a blank one (a child object named after the field for the first two); lists and
		// arrays get empty ones. The blanks are filled the same way, up to MaxDepth levels. The engine's own components
		// start empty, as in Unity.
		internal static void Fill(Component c)
		{
			if (depth >= MaxDepth)
			{
				return;
			}
			depth++;
			try
			{
				FillFields(c, c.transform);
			}
			finally
			{
				depth--;
			}
		}

		static void FillFields(object target, Transform owner)
		{
			foreach (FieldInfo f in Serialization.Fields(target.GetType()))
			{
				if (f.FieldType.IsValueType || Serialization.IsEngineField(f) || !ReferenceEquals(f.GetValue(target), null))
				{
					continue;
				}
				object blank = Make(f.FieldType, f.Name, owner);
				if (blank != null)
				{
					f.SetValue(target, blank);
				}
			}
		}

		static object Make(Type t, string name, Transform owner)
		{
			if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition || t == typeof(Object))
			{
				return null;
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				bool wasAsset = Engine.buildingAsset;
				Engine.buildingAsset = !owner.go.inScene;
				try
				{
					GameObject child = new GameObject(name);
					child.owningScene = owner.go.owningScene;
					// It stands for the scene's object, which held whatever the code asks of it.
					child.placeholderPrefab = true;
					child.transform.SetParent(owner, false);
					if (t == typeof(GameObject))
					{
						return child;
					}
					return child.AddComponent(t);
				}
				finally
				{
					Engine.buildingAsset = wasAsset;
				}
			}
			if (t.IsArray)
			{
				return Array.CreateInstance(t.GetElementType(), 0);
			}
			if (Serialization.IsList(t))
			{
				return Activator.CreateInstance(t);
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				return Blank(t, name);
			}
			if (Serialization.IsSerializableClass(t))
			{
				object instance = Serialization.New(t);
				depth++;
				try
				{
					if (depth < MaxDepth)
					{
						FillFields(instance, owner);
					}
				}
				finally
				{
					depth--;
				}
				return instance;
			}
			return null;
		}

		// A blank asset (sprite, clip, material, data asset...) of that type.
		internal static Object Blank(Type t, string name)
		{
			Object asset;
			if (typeof(ScriptableObject).IsAssignableFrom(t))
			{
				asset = ScriptableObject.CreateInstance(t);
			}
			else
			{
				asset = (Object)Activator.CreateInstance(t, true);
			}
			asset.name = name;
			return asset;
		}
	}
}
