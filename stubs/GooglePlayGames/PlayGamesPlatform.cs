// Stand-in for the Google Play Games plug-in: a social platform over the engine's local Social user, with sign-out and incremental achievements.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
	}
}

namespace GooglePlayGames
{
	/// <summary>
	/// Activate puts this platform behind Social; it passes the calls on to the platform that was
	/// there (the local one), and keeps the sign-out and the achievement steps itself.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		ISocialPlatform platform;

		PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
				}
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform(configuration);
		}

		public static PlayGamesPlatform Activate()
		{
			if (Social.Active != Instance)
			{
				Instance.platform = Social.Active;
				Instance.user.platformUser = Social.Active.localUser;
				Social.Active = Instance;
			}
			Debug.Log("Google Play Games: activated");
			return Instance;
		}

		ILocalUser ISocialPlatform.localUser
		{
			get { return user; }
		}

		public void SignOut()
		{
			user.signedOut = true;
			Debug.Log("Google Play Games: signed out");
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			int done;
			this.steps.TryGetValue(achievementID, out done);
			this.steps[achievementID] = done + steps;
			Debug.Log("Google Play Games: achievement " + achievementID + " at " + (done + steps) + " steps");
			if (callback != null)
			{
				callback(user.authenticated);
			}
		}

		void ISocialPlatform.ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			platform.ReportProgress(achievementID, progress, callback);
		}

		void ISocialPlatform.LoadAchievements(Action<IAchievement[]> callback)
		{
			platform.LoadAchievements(callback);
		}

		void ISocialPlatform.ShowAchievementsUI()
		{
			platform.ShowAchievementsUI();
		}

		void ISocialPlatform.ShowLeaderboardUI()
		{
			platform.ShowLeaderboardUI();
		}

		/// <summary>
		/// The local user, signed out after SignOut until it authenticates again.
		/// </summary>
		class PlayGamesLocalUser : ILocalUser
		{
			internal ILocalUser platformUser;
			internal bool signedOut;

			public string id
			{
				get { return platformUser.id; }
			}

			public bool authenticated
			{
				get { return !signedOut && platformUser.authenticated; }
			}

			public void Authenticate(Action<bool> callback)
			{
				signedOut = false;
				platformUser.Authenticate(callback);
			}
		}
	}
}
