// Stand-in for the Unity engine: the application (quitting, links, data path, version) and the device it runs on.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get { return DataFolder.Path; }
		}

		public static string version
		{
			get { return "1.0"; }
		}

		// Sends OnApplicationQuit to the scripts, saves the player preferences and raises the flag the host exits on.
		public static void Quit()
		{
			foreach (MonoBehaviour b in Engine.AwakeBehaviours())
			{
				Messages.Send(b, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class SystemInfo
	{
		// Made once per data folder and kept there, so the same folder always gives the same device.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(DataFolder.Path, "device-id");
				if (!File.Exists(file))
				{
					File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				}
				return File.ReadAllText(file).Trim();
			}
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1080; }
		}

		public static int height
		{
			get { return 1920; }
		}
	}

	// The platform's busy spinner; there is no screen to spin on, so it only records whether it shows.
	public static class Handheld
	{
		internal static bool indicatorShown;

		public static void StartActivityIndicator()
		{
			indicatorShown = true;
		}

		public static void StopActivityIndicator()
		{
			indicatorShown = false;
		}
	}
}
