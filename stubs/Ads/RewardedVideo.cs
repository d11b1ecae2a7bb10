// Stand-in for the rewarded-video ad SDK: a video plays for a few seconds of the frame loop and then finishes. The
// setting ADS_VIDEO makes the network behave otherwise, as a real one can: "skip" (the viewer closes the video before
// its end) or "none" (no video is ready, and a show fails); it is read at each call.
using System;
using UnityEngine;

namespace Ads
{
	public static class RewardedVideo
	{
		public const float Duration = 3f;

		static string Mode
		{
			get { return Environment.GetEnvironmentVariable("ADS_VIDEO") ?? "finish"; }
		}

		public static bool IsReady(string placementId)
		{
			return Mode != "none";
		}

		// Calls back with true once the video has played to the end, false when it was skipped; with no video ready, the
		// show fails at once.
		public static void Show(string placementId, Action<bool> onFinished, Action onFailed)
		{
			if (!IsReady(placementId))
			{
				Debug.Log("Ads: no rewarded video ready for " + placementId);
				onFailed();
				return;
			}
			Debug.Log("Ads: showing rewarded video " + placementId);
			new GameObject("[RewardedVideo]").AddComponent<Player>().Play(onFinished, Mode != "skip");
		}

		class Player : MonoBehaviour
		{
			Action<bool> onFinished;
			bool toTheEnd;
			float left = Duration;

			public void Play(Action<bool> callback, bool finishes)
			{
				onFinished = callback;
				toTheEnd = finishes;
				if (!finishes)
					left = Duration / 2;
			}

			void Update()
			{
				left -= Time.unscaledDeltaTime;
				if (left > 0)
					return;
				Destroy(gameObject);
				Debug.Log(toTheEnd ? "Ads: video finished" : "Ads: video skipped");
				onFinished(toTheEnd);
			}
		}
	}
}
