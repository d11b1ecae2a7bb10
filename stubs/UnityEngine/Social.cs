// Stand-in for the Unity engine: the social platform API, answered by a local platform (a local user, achievements kept in memory).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		// The platform behind the calls below; a plug-in may put its own in place.
		internal static ISocialPlatform Active
		{
			get
			{
				if (active == null)
				{
					active = new LocalPlatform();
				}
				return active;
			}
			set { active = value; }
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		internal static void Reset()
		{
			active = null;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	internal interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}

	// The editor's local platform: one user on this device, who signs in on the next frame.
	internal sealed class LocalPlatform : ISocialPlatform
	{
		sealed class LocalUser : ILocalUser
		{
			internal bool signedIn;

			public string id
			{
				get { return signedIn ? "local-" + SystemInfo.deviceUniqueIdentifier.Substring(0, 12) : "0"; }
			}

			public bool authenticated
			{
				get { return signedIn; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Engine.Later(() =>
				{
					signedIn = true;
					if (callback != null)
					{
						callback(true);
					}
				});
			}
		}

		sealed class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }

			public bool completed
			{
				get { return percentCompleted >= 100.0; }
			}
		}

		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Social: achievement " + achievementID + " at " + progress + "%");
			Achievement a;
			if (!achievements.TryGetValue(achievementID, out a))
			{
				a = new Achievement();
				a.id = achievementID;
				achievements[achievementID] = a;
			}
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			if (callback != null)
			{
				callback(user.signedIn);
			}
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			List<IAchievement> list = new List<IAchievement>(achievements.Values);
			if (callback != null)
			{
				callback(list.ToArray());
			}
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Social: achievements UI (" + achievements.Count + " reported)");
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Social: leaderboard UI");
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		internal static bool showBanner;

		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
			// Only the flag is stored here and no banner is ever shown, whereas on iOS Game Center
			// shows one on completion.
			showBanner = value;
		}
	}
}
