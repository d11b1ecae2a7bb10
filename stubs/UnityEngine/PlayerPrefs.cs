// Stand-in for the Unity engine: player preferences, kept in a file in the game's data folder (GAME_DATA_DIR).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.json";

		// Each value is kept with its kind, so that GetInt on a string key answers the default as Unity does.
		sealed class Entry
		{
			public string kind;
			public string value;
		}

		static Dictionary<string, Entry> entries;

		static Dictionary<string, Entry> Entries
		{
			get
			{
				if (entries == null)
				{
					string file = Path.Combine(DataFolder.Path, FileName);
					entries = File.Exists(file)
						? JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(file))
						: new Dictionary<string, Entry>();
				}
				return entries;
			}
		}

		public static bool HasKey(string key)
		{
			return Entries.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Entries.Remove(key);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, "string", value);
		}

		public static int GetInt(string key)
		{
			Entry e = Get(key, "int");
			return e == null ? 0 : int.Parse(e.value, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key)
		{
			Entry e = Get(key, "string");
			return e == null ? "" : e.value;
		}

		public static void Save()
		{
			if (entries == null)
			{
				return;
			}
			Directory.CreateDirectory(DataFolder.Path);
			File.WriteAllText(Path.Combine(DataFolder.Path, FileName), JsonConvert.SerializeObject(entries, Formatting.Indented));
		}

		static void Set(string key, string kind, string value)
		{
			Entry e = new Entry();
			e.kind = kind;
			e.value = value;
			Entries[key] = e;
		}

		static Entry Get(string key, string kind)
		{
			Entry e;
			return Entries.TryGetValue(key, out e) && e.kind == kind ? e : null;
		}

		// Forgets the values held in memory (unsaved ones are lost); the next call reads the file again.
		internal static void Reset()
		{
			entries = null;
		}
	}

	// The folder named by GAME_DATA_DIR, or a fresh temporary folder when it is not set.
	internal static class DataFolder
	{
		static string temporary;

		internal static string Path
		{
			get
			{
				string named = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (!string.IsNullOrEmpty(named))
				{
					Directory.CreateDirectory(named);
					return named;
				}
				if (temporary == null)
				{
					temporary = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(temporary);
				}
				return temporary;
			}
		}
	}
}
