// Stand-in for the Unity engine: Instantiate, which copies an object tree and points references inside it at the copies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.isDestroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null)
			{
				source = sourceComponent.go;
			}
			if (source == null)
			{
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				Serialization.CopyFields(original, asset, null, 0);
				asset.name = original.name + "(Clone)";
				return asset;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasAsset = Engine.buildingAsset;
			Engine.buildingAsset = true;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
			}
			finally
			{
				Engine.buildingAsset = wasAsset;
			}
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					Serialization.CopyFields(pair.Key, pair.Value, map, 0);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.placeholderPrefab = source.placeholderPrefab;

			Transform t = copy.transform;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
				if (placed)
				{
					t.position = position;
					t.rotation = rotation;
				}
			}
			else if (placed)
			{
				t.localPosition = position;
				t.localRotation = rotation;
			}
			else
			{
				t.localPosition = source.transform.position;
				t.localRotation = source.transform.rotation;
			}
			if (parent == null || parent.go.inScene)
			{
				Engine.EnterScene(copy);
			}
			return sourceComponent != null ? map[sourceComponent] : copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.selfActive = source.selfActive;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.go, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}
	}
}
