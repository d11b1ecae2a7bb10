// Stand-in for the Google Analytics v4 Unity plugin: the tracker component, whose hits are written to the log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode;
	public string IOSTrackingCode;
	public string otherTrackingCode;
	public bool enableAdId;
	public string bundleVersion;

	bool tracking;

	public void InitTracking()
	{
		tracking = true;
		Send("tracking started, app version " + bundleVersion + (enableAdId ? ", advertising ID on" : ""));
	}

	public void StartSession()
	{
		Send("session start");
	}

	public void StopSession()
	{
		Send("session end");
	}

	public void LogScreen(AppViewHitBuilder builder)
	{
		Send("screen " + builder.screenName);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Send("event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}

	public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
	{
		Send("transaction " + transID + " at " + affiliation + ": " + revenue + " " + currencyCode + " (tax " + tax + ", shipping " + shipping + ")");
	}

	/// <summary>
	/// Hits only reach the Unity log, never Google Analytics as with the plugin, and they always
	/// show the Android tracking code.
	/// </summary>
	void Send(string hit)
	{
		Debug.Log("GA " + androidTrackingCode + (tracking ? "" : " (not initialised)") + ": " + hit);
	}
}

public class AppViewHitBuilder
{
	internal string screenName;

	public AppViewHitBuilder SetScreenName(string screenName)
	{
		this.screenName = screenName;
		return this;
	}
}
