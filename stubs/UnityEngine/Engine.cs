// Stand-in for the Unity engine: the engine loop (frames, messages, destruction) and the small API a host or a test drives it with.
//
// Host / test API, static class UnityEngine.Engine:
//   const float FrameTime                            every frame lasts 1/30 s (Time.time, deltaTime and
//                                                    Time.realtimeSinceStartup count the frames' time, not the wall clock,
//                                                    so runs are repeatable)
//   void Step()                                      runs one frame: scene loads and other deferred work, Start, Update,
//                                                    Invoke, coroutines, LateUpdate, Destroy, end-of-frame coroutines
//   void Step(int frames)                            runs that many frames
//   void Run(float seconds)                          runs frames until that many (unscaled) seconds have passed
//   void RegisterScene(string name, Action build)    the builder that SceneManager.LoadScene / LoadSceneAsync runs for that scene;
//                                                    the objects it creates belong to the scene
//   void RegisterPrefab(string path, Action<GameObject> build)
//                                                    the prefab that Resources.Load finds at that path: a game object outside
//                                                    the scene, given its components and fields by the builder
//   void Reset()                                     forgets every object (no messages), coroutine, Invoke, registered scene
//                                                    and prefab, loaded resource and cached PlayerPrefs (re-read from
//                                                    GAME_DATA_DIR), resets Time, Application.Quit's flag and the local Social user
//   T Find<T>() / T[] FindAll<T>()                   live scene objects of a type (GameObject or component), inactive ones included
//   void Pause(bool paused)                          sends OnApplicationPause(paused) to the scripts
//   bool QuitRequested                               set by Application.Quit (after OnApplicationQuit ran and PlayerPrefs were saved)
//   List<Exception> Exceptions                       every exception a script message, Invoke or coroutine threw (each is also
//                                                    printed; the frame goes on, as in Unity)
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static bool QuitRequested { get; internal set; }

		internal static bool buildingAsset;
		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<Component> sceneComponents = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static List<Action> deferred = new List<Action>();

		// Driving the loop ------------------------------------------------------------------

		public static void Step()
		{
			Time.Advance(FrameTime);
			List<Action> now = deferred;
			deferred = new List<Action>();
			foreach (Action action in now)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			RunStarts();
			SendToStarted("Update");
			Invocations.RunDue();
			Coroutines.RunFramePass();
			SendToStarted("LateUpdate");
			RunDestroys();
			Coroutines.RunEndOfFrame();
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		public static void Run(float seconds)
		{
			Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));
		}

		public static void RegisterScene(string name, Action build)
		{
			SceneManager.builders[name] = build;
		}

		public static void RegisterPrefab(string path, Action<GameObject> build)
		{
			Resources.prefabBuilders[path] = build;
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in AwakeBehaviours())
			{
				Messages.Send(b, "OnApplicationPause", paused);
			}
		}

		public static T Find<T>() where T : Object
		{
			T[] all = FindAll<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindAll<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in LiveObjects(typeof(T), true))
			{
				found.Add((T)o);
			}
			return found.ToArray();
		}

		public static void Reset()
		{
			foreach (GameObject go in gameObjects)
			{
				go.isDestroyed = true;
				foreach (Component c in go.components)
				{
					c.isDestroyed = true;
				}
			}
			gameObjects.Clear();
			sceneComponents.Clear();
			pendingDestroys.Clear();
			deferred = new List<Action>();
			Coroutines.Clear();
			Invocations.Clear();
			Time.Reset();
			SceneManager.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Social.Reset();
			Exceptions.Clear();
			QuitRequested = false;
			buildingAsset = false;
		}

		// What the rest of the stand-in tells the loop --------------------------------------

		internal static void Report(Exception e)
		{
			Debug.LogException(e);
			Exceptions.Add(e);
		}

		internal static void Later(Action action)
		{
			deferred.Add(action);
		}

		internal static void RegisterGameObject(GameObject go)
		{
			gameObjects.Add(go);
			if (go.inScene)
			{
				go.owningScene = SceneManager.SceneForNewObjects();
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (!c.go.inScene)
			{
				return;
			}
			sceneComponents.Add(c);
			if (c.go.activeInHierarchy)
			{
				Wake(c);
			}
		}

		// An asset tree (a clone being made, or a prefab put under a scene object) joins the scene.
		internal static void EnterScene(GameObject root)
		{
			Scene scene = SceneManager.SceneForNewObjects();
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject go in tree)
			{
				go.inScene = true;
				go.owningScene = scene;
				sceneComponents.AddRange(go.components);
			}
			if (root.activeInHierarchy)
			{
				Activate(root);
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (!go.inScene)
			{
				return;
			}
			if (nowActive)
			{
				Activate(go);
			}
			else
			{
				Deactivate(go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !b.go.inScene || !b.go.activeInHierarchy || b.isDestroyed)
			{
				return;
			}
			if (b.enabled)
			{
				Wake(b);
			}
			else if (b.enableSent)
			{
				b.enableSent = false;
				Messages.Send(b, "OnDisable");
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.scaledTime + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				if (go.inScene && go.activeInHierarchy)
				{
					Deactivate(go);
				}
				DestroyTree(go);
				Transform parent = go.transform.parentTransform;
				if (parent != null)
				{
					parent.children.Remove(go.transform);
				}
			}
			else if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted; destroy the game object instead.");
			}
			else if (c != null)
			{
				DestroyComponent(c, true);
				c.go.components.Remove(c);
			}
			else
			{
				obj.isDestroyed = true;
			}
		}

		// Lookups ---------------------------------------------------------------------------

		internal static List<GameObject> SceneGameObjects()
		{
			return gameObjects.FindAll(go => go.inScene && !go.isDestroyed);
		}

		internal static IEnumerable<Object> LiveObjects(Type type, bool includeInactive)
		{
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in SceneGameObjects())
				{
					if (includeInactive || go.activeInHierarchy)
					{
						yield return go;
					}
				}
				yield break;
			}
			foreach (Component c in sceneComponents.ToArray())
			{
				if (!c.isDestroyed && type.IsInstanceOfType(c) && (includeInactive || c.go.activeInHierarchy))
				{
					yield return c;
				}
			}
		}

		internal static List<MonoBehaviour> AwakeBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (Component c in sceneComponents)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && !b.isDestroyed)
				{
					found.Add(b);
				}
			}
			return found;
		}

		// Messages --------------------------------------------------------------------------

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
			{
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Send(b, "Awake");
			}
			if (!b.isDestroyed && b.enabled && !b.enableSent && b.go.activeInHierarchy)
			{
				b.enableSent = true;
				Messages.Send(b, "OnEnable");
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					return;
				}
				if (!c.isDestroyed)
				{
					Wake(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.go.selfActive && go.activeInHierarchy)
				{
					Activate(child.go);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
				{
					continue;
				}
				if (b.enableSent)
				{
					b.enableSent = false;
					Messages.Send(b, "OnDisable");
				}
				Coroutines.StopAll(b);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.go.selfActive)
				{
					Deactivate(child.go);
				}
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				DestroyComponent(c, false);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.go);
			}
			go.isDestroyed = true;
			gameObjects.Remove(go);
		}

		static void DestroyComponent(Component c, bool disable)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (disable && b.enableSent)
				{
					b.enableSent = false;
					Messages.Send(b, "OnDisable");
				}
				if (b.awoken)
				{
					Messages.Send(b, "OnDestroy");
				}
				Coroutines.StopAll(b);
				Invocations.Cancel(b, null);
			}
			c.isDestroyed = true;
			sceneComponents.Remove(c);
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (Component c in sceneComponents.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.started && b.enableSent && !b.isDestroyed && b.go.activeInHierarchy)
					{
						b.started = true;
						any = true;
						Messages.Send(b, "Start");
					}
				}
			}
		}

		static void SendToStarted(string message)
		{
			foreach (Component c in sceneComponents.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.started && b.enableSent && !b.isDestroyed && b.go.activeInHierarchy)
				{
					Messages.Send(b, message);
				}
			}
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> entry in pendingDestroys.ToArray())
			{
				if (Time.scaledTime + 1e-6 < entry.Value)
				{
					continue;
				}
				pendingDestroys.Remove(entry);
				if (!entry.Key.isDestroyed)
				{
					DestroyNow(entry.Key);
				}
			}
		}

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
			{
				CollectTree(child.go, into);
			}
		}
	}
}
