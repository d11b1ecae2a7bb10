using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Key store under Application.persistentDataPath. A key "file?tag=name" keeps the value
	/// under name in that file; a key with no tag is a file of its own. Values are JSON.
	/// </summary>
	public class SaveGame : ISaveGame
	{
		const string TAG = "?tag=";

		static SaveGame instance;

		public static SaveGame Instance
		{
			get
			{
				if (instance == null)
					instance = new SaveGame();
				return instance;
			}
		}

		static void Split(string identifier, out string path, out string tag)
		{
			int at = identifier.IndexOf(TAG);
			string file = at < 0 ? identifier : identifier.Substring(0, at);
			tag = at < 0 ? string.Empty : identifier.Substring(at + TAG.Length);
			path = Path.Combine(Application.persistentDataPath, file);
		}

		static Dictionary<string, string> ReadFile(string path)
		{
			if (!File.Exists(path))
				return new Dictionary<string, string>();
			return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
		}

		public void Save<T>(T data, string indetifier)
		{
			string path, tag;
			Split(indetifier, out path, out tag);
			var entries = ReadFile(path);
			entries[tag] = JsonConvert.SerializeObject(data);
			File.WriteAllText(path, JsonConvert.SerializeObject(entries));
		}

		public bool Exists(string identifier)
		{
			string path, tag;
			Split(identifier, out path, out tag);
			return ReadFile(path).ContainsKey(tag);
		}

		/// <summary>
		/// The stored value, or the type's default when the key was never saved.
		/// </summary>
		public T Load<T>(string identifier)
		{
			string path, tag;
			Split(identifier, out path, out tag);
			string json;
			if (!ReadFile(path).TryGetValue(tag, out json))
				return default(T);
			return JsonConvert.DeserializeObject<T>(json);
		}

		public T Load<T>(int roomID, string property)
		{
			return Load<T>(RoomKey(roomID, property));
		}

		public void Save<T>(T data, int roomID, string property)
		{
			Save<T>(data, RoomKey(roomID, property));
		}

		static string RoomKey(int roomID, string property)
		{
			return Controller.SaveGameKeyManager.ROOM_FILE + TAG + roomID + "_" + property;
		}

		/// <summary>
		/// Nothing to set up: the folder comes from the engine.
		/// </summary>
		public void Settings()
		{
		}
	}
}
