// Stand-in for the Unity engine: loading assets from Resources/ beside the program (text, JSON-filled data assets, placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes" };
		static readonly Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>();
		internal static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		// A path gives the same asset each time, as Unity's loaded assets do; a component type gives that component
		// of the prefab at the path.
		public static Object Load(string path, Type systemTypeInstance)
		{
			List<Object> assets;
			if (!loaded.TryGetValue(path, out assets))
			{
				assets = new List<Object>();
				loaded[path] = assets;
			}
			foreach (Object asset in assets)
			{
				if (asset.isDestroyed)
				{
					continue;
				}
				if (systemTypeInstance.IsInstanceOfType(asset))
				{
					return asset;
				}
				if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
				{
					return ((GameObject)asset).GetComponent(systemTypeInstance);
				}
			}
			Object read = Read(path, systemTypeInstance);
			if (read != null)
			{
				Component component = read as Component;
				assets.Add(component != null ? component.go : read);
			}
			return read;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation done = new AsyncOperation();
			done.Complete();
			return done;
		}

		static Object Read(string path, Type type)
		{
			string file = FindFile(path);
			if (file != null && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && file.EndsWith(".json"))
			{
				ScriptableObject data = (ScriptableObject)Activator.CreateInstance(type, true);
				JsonConvert.PopulateObject(File.ReadAllText(file), data, UnityJson.Settings);
				data.name = Path.GetFileName(path);
				Messages.Send(data, "OnEnable");
				return data;
			}
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = new TextAsset(File.ReadAllBytes(file));
				text.name = Path.GetFileName(path);
				return text;
			}
			Action<GameObject> build;
			if (prefabBuilders.TryGetValue(path, out build) && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
			{
				return Prefab(path, type, build);
			}
			return Placeholder(path, type);
		}

		// A prefab the host registered: a game object that is not in the scene, made by its builder.
		static Object Prefab(string path, Type type, Action<GameObject> build)
		{
			bool wasAsset = Engine.buildingAsset;
			Engine.buildingAsset = true;
			try
			{
				GameObject prefab = new GameObject(Path.GetFileName(path));
				build(prefab);
				return typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : prefab;
			}
			finally
			{
				Engine.buildingAsset = wasAsset;
			}
		}

		// A missing prefab is a blank game object that is not in the scene; GetComponent on it or its clones adds the
		// component asked for, as the prefab would have held it. A component type gives that component on such a prefab.
		static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				bool wasAsset = Engine.buildingAsset;
				Engine.buildingAsset = true;
				try
				{
					GameObject prefab = new GameObject(name);
					prefab.placeholderPrefab = true;
					if (typeof(Component).IsAssignableFrom(type))
					{
						return prefab.GetComponent(type);
					}
					return prefab;
				}
				finally
				{
					Engine.buildingAsset = wasAsset;
				}
			}
			if (type.IsAbstract)
			{
				return null;
			}
			return Placeholders.Blank(type, name);
		}

		static string FindFile(string path)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string extension in textExtensions)
			{
				if (File.Exists(basePath + extension))
				{
					return basePath + extension;
				}
			}
			return null;
		}

		internal static void Reset()
		{
			loaded.Clear();
			prefabBuilders.Clear();
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] content;

		internal TextAsset(byte[] content)
		{
			this.content = content;
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(content).TrimStart('\uFEFF'); }
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, UnityJson.Settings);
		}
	}

	// Reads and writes objects as Unity does: their serialized fields (public or [SerializeField]), by name, properties left out.
	internal sealed class UnityJson : DefaultContractResolver
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityJson(),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			List<MemberInfo> members = new List<MemberInfo>();
			bool engineType = objectType.Namespace == "UnityEngine";
			foreach (FieldInfo f in Serialization.Fields(objectType))
			{
				if (!typeof(Object).IsAssignableFrom(f.FieldType) && (engineType || f.DeclaringType.Namespace != "UnityEngine"))
				{
					members.Add(f);
				}
			}
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			property.Readable = true;
			property.Writable = true;
			return property;
		}
	}
}
