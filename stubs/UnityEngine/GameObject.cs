// Stand-in for the Unity engine: the game object (components, active state, tags, finding by name or tag).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool inScene;
		internal bool dontDestroyOnLoad;
		internal bool placeholderPrefab;
		internal Scene owningScene;
		Transform ownTransform;

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.go = this;
			this.components.Add(ownTransform);
			inScene = !Engine.buildingAsset;
			// An object a scene builder makes stands for the scene's object, blank like a placeholder.
			placeholderPrefab = SceneManager.Building;
			Engine.RegisterGameObject(this);
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
		/// in the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public bool activeInHierarchy
		{
			get { return selfActive && (ownTransform.parentTransform == null || ownTransform.parentTransform.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			selfActive = value;
			bool after = activeInHierarchy;
			if (before != after)
			{
				Engine.ActiveChanged(this, after);
			}
		}

		// Components ------------------------------------------------------------------------

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
			{
				return ownTransform;
			}
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				// Only the first type of each RequireComponent is added here; Unity also adds the
				// second and third types it may name.
				Type t = required.m_Type0;
				if (components.Find(existing => t.IsInstanceOfType(existing)) == null)
				{
					AddComponent(t);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			Placeholders.Fill(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			// On a placeholder object a missing concrete component is created and returned here,
			// where Unity gives null.
			if (placeholderPrefab && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				return AddComponent(type);
			}
			return null;
		}

		internal T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		internal Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			foreach (Transform child in ownTransform.children)
			{
				Component found = child.go.GetComponentInChildren(type);
				if (found != null)
				{
					return found;
				}
			}
			if (placeholderPrefab && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				return AddComponent(type);
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in ownTransform.children)
			{
				child.go.CollectInChildren(found, includeInactive);
			}
		}

		// Finding ---------------------------------------------------------------------------

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Engine.SceneGameObjects())
				{
					if (go.transform.parentTransform == null && go.name == parts[0] && go.activeInHierarchy)
					{
						Transform found = go.transform.Find(parts[1]);
						if (found != null && found.go.activeInHierarchy)
						{
							return found.go;
						}
					}
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneGameObjects())
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneGameObjects())
			{
				// A tag that is not defined gives null in this stub, unlike Unity, which throws.
				if (go.tag == tag && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

	}
}
