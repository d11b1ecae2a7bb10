// Stand-in for the Unity engine: scenes, built by the builders the host registers (Engine.RegisterScene), loaded at once or over frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;

		internal void Complete()
		{
			progress = 1f;
			isDone = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		internal int handle;

		internal Scene(int handle)
		{
			this.handle = handle;
		}

		internal string name
		{
			get { return IsValid() ? SceneManager.scenes[handle].name : null; }
		}

		internal bool isLoaded
		{
			get { return IsValid() && SceneManager.scenes[handle].loaded; }
		}

		bool IsValid()
		{
			return handle != 0 && SceneManager.scenes.ContainsKey(handle);
		}
	}

	public static class SceneManager
	{
		internal sealed class SceneInfo
		{
			internal string name;
			internal bool loaded;
		}

		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly Dictionary<int, SceneInfo> scenes = new Dictionary<int, SceneInfo>();
		static int nextHandle = 1;
		static int activeHandle;
		static int buildingHandle;

		public static Scene GetSceneByName(string name)
		{
			foreach (KeyValuePair<int, SceneInfo> pair in scenes)
			{
				if (pair.Value.name == name)
				{
					return new Scene(pair.Key);
				}
			}
			return new Scene(0);
		}

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded)
			{
				throw new ArgumentException("SceneManager.SetActiveScene failed; scene '" + scene.name + "' is not loaded and therefore cannot be set active");
			}
			activeHandle = scene.handle;
			return true;
		}

		// As in Unity, the scene is built on the next frame.
		public static void LoadScene(string sceneName)
		{
			if (!Known(sceneName))
			{
				return;
			}
			int handle = Add(sceneName);
			Engine.Later(() => Build(handle, LoadSceneMode.Single));
		}

		// Progress climbs over the following frames to 0.9, where it waits for allowSceneActivation; the frame after,
		// the scene is built and the operation is done.
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!Known(sceneName))
			{
				return null;
			}
			int handle = Add(sceneName);
			AsyncOperation operation = new AsyncOperation();
			Action step = null;
			step = () =>
			{
				if (operation.progress < 0.9f)
				{
					// Progress climbs a fixed 0.15 per frame (0.15, 0.3, up to 0.9 after six
					// frames), while Unity's follows the actual loading.
					operation.progress = Math.Min(0.9f, operation.progress + 0.15f);
					Engine.Later(step);
				}
				else if (!operation.allowSceneActivation)
				{
					Engine.Later(step);
				}
				else
				{
					Build(handle, mode);
					operation.Complete();
				}
			};
			Engine.Later(step);
			return operation;
		}

		static bool Known(string sceneName)
		{
			if (builders.ContainsKey(sceneName))
			{
				return true;
			}
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		static int Add(string sceneName)
		{
			SceneInfo info = new SceneInfo();
			info.name = sceneName;
			int handle = nextHandle++;
			scenes[handle] = info;
			return handle;
		}

		static void Build(int handle, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Engine.SceneGameObjects())
				{
					if (go.transform.parentTransform == null && !go.dontDestroyOnLoad && go.owningScene.handle != handle && !go.isDestroyed)
					{
						Engine.DestroyNow(go);
					}
				}
				foreach (int old in new List<int>(scenes.Keys))
				{
					if (old != handle && scenes[old].loaded)
					{
						scenes.Remove(old);
					}
				}
				activeHandle = handle;
			}
			int outer = buildingHandle;
			buildingHandle = handle;
			try
			{
				builders[scenes[handle].name]();
			}
			catch (Exception e)
			{
				Engine.Report(e);
			}
			finally
			{
				buildingHandle = outer;
			}
			scenes[handle].loaded = true;
			if (activeHandle == 0 || !scenes.ContainsKey(activeHandle))
			{
				activeHandle = handle;
			}
		}

		// Whether a builder is making a scene now: its objects stand for the scene's data.
		internal static bool Building
		{
			get { return buildingHandle != 0; }
		}

		// Objects made while a scene is being built belong to it; others to the active scene.
		internal static Scene SceneForNewObjects()
		{
			return new Scene(buildingHandle != 0 ? buildingHandle : ActiveHandle());
		}

		static int ActiveHandle()
		{
			if (activeHandle == 0 || !scenes.ContainsKey(activeHandle))
			{
				SceneInfo info = new SceneInfo();
				info.name = "";
				info.loaded = true;
				activeHandle = nextHandle++;
				scenes[activeHandle] = info;
			}
			return activeHandle;
		}

		internal static void Reset()
		{
			builders.Clear();
			scenes.Clear();
			activeHandle = 0;
			buildingHandle = 0;
		}
	}
}
