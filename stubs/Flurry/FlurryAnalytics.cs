// Stand-in for Prime31's Flurry Analytics plugin: the session start, written to the log.
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Debug.Log("Flurry: session started for " + apiKey + (enableCrashReporting ? " with crash reporting" : ""));
		}
	}
}
