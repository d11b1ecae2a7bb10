// Stand-in for the rewarded-video ad SDK: a video is always ready; it plays for a few seconds of the frame loop and then finishes.
using System;
using UnityEngine;

namespace Ads
{
	public static class RewardedVideo
	{
		public const float Duration = 3f;

		public static bool IsReady(string placementId)
		{
			return true;
		}

		// Calls back with true once the video has played to the end.
		public static void Show(string placementId, Action<bool> onFinished)
		{
			Debug.Log("Ads: showing rewarded video " + placementId);
			new GameObject("[RewardedVideo]").AddComponent<Player>().Play(onFinished);
		}

		class Player : MonoBehaviour
		{
			Action<bool> onFinished;
			float left = Duration;

			public void Play(Action<bool> callback)
			{
				onFinished = callback;
			}

			void Update()
			{
				left -= Time.unscaledDeltaTime;
				if (left > 0)
					return;
				Destroy(gameObject);
				onFinished(true);
			}
		}
	}
}
